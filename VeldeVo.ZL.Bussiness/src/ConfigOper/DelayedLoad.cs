/*
 * Writes project data into the cells of a cell form package when a stored data record is flagged
 * for deferred update. DelayedLoading reads the record's DataUpdateType bit mask and runs one fill
 * routine per set bit: project info and organisation items, capacity and part sampling, sequence
 * number and generated code, reviewer and structure names, or a learning-data message. The
 * routines locate target cells through preset configs whose CellSigns JSON lists cell variables,
 * resolve them to positions through the container, and write strings. In batch mode the routines
 * read the static caches, so InitBatchDatas must run first; otherwise they query the project
 * manager for each call. The flag is reset to 0 only after the package saves successfully.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using GalaSoft.MvvmLight.Messaging;
using VeldeVo.ZL.DBSqlite.DbContexts;
using VeldeVo.ZL.DBSqlite.DbContexts.Project;
using VeldeVo.ZL.Entity.Entities.CellConfig;
using VeldeVo.ZL.Entity.Entities.Project;
using VeldeVo.ZL.Entity.Entities.Template;
using VeldeVo.ZL.Library.CommonParam;
using VeldeVo.ZL.Library.Helper;
using VeldeVo.ZL.GARTEREL.Pack;
using VeldeVo.ZL.GARTEREL.Pack.ConfigOper;
using Constant = VeldeVo.ZL.Entity.Constant.Constant;
using VeldeVo.ZL.Objects.Convert;
using VeldeVo.ZL.Bussiness.TreeListOper;
using VeldeVo.ZL.Core.Log;

namespace VeldeVo.ZL.Bussiness.ConfigOper
{
    using Cell = VeldeVo.ZL.Cell.WinCell;
    /// <summary>
    /// The three static cache fields are shared by every call and are read only on the isBatch
    /// paths; non-batch paths ignore them and query the project manager instead.
    /// </summary>
    public static class DelayedLoad
    {
        #region 变量
        /// <summary>
        /// Keyed by NodeId. Batch lookups index it directly, so a node id or parent id that is not
        /// in it throws KeyNotFoundException, which DelayedLoading's catch turns into a rolled-back
        /// flag.
        /// </summary>
        private static Dictionary<string, DbProjectNodes> _AllNodesDir;
        /// <summary>
        /// Holds info-store rows for every project; batch readers filter by ProjectId when they use
        /// it, not when it is loaded.
        /// </summary>
        private static List<DbProjectInfoStore> _AllInfoStores;
        /// <summary>
        /// 有参照值的项目信息单元格
        /// </summary>
        private static List<DbProjectComanyItem> _AllComanyItems;

        #endregion

        #region 清空变量值
        /// <summary>
        /// Replaces the caches with empty collections rather than null, so later batch filters
        /// return nothing and batch dictionary lookups throw instead of using stale rows from an
        /// earlier run.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ClearBatchDatas()
        {
            _AllNodesDir = new Dictionary<string, DbProjectNodes>();
            _AllInfoStores = new List<DbProjectInfoStore>();
            _AllComanyItems = new List<DbProjectComanyItem>();
        }

        /// <summary>
        /// Loads every node, info-store row and company item once, so a batch run over many records
        /// does not query the store per cell.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void InitBatchDatas(IProjectMge projectMge)
        {
            _AllNodesDir = new Dictionary<string, DbProjectNodes>();
            //获取所有节点
            var nodesList = projectMge.NodesMge.Get(p => true)?.ToList() ?? new List<DbProjectNodes>();
            foreach (var node in nodesList)
            {
                // Add throws ArgumentException if two nodes share a NodeId, which aborts the whole
                // initialisation.
                _AllNodesDir.Add(node.NodeId, node);
            }
            //获取所有内容库数据
            _AllInfoStores = projectMge.InfoStoreMge.Get(p => true)?.ToList();
            //获取所有有参照值的项目信息
            _AllComanyItems = projectMge.CompanyItemMge.Get(p => true)?.ToList();
        }

        /// <summary>
        /// 延迟加载
        /// </summary>
        /// <param name="dataId">要延迟加载的数据节点的node表id</param>
        /// <param name="isBatch">自动生成或批量导出不需要每个单元格都重新获取，因此isBatch为true表示批量处理，需要手动设置值（赋值），为false表示在模型中能实时获取数据</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool DelayedLoading(IProjectMge projectMge, CellPack cellPack, string dataId, string projectId, bool isBatch = false)
        {
            // Set to true by any flag branch that runs, even one that writes nothing; only then is
            // the package saved and the flag cleared.
            bool isDone = false;

            if (projectMge == null || cellPack == null)
            {
                return isDone;
            }
            // Only the first record matching dataId is used.
            var data = projectMge.DatasMge.Get(p => p.Id == dataId)?.FirstOrDefault();
            // A bit mask of pending fill steps: bit 1 general info, bit 2 capacity sampling, bit 4
            // numbering and new code, bit 8 part sampling, bit 16 reviewer cells, bit 32 learning
            // data. Example: 6 (4|2) runs capacity sampling and numbering but skips general info.
            var dic = data.DataUpdateType;
            
            // Zero or a negative value means nothing is pending; the method returns false without
            // opening the cell config.
            if (dic>0)
            {
                // The routines below read CellConfig, so the config must be opened before any of
                // them runs.
                cellPack.OpenCellConfig();
                try
                {
                    // Starts null and is fetched lazily. It is passed by value, so a list fetched
                    // inside a callee is not seen here; that is why the bit-4 branch checks for
                    // null again before fetching.
                    List<DbPreConfig> listPreConfigs = null;

                    if ((dic & 1) == 1)
                    {
                        DoDutGerenal(projectId, projectMge, cellPack, isBatch);
                        isDone = true;
                    }
                    //客户更改数据时只需根据数据库和数据库中是否修改过的标示识别AutoFillType.CapacitySampling和AutoFillType.PartSampling
                    var isPart = (dic & 8) == 8;
                    // Bits 2 and 8 share one call. isDone is set even when CellData is null, so
                    // the flag is cleared without any cell being written.
                    var isCapacity = (dic & 2) == 2;
                    if (isPart || isCapacity)
                    {
                        if (data?.CellData != null)
                        {
                            DoDutCapacityAndPart(isCapacity, isPart, projectMge, cellPack, listPreConfigs, data, isBatch);
                        }
                        isDone = true;
                    }

                    if ((dic & 4) == 4)
                    {
                        // With AutoFillNumber off, the branch still marks the step done, so bit 4
                        // is cleared without numbering.
                        if (GetTableConfigServic.AutoFillNumber)
                        {
                            if (listPreConfigs == null)
                            {
                                listPreConfigs = cellPack.CellConfig.GetPreConfigs();
                            }
                            DoDutNumberAndNewCode(data.NodeId, projectMge, cellPack, listPreConfigs, isBatch);
                        }
                        isDone = true;
                    }

                    if ((dic & 16) == 16)
                    {
                        var nodeId = data.NodeId;
                        // A record with no NodeId has no parent structure to read, so the reviewer
                        // step is skipped but still counted as done.
                        if (!string.IsNullOrEmpty(nodeId))
                        {
                            DoDutAuditCell(nodeId, projectMge, cellPack, listPreConfigs, isBatch);
                        }
                        isDone = true;
                    }

                    if ((dic & 32) == 32)
                    {
                        if (GetTableConfigServic.AutoImportLearnData)
                        {
                            // The import itself is done by whoever listens on LearningDataToken;
                            // this method only sends the request and then marks the step done,
                            // whether or not the setting allowed sending.
                            Messenger.Default.Send(new CreateLearningDataMessage
                            {
                                IsDelayedLoad = true,
                                PMCellPack = cellPack,
                                NodeId = data.NodeId
                            }, Constant.MessageTokens.LearningDataToken);
                        }
                        isDone = true;
                    }

                    // DelayedSave runs only when some step ran; if it returns false the mask stays
                    // as it is, so every step is retried on the next load.
                    if (isDone && cellPack.DelayedSave())
                    {
                        projectMge.UpdateDataUpdateTypeById(data.Id, 0);

                        //如果是云项目，则修改同步标识
                        if (projectMge.PackInfoMge.IsCloudProject())
                        {
                            // On cloud projects the record is also marked for synchronisation
                            // under a key built from the data id.
                            projectMge.SyncDataMge.SetUpdateOper("DataInfo-" + dataId, "A-1");
                        }
                    }
                }
                catch (Exception ex)
                {
                    PmLogFactory.Instance.Error("延迟更新:" + ex.Message);

                    // Writes the original mask back so that all of its steps, including those that
                    // had already finished, run again next time.
                    projectMge.UpdateDataUpdateTypeById(data.Id, dic);
                    isDone = false;
                }
            }

            return isDone;
        }
        #endregion

        #region 各种加载

        /// <summary>
        /// 封面标注项目和信息单位
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void DoDutGerenal(string projectId, IProjectMge projectMge, CellPack cellPack,
            bool isBatch)
        {
            //查询模板项目中信息单位、项目名称
            var list = cellPack.CellConfig.GetItemConfigs()?.Where(m => !string.IsNullOrEmpty(m.ItemName)).ToArray();

            //信息单位。项目名称
            List<DbProjectInfoStore> dbProjectInfoStorelist = new List<DbProjectInfoStore>();
            // Runs in two passes over the template's named item configs: first plain project info
            // matched by item name, then organisation items matched by reference id. The second
            // pass runs later, so it overwrites any cell both passes target.
            if (isBatch)
            {
                dbProjectInfoStorelist = _AllInfoStores.Where(m => m.ProjectId == projectId && !string.IsNullOrEmpty(m.Content) && !string.IsNullOrEmpty(m.ItemName)).ToList();
            }
            else
            {
                dbProjectInfoStorelist =
                (from infoStore in projectMge.InfoStoreMge.Entities
                 where infoStore.ProjectId == projectId && !string.IsNullOrEmpty(infoStore.Content) && !string.IsNullOrEmpty(infoStore.ItemName)
                 select infoStore).ToList();
            }
            for (int i = 0; i < list.Length; i++)
            {
                // Only the first info-store row with the item's name is used, so duplicate rows
                // for one name do not combine.
                var item = dbProjectInfoStorelist.FirstOrDefault(m => m.ItemName == list[i].ItemName);
                
                if (item != null && !string.IsNullOrEmpty(item.Content))
                {
                    var content = item.Content;
                    // Date items are reformatted to day precision. Convert.ToDateTime throws on
                    // content it cannot parse, which ends the whole load through DelayedLoading's
                    // catch.
                    if (item.ItemName == PmConstClient.ProjectInfoItemName.ConstructionDate ||
                        item.ItemName == PmConstClient.ProjectInfoItemName.ContractDate)
                    {
                        //根据Ｕｉ要求特殊处理到精确到天
                        content = Convert.ToDateTime(item.Content).ToString("yyyy年MM月dd日",
                        CultureInfo.InvariantCulture);
                    }

                    // Splitting on ";" decides the cell kind: "A" gives one value and a plain
                    // cell, while "A;B" gives two values and a dropdown with both options.
                    var contentList = new List<string>();
                    contentList.AddRange(CommonHelper.SplitString(content, ";"));
                    //这里只处理单个单元格以及多选按钮处理
                    SetCellContent(cellPack, list[i].CellSigns, contentList, content);
                }
            }

            //信息体的单位   处理多值
            //手动添加  展示样式:5`6 录入样式:12
            dbProjectInfoStorelist = new List<DbProjectInfoStore>();

            // The second pass takes only rows with GridStyle 5 or 12, whose Content holds company
            // ids joined by MultCompanySplitStr.
            if (isBatch)
            {
                dbProjectInfoStorelist = _AllInfoStores.Where(m => m.ProjectId == projectId && !string.IsNullOrEmpty(m.Content) && (m.GridStyle==5 || m.GridStyle == 12)).ToList();
            }
            else
            {
                dbProjectInfoStorelist =
                (from infoStore in projectMge.InfoStoreMge.Entities
                 where infoStore.ProjectId == projectId
                  && !string.IsNullOrEmpty(infoStore.Content)
                  && (infoStore.GridStyle == 5 || infoStore.GridStyle == 12)
                 select infoStore).ToList();
            }
            if (dbProjectInfoStorelist.Count > 0)
            {
                // Gathers the company ids from every matching row into one list, so items of all
                // referenced companies are considered together.
                List<string> companyIds = new List<string>();
                dbProjectInfoStorelist.ForEach(
                    i => companyIds.AddRange(CommonHelper.SplitString(i.Content, ConstClient.MultCompanySplitStr)));

                DbProjectComanyItem[] companyItems;
                if (isBatch)
                {
                    companyItems = _AllComanyItems.Where(
                    x => companyIds.Contains(x.CompanyId) && !string.IsNullOrEmpty(x.Content))?.ToArray();
                }
                else
                {
                    companyItems = projectMge.CompanyItemMge.Get(
                    x => companyIds.Contains(x.CompanyId) && !string.IsNullOrEmpty(x.Content));
                }
                for (int i = 0; i < list.Length; i++)
                {
                    // Company items are tied to a template item through RefrenceId equal to the
                    // item's ItemName.
                    var itemList = companyItems.Where(m => m.RefrenceId == list[i].ItemName).ToList();
                    if (itemList.Count > 0)
                    {
                        var contentList = new List<string>();
                        itemList.ForEach(e => contentList.AddRange(CommonHelper.SplitString(e.Content, ConstClient.MultCompanySplitStr)));

                        // Options are de-duplicated, and the first raw value becomes the
                        // single-cell content. Example: two companies both with content "X" give
                        // the distinct list ["X"], which has one entry, so the cell becomes a
                        // plain cell showing "X".
                        SetCellContent(cellPack, list[i].CellSigns, contentList.Distinct().ToList(),contentList.FirstOrDefault());
                    }
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void DoDutCapacityAndPart(bool needDutCapacity, bool needDutPart, IProjectMge projectMge, CellPack cellPack,
            List<DbPreConfig> listPreConfigs, DbProjectDatas data, bool isBatch)
        {
            // CellData is a JSON list of name/content pairs; only the entries named
            // ContentCapacity, NoteCapacity and ContentPart are read here.
            var list = Converter<List<CellDataConfig>>.JsonDeserialize(data.CellData);
            if (list != null)
            {
                //容量抽样和部位抽样
                if (needDutCapacity)
                {
                    var contentCapacity = list.FirstOrDefault(m => m.ConfigName == "ContentCapacity")?.Content;
                    var noteCapacity = list.FirstOrDefault(m => m.ConfigName == "NoteCapacity")?.Content;
                    // Either value alone is enough to proceed; the other is then written as it is,
                    // so an empty note still replaces the cell's note.
                    if (!string.IsNullOrEmpty(contentCapacity) || !string.IsNullOrEmpty(noteCapacity))
                    {
                        if (listPreConfigs == null)
                        {
                            listPreConfigs = cellPack.CellConfig.GetPreConfigs();
                        }
                        var capacitySigns = listPreConfigs?.Where(m => m.ItemName == "ContentCapacity")?.ToArray();
                        foreach (var item in capacitySigns)
                        {
                            var cellSigns = Converter<List<Cell.Base.CellSignExt>>.JsonDeserialize(item.CellSigns);
                            foreach (var cellItem in cellSigns)
                            {
                                // GetCellPos turns the stored cell variable into a position inside
                                // the container before the write.
                                var cellSign = cellPack.Container.GetCellPos(cellItem.CellVar);
                                cellPack.Container.SetCellString(cellSign, contentCapacity);
                                // The message is sent once per target cell, so a receiver may run
                                // several times for one record.
                                cellPack.Container.SetCellNote(cellSign, noteCapacity);
                                //消息反射出来让客户端修改批注，实现可拓展
                                Messenger.Default.Send(new CapacitySamplingOperMessage
                                {
                                    CapacityContent = contentCapacity,
                                    cellPack = cellPack,
                                    DataId = data.Id,
                                    ProjectMge = projectMge,
                                    TraitId = data.TraitId
                                }, Constant.MessageTokens.CapacitySamplingOperToken);
                            }
                        }
                    }
                }

                if (needDutPart)
                {

                    var contentPart = list.FirstOrDefault(m => m.ConfigName == "ContentPart")?.Content;
                    if (!string.IsNullOrEmpty(contentPart))
                    {
                        if (listPreConfigs == null)
                        {
                            listPreConfigs = cellPack.CellConfig.GetPreConfigs();
                        }
                        // Cells configured as ContentPart receive the part text unchanged.
                        var partSigns = listPreConfigs?.Where(m => m.ItemName == "ContentPart")?.ToArray();
                        foreach (var item in partSigns)
                        {
                            var cellSigns = Converter<List<Cell.Base.CellSignExt>>.JsonDeserialize(item.CellSigns);
                            foreach (var cellItem in cellSigns)
                            {
                                var cellSign = cellPack.Container.GetCellPos(cellItem.CellVar);
                                cellPack.Container.SetCellString(cellSign, contentPart);
                            }
                        }
                    }

                    // Structure names come from the parent of the record's node, not from the node
                    // itself.
                    DbProjectNodes node;
                    DbProjectNodes parentNode;
                    if (isBatch)
                    {
                        node = _AllNodesDir[data.NodeId];
                        parentNode = _AllNodesDir[node.ParentId];
                    }
                    else
                    {
                        node = projectMge.NodesMge.GetProjectNodeById(data.NodeId);
                        parentNode = projectMge.NodesMge.GetParentNode(node.ParentId);
                    }


                    var buildingStructName = GetBuildingStructName(parentNode);
                    // Subentry cells get the part text followed by the sub-process name; with
                    // contentPart "1F" and name "B" the cell reads "1FB". This runs even when
                    // contentPart is empty, in which case only the name is written.
                    if (!string.IsNullOrEmpty(buildingStructName.SubentryPart))
                    {
                        if (listPreConfigs == null)
                        {
                            listPreConfigs = cellPack.CellConfig.GetPreConfigs();
                        }
                        var partSigns = listPreConfigs?.Where(m => m.ItemName == "ContentSubentry")?.ToArray();
                        foreach (var item in partSigns)
                        {
                            var cellSigns = Converter<List<Cell.Base.CellSignExt>>.JsonDeserialize(item.CellSigns);
                            foreach (var cellItem in cellSigns)
                            {
                                var cellSign = cellPack.Container.GetCellPos(cellItem.CellVar);
                                cellPack.Container.SetCellString(cellSign, contentPart + buildingStructName.SubentryPart);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 处理序号
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string DoDutNumber(string id, IProjectMge projectMge, CellPack cellPack,
            List<DbPreConfig> listPreConfigs, bool isBatch, ref bool isSequenceNum)
        {
            string retNumber = string.Empty;

            // Only ContentSheetNum configs are passed, so the number is computed only when such
            // cells exist.
            var list = listPreConfigs?.Where(m => m.ItemName == "ContentSheetNum")?.ToArray();

            retNumber = GetCurTableNumber(id, projectMge, list, isBatch, ref isSequenceNum);

            // Cells are written only when GetCurTableNumber found a position; otherwise the empty
            // number is returned and nothing changes.
            if (isSequenceNum)
            {
                // Groups the target cells by sheet, in the order they appear in the configs, so
                // each sheet's layout is handled on its own.
                var posDir = new Dictionary<int, List<Cell.Base.CellSign>>();
                foreach (var item in list)
                {
                    var cellSigns = Converter<List<Cell.Base.CellSignExt>>.JsonDeserialize(item.CellSigns);
                    foreach (var cellItem in cellSigns)
                    {
                        var cellSign = cellPack.Container.GetCellPos(cellItem.CellVar);
                        if (posDir.ContainsKey(cellSign.Sheet))
                        {
                            posDir[cellSign.Sheet].Add(cellSign);
                        }
                        else
                        {
                            var signList = new List<Cell.Base.CellSign>();
                            signList.Add(cellSign);
                            posDir.Add(cellSign.Sheet, signList);
                        }
                    }
                }

                foreach (var key in posDir.Keys)
                {
                    // A sheet with exactly three number cells gets one character each: with
                    // retNumber "012" the cells read "0", "1" and "2" in collection order. Any
                    // other count gets the whole number in every cell.
                    if (posDir[key].Count == 3)
                    {
                        for (int i = 0; i < 3; i++)
                        {
                            var cellSign = posDir[key][i];
                            var value = retNumber.Substring(i, 1);
                            cellPack.Container.SetCellString(cellSign, value);
                        }
                    }
                    else
                    {
                        foreach (var cellSign in posDir[key])
                        {
                            cellPack.Container.SetCellString(cellSign, retNumber);
                        }
                    }
                }
            }
            return retNumber;
        }

        /// <summary>
        /// 处理序号
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void DoDutNumberAndNewCode(string id, IProjectMge projectMge, CellPack cellPack,
             List<DbPreConfig> listPreConfigs, bool isBatch)
        {
            bool isSequenceNum = false;
            // Numbering runs first so the number can be substituted into the new code, and a code
            // with a Link_ to the number cell reads the value just written.
            var retNumber = DoDutNumber(id, projectMge, cellPack, listPreConfigs, isBatch, ref isSequenceNum);
            var list = listPreConfigs?.Where(m => m.ItemName == "ContentNewCode")?.ToArray();

            // With no ContentNewCode cells the method stops after numbering, skipping the
            // structure lookups.
            if (list == null || list.Length == 0)
            {
                return;
            }
            DbProjectNodes projNode;
            DbProjectNodes parentNode;
            if (isBatch)
            {
                projNode = _AllNodesDir[id];
                parentNode = _AllNodesDir[projNode.ParentId];
            }
            else
            {
                projNode = projectMge.NodesMge.GetProjectNodeById(id);
                parentNode = projectMge.NodesMge.GetParentNode(projNode.ParentId);
            }

            var buildingStructName = GetBuildingStructName(parentNode);
            // Fills the number fields of the same model that holds the names, so a Three_Number
            // template can use them.
            GetBuildingStructNumber(projectMge, parentNode, buildingStructName, isBatch);

            foreach (var item in list)
            {
                var cellSigns = Converter<List<Cell.Base.CellSignExt>>.JsonDeserialize(item.CellSigns);
                foreach (var cellItem in cellSigns)
                {
                    // Each code cell's template is the Code-type data entry whose CellId matches
                    // that cell; cells without one are skipped.
                    var attributeCellDataExt = GetNameItem(item.CellDatas, cellItem, CellDataExtType.Code);
                    var cfgAttributeModel = GetConfigAttributeModel(attributeCellDataExt);

                    if (cfgAttributeModel == null)
                    {
                        continue;
                    }

                    if (string.IsNullOrEmpty(cfgAttributeModel?.ConfigAttribute))
                    {
                        continue;
                    }

                    // A template referring to a name triggers a second attempt at the number, this
                    // time passing all preset configs rather than only ContentSheetNum ones, so
                    // any non-empty config list allows the lookup.
                    if (cfgAttributeModel.ConfigAttribute.Contains("Name"))
                    {
                        if (string.IsNullOrEmpty(retNumber))
                        {
                            retNumber = GetCurTableNumber(id, projectMge, listPreConfigs?.ToArray(), isBatch, ref isSequenceNum);
                        }
                    }
                    var configAttributeValue = GetConfigAttributeByType(cellPack, listPreConfigs, buildingStructName, cfgAttributeModel, retNumber);
                    // A null result leaves the cell's existing text in place.
                    if (configAttributeValue == null)
                    {
                        continue;
                    }
                    //生成新编码
                    var cellSign = cellPack.Container.GetCellPos(cellItem.CellVar);
                    cellPack.Container.SetCellString(cellSign, configAttributeValue);
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string GetCurTableNumber(string id, IProjectMge projectMge, DbPreConfig[] list, bool isBatch, ref bool isSequenceNum)
        {
            // Returns an empty string and leaves isSequenceNum unchanged unless there is at least
            // one config and a node id.
            string retNumber = string.Empty;
            //流水号
            if (list.Length != 0 && !string.IsNullOrEmpty(id))
            {
                DbProjectNodes curNode;
                if (isBatch)
                {
                    curNode = _AllNodesDir[id];
                }
                else
                {
                    curNode = projectMge.NodesMge.GetProjectNodeById(id);
                }
                DbProjectNodes[] nodeList = null;
                List<DbProjectNodes> tempNodeList = new List<DbProjectNodes>();
                tempNodeList.Add(curNode);
                // The number is the current node's 1-based position in the list StaticCommon
                // returns for it.
                nodeList = StaticCommon.GetDelayedNodeList(projectMge, tempNodeList, isBatch);
                //容器为空，为检验批表格本身的情况
                if (nodeList.Length != 0)
                {
                    // Example: a node at index 2 gives 3, which is formatted with width argument
                    // 3. If the node is not in the list, FindIndex returns -1 and the position
                    // becomes 0.
                    retNumber = Functions.GetSequenceNum(Array.FindIndex(nodeList, m => m.Id == curNode.Id) + 1, 3);
                    isSequenceNum = true;
                }
            }
            return retNumber;
        }

        /// <summary>
        /// 处理校核人
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void DoDutAuditCell(string id, IProjectMge projectMge, CellPack cellPack,
            List<DbPreConfig> listPreConfigs, bool isBatch)
        {
            DbProjectNodes projNode;
            DbProjectNodes parentNode;
            if (isBatch)
            {
                projNode = _AllNodesDir[id];
                parentNode = _AllNodesDir[projNode.ParentId];
            }
            else
            {
                projNode = projectMge.NodesMge.GetProjectNodeById(id);
                parentNode = projectMge.NodesMge.GetParentNode(projNode.ParentId);
            }
            // As in part sampling, the names come from the parent node.
            var buildingStructName = GetBuildingStructName(parentNode);

            if (listPreConfigs == null)
            {
                listPreConfigs = cellPack.CellConfig.GetPreConfigs();
            }
            var list = listPreConfigs?.Where(m => m.ItemName == "ContentExaminePersonnel")?.ToArray();
            foreach (var item in list)
            {
                var cellSigns = Converter<List<Cell.Base.CellSignExt>>.JsonDeserialize(item.CellSigns);
                foreach (var cellItem in cellSigns)
                {
                    var attributeCellDataExt = GetNameItem(item.CellDatas, cellItem, CellDataExtType.Name);
                    // Returns null when the cell has no Name-type template or the template text is
                    // empty.
                    var configAttributeValue = GetConfigAttributeByTypeOneAndThree(attributeCellDataExt, buildingStructName);
                    var cellSign = cellPack.Container.GetCellPos(cellItem.CellVar);
                    if (configAttributeValue == null)
                    {
                        // Without a template, the name level written matches the parent node's
                        // type; for any other type the cell is left unchanged.
                        if (parentNode.TypeId == Constant.NodeType.ParSubentryPartNode)
                        {
                            cellPack.Container.SetCellString(cellSign, buildingStructName.SubentryPart);
                        }
                        else if (parentNode.TypeId == Constant.NodeType.SubentryCollectNode)
                        {
                            cellPack.Container.SetCellString(cellSign, buildingStructName.Subentry);
                        }
                        else if (parentNode.TypeId == Constant.NodeType.SubSectionCollectNode)
                        {
                            cellPack.Container.SetCellString(cellSign, buildingStructName.SubSection);
                        }
                        else if (parentNode.TypeId == Constant.NodeType.SectionCollectNode)
                        {
                            cellPack.Container.SetCellString(cellSign, buildingStructName.Section);
                        }

                        continue;
                    }
                    cellPack.Container.SetCellString(cellSign, configAttributeValue);
                }
            }

            list = listPreConfigs?.Where(m => m.ItemName == "ContentProfessionalOrQuality")?.ToArray();
            foreach (var item in list)
            {
                var cellSigns = Converter<List<Cell.Base.CellSignExt>>.JsonDeserialize(item.CellSigns);
                foreach (var cellItem in cellSigns)
                {
                    var cellSign = cellPack.Container.GetCellPos(cellItem.CellVar);
                    // The Subentry name gets a fixed suffix; when Subentry is null, string
                    // concatenation leaves only the suffix.
                    cellPack.Container.SetCellString(cellSign, buildingStructName.Subentry + "工程师");
                }
            }

            // ContentSubentry cells are filled here only when there is no sub-process name;
            // otherwise the part-sampling step writes them with the part text prefixed.
            if (string.IsNullOrEmpty(buildingStructName.SubentryPart))
            {
                list = listPreConfigs?.Where(m => m.ItemName == "ContentSubentry")?.ToArray();
                foreach (var item in list)
                {
                    var cellSigns = Converter<List<Cell.Base.CellSignExt>>.JsonDeserialize(item.CellSigns);
                    foreach (var cellItem in cellSigns)
                    {
                        var cellSign = cellPack.Container.GetCellPos(cellItem.CellVar);
                        // Uses the first non-null level from Subentry to SubSection to Section; an
                        // empty string counts as present and is written. If all three are null,
                        // the cell is untouched.
                        if (buildingStructName.Subentry != null)
                        {
                            cellPack.Container.SetCellString(cellSign, buildingStructName.Subentry);
                        }
                        else if (buildingStructName.SubSection != null)
                        {
                            cellPack.Container.SetCellString(cellSign, buildingStructName.SubSection);
                        }
                        else if (buildingStructName.Section != null)
                        {
                            cellPack.Container.SetCellString(cellSign, buildingStructName.Section);
                        }
                    }
                }
            }
        }
        #endregion

        #region Common

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void SetCellContent(CellPack cellPack, string cellSigns, List<string> contentList, string content)
        {
            // Here CellSigns is a JSON array of plain cell-variable strings, unlike the
            // CellSignExt objects read elsewhere.
            var cellSignsList = Converter<List<string>>.JsonDeserialize(cellSigns);
            // An empty value list leaves every cell untouched.
            if (contentList.Count > 0)
            {
                foreach (var cellSignStr in cellSignsList)
                {
                    var cellSign = cellPack.Container.GetCellPos(cellSignStr);
                    if (contentList.Count == 1)
                    {
                        // A single value turns the cell back into a normal cell and writes the
                        // full unsplit content.
                        cellPack.Container.SetNormalCell(cellSign);
                        cellPack.Container.SetCellString(cellSign, content);
                    }
                    else
                    {
                        //多选赋值
                        var curItemStr = cellPack.Container.GetDroplistCellItemString(cellSign);
                        // A cell that already has dropdown items keeps its selection where
                        // possible; a cell without items gets the first value shown.
                        if (!string.IsNullOrEmpty(curItemStr))
                        {
                            var curContentStr = cellPack.Container.GetCellString(cellSign);
                            // If the current text is still among the new options, it stays and
                            // only the option list, joined with a trailing ";", is replaced.
                            if (contentList.Contains(curContentStr))
                            {
                                cellPack.Container.SetDroplistCell(cellSign, string.Join(";", contentList) + ";", 2);
                            }
                            else
                            {
                                var curItemList = CommonHelper.SplitString(curItemStr, ";") ?? new List<string>();
                                var showStr = contentList[0];
                                // When the old and new option counts match, the selection keeps
                                // its position: old items "a;b;c" showing "b" (index 1) with new
                                // values [x, y, z] show "y". Index 0 or a missing text falls back
                                // to the first value.
                                if (curItemList.Count == contentList.Count)
                                {
                                    var index = curItemList.IndexOf(curContentStr);
                                    if (index > 0)
                                    {
                                        showStr = contentList[index];
                                    }
                                }
                                cellPack.Container.SetCellString(cellSign, showStr);
                                cellPack.Container.SetDroplistCell(cellSign, string.Join(";", contentList) + ";", 2);
                            }
                        }
                        else
                        {
                            cellPack.Container.SetCellString(cellSign, contentList[0]);
                            cellPack.Container.SetDroplistCell(cellSign, string.Join(";", contentList) + ";", 2);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 加载项目对应的信息组织
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void LoadCompaniesById(IProjectMge projectMge,
            string companyId,
            ref List<string> itemNameList, ref List<string> managerNameList,
            bool isBatch)
        {
            // Adds company-name contents to itemNameList and project-manager contents to
            // managerNameList, ignoring other items of that company; both lists are changed in
            // place.
            DbProjectComanyItem[] list;
            if (isBatch)
            {
                list = _AllComanyItems.Where(
                   x => x.CompanyId == companyId && !string.IsNullOrEmpty(x.Content))?.ToArray();
            }
            else
            {
                list = projectMge.CompanyItemMge.Get(
                   x => x.CompanyId == companyId && !string.IsNullOrEmpty(x.Content));
            }
            foreach (var item in list)
            {
                if (item.Name == PmConstClient.ProjectInfoItemName.CompanyName)
                {
                    itemNameList.Add(item.Content);
                }
                else if (item.Name == PmConstClient.ProjectInfoItemName.CompanyProjectManager)
                {
                    managerNameList.Add(item.Content);
                }
            }
        }

        /// <summary>
        /// 获取结构节点的名称（分区、子分部、子分项、子工序）
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static BuildingStructNodeNameModel GetBuildingStructName(DbProjectNodes node)
        {
            // Looks up the template structure entries of the node's pack; a null result becomes an
            // empty array so the searches below find nothing.
            var buildingStructList = TemplateBuildingStructManager.GetTemplateBuildingStructByPackId(node.PackId) ?? new List<DbTemplateBuildingStruct>().ToArray();
            BuildingStructNodeNameModel model = new BuildingStructNodeNameModel();
            // The node stores structure entry ids as strings, so each id is compared as text.
            // Unmatched levels leave their name null; the InspectionLot id supplies the
            // SubentryPart name.
            var section = buildingStructList?.FirstOrDefault(m => m.Id.ToString() == node.Section);
            var subSection = buildingStructList?.FirstOrDefault(m => m.Id.ToString() == node.SubSection);
            var subentry = buildingStructList?.FirstOrDefault(m => m.Id.ToString() == node.Subentry);
            var subentryPart = buildingStructList?.FirstOrDefault(m => m.Id.ToString() == node.InspectionLot);
            model.Section = section?.NodeName;
            model.SubSection = subSection?.NodeName;
            model.Subentry = subentry?.NodeName;
            model.SubentryPart = subentryPart?.NodeName;
            return model;
        }

        /// <summary>
        /// 获取结构节点到检验批的编号（分区、子分部、子分项、子工序、检验批）
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GetBuildingStructNumber(IProjectMge projectMge, DbProjectNodes node, BuildingStructNodeNameModel res, bool isBatch)
        {
            DbProjectNodes section;
            DbProjectNodes subSection;
            DbProjectNodes subentry;
            DbProjectNodes subentryPart;
            // Queries the node table directly in both modes. Each level takes the first classify
            // node of that level's type in the same pack whose path fields match the given node
            // down to that level.
            section = (from nodes in projectMge.NodesMge.Entities
                       where nodes.Section.ToString() == node.Section && nodes.TypeId == Constant.NodeType.SectionClassifyNode && nodes.PackId == node.PackId
                       select nodes).FirstOrDefault();
            subSection = (from nodes in projectMge.NodesMge.Entities
                          where nodes.Section.ToString() == node.Section && nodes.SubSection == node.SubSection
                       && nodes.TypeId == Constant.NodeType.SubSectionClassifyNode && nodes.PackId == node.PackId
                          select nodes).FirstOrDefault();
            subentry = (from nodes in projectMge.NodesMge.Entities
                        where nodes.Section.ToString() == node.Section && nodes.SubSection == node.SubSection
                           && nodes.Subentry == node.Subentry && nodes.TypeId == Constant.NodeType.SubentryClassifyNode && nodes.PackId == node.PackId
                        select nodes).FirstOrDefault();

            // The deepest level also matches InspectionLot and looks for ParSubentryNode rather
            // than a classify type.
            subentryPart = (from nodes in projectMge.NodesMge.Entities
                            where nodes.Section.ToString() == node.Section && nodes.SubSection == node.SubSection
                             && nodes.Subentry == node.Subentry && nodes.InspectionLot == node.InspectionLot
                            && nodes.TypeId == Constant.NodeType.ParSubentryNode && nodes.PackId == node.PackId
                            select nodes).FirstOrDefault();
            // A level with no matching node gets a null number.
            res.SectionNumber = section?.InspectionLotNumber;
            res.SubSectionNumber = subSection?.InspectionLotNumber;
            res.SubentryNumber = subentry?.InspectionLotNumber;
            res.SubentryPartNumber = subentryPart?.InspectionLotNumber;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Cell.Base.CellDataExt GetNameItem(string cellDatas, Cell.Base.CellSignExt cellItem, CellDataExtType type)
        {
            Cell.Base.CellDataExt retCellDataExt = null;
            // A null cell sign gives null. Null or empty-result CellDatas JSON becomes an empty
            // list, so the lookup also gives null.
            if (cellItem != null)
            {
                List<Cell.Base.CellDataExt> cellDataList = null;
                if (cellDatas != null)
                {
                    cellDataList = Converter<List<Cell.Base.CellDataExt>>.JsonDeserialize(cellDatas);
                }
                if (cellDataList == null)
                {
                    cellDataList = new List<Cell.Base.CellDataExt>();
                }
                // Matches the data entry to the cell by id and to the requested kind by the enum's
                // integer value.
                retCellDataExt = cellDataList.FirstOrDefault(m => m.CellId == cellItem.Id && m.TypeId == (int)type);
            }
            return retCellDataExt;
        }

        /// <summary>
        /// 获取配置表格的编号配置序列
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static ConfigAttributeModel GetConfigAttributeModel(Cell.Base.CellDataExt cellDataExt)
        {
            ConfigAttributeModel ret = null;
            if (cellDataExt != null && cellDataExt.Value != null)
            {
                // Value holds the template as JSON; a null entry or value gives a null model,
                // which callers treat as no template.
                ret = Converter<ConfigAttributeModel>.JsonDeserialize(cellDataExt.Value);
            }
            return ret;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetConfigAttributeByTypeOneAndThree(Cell.Base.CellDataExt cellDataExt, BuildingStructNodeNameModel bsModel)
        {
            var cfgAttributeModel = GetConfigAttributeModel(cellDataExt);

            if (cfgAttributeModel == null || string.IsNullOrEmpty(cfgAttributeModel?.ConfigAttribute))
            {
                return null;
            }
            // Passes no cell pack, configs or number, so only the One and Three branches, which
            // read only the names, use none of these.
            return GetConfigAttributeByType(null, null, bsModel, cfgAttributeModel, string.Empty);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string GetConfigAttributeByType(CellPack cellPack, List<DbPreConfig> preConfigs,
           BuildingStructNodeNameModel bsModel, ConfigAttributeModel configAttributeModel, string currentTableNumber)
        {
            string retContent = null;
            // Chooses how the template text is turned into cell text; each branch replaces the
            // fixed placeholder words with structure data.
            switch (configAttributeModel.type)
            {
                case ConfigAttributeType.One:
                    // string.Replace with a null new value removes the placeholder. Example: with
                    // SubSection null, a template "子分区-子分部" becomes the section name followed by
                    // "-".
                    retContent = configAttributeModel.ConfigAttribute
                        .Replace("子分区", bsModel.Section)
                        .Replace("子分部", bsModel.SubSection)
                        .Replace("子分项", bsModel.Subentry);
                    break;
                case ConfigAttributeType.Three:
                    retContent = configAttributeModel.ConfigAttribute
                        .Replace("子分区", bsModel.Section)
                        .Replace("子分部", bsModel.SubSection)
                        .Replace("子分项", bsModel.Subentry)
                        .Replace("子工序", bsModel.SubentryPart);
                    break;
                case ConfigAttributeType.Three_Number:
                    // Uses the numbers instead of the names, and replaces the sequence placeholder
                    // with the current table number before the brace expressions are processed.
                    retContent = configAttributeModel.ConfigAttribute
                        .Replace("子分区", bsModel.SectionNumber)
                        .Replace("子分部", bsModel.SubSectionNumber)
                        .Replace("子分项", bsModel.SubentryNumber)
                        .Replace("子工序", bsModel.SubentryPartNumber)
                        .Replace("序号", currentTableNumber);
                    retContent = CommonHelper.AnalysisSequenceString(
            "{",
            0,
            retContent,
            "}"
            );
                    // Link_ references are looked for in the original template text but replaced
                    // in the processed text.
                    if (configAttributeModel.ConfigAttribute.Contains("Link_"))
                    {
                        retContent = ReplaceLink(cellPack, preConfigs, retContent);
                    }
                    break;
                case ConfigAttributeType.String:
                    // The brace processing is applied twice, so text produced by the first pass is
                    // processed again.
                    retContent = CommonHelper.AnalysisSequenceString(
            "{",
            0,
            configAttributeModel.ConfigAttribute,
            "}"
            );
                    retContent = CommonHelper.AnalysisSequenceString(
           "{",
           0,
           retContent,
            "}"
           );
                    if (configAttributeModel.ConfigAttribute.Contains("Link_"))
                    {
                        retContent = ReplaceLink(cellPack, preConfigs, retContent);
                    }
                    break;
                default:
                    // An unknown type throws; on the DelayedLoading path the catch rolls the flag
                    // back.
                    throw new ArgumentOutOfRangeException();
            }
            return retContent;
        }

        /// <summary>
        /// 替换链接
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string ReplaceLink(CellPack cellPack, List<DbPreConfig> preConfigs, string srcContent)
        {
            var linkList = Functions.MatchesQuotation(srcContent);
            foreach (var linkKey in linkList)
            {
                // Keys that are empty or still contain "{" are left in the text unchanged.
                if (string.IsNullOrEmpty(linkKey) || linkKey.Contains("{"))
                {
                    continue;
                }
                var linkValue = GetLinkValue(preConfigs, cellPack, linkKey);
                // Builds the literal search text: for key K the pattern is "Link_(K{2})", which is
                // replaced by "(value)". Every occurrence is replaced.
                var exitStr = string.Format(@"{0}({1}{2})", "Link_", linkKey, "{2}");
                var replaceStr = string.Format("({0})", linkValue);
                srcContent = srcContent.Replace(exitStr, replaceStr);
            }
            return srcContent;
        }

        /// <summary>
        /// 获取链接的值
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string GetLinkValue(List<DbPreConfig> preConfigs, CellPack cellPack, string linkKey)
        {
            // Resolves a link key to the current text of the first cell configured under that item
            // name, so it sees values written earlier in the same load.
            var item = preConfigs.FirstOrDefault(m => m.ItemName == linkKey);
            if (item == null)
            {
                // Any missing config, cell sign, cell variable or cell text yields an empty
                // string, which turns the link into "()".
                return string.Empty;
            }
            var linkCellSigns = Converter<List<Cell.Base.CellSignExt>>.JsonDeserialize(item.CellSigns);
            if (linkCellSigns == null || linkCellSigns.Count == 0)
            {
                return string.Empty;
            }
            // Takes the first sign that has a cell variable; later signs of the same config are
            // ignored.
            var linkCellSignStr = linkCellSigns.FirstOrDefault(i => !string.IsNullOrEmpty(i.CellVar));
            if (string.IsNullOrEmpty(linkCellSignStr?.CellVar))
            {
                return string.Empty;
            }
            Cell.Base.CellSign linkCellSign = cellPack.Container.GetCellPos(linkCellSignStr?.CellVar);
            string linkCellValue = cellPack.Container.GetCellString(linkCellSign);
            if (string.IsNullOrEmpty(linkCellValue))
            {
                return string.Empty;
            }
            return linkCellValue;
        }
        #endregion
    }
}
