using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using AutoMapper;
using VeldeVo.ZL.DBSqlite.DbContexts.Project;
using VeldeVo.ZL.Entity.Entities.Project;
using VeldeVo.ZL.Library.IO;

namespace VeldeVo.ZL.Bussiness
{
    public partial class ProjectOperation
    {
        public string QuickAddCell(string nodeId, string parentId, string nodeName)
        {
            string lastId = string.Empty;
            var copier = new FileCopier(); //初始化拷贝助手  
            try
            {
                // The database and the file copier open together so a failure rolls both back; the
                // copier's file tasks take effect only at its Commit.
                this.ProjectMge.BeginTransation();
                copier.BeginTask(); //启动事务
                // A missing node gives null here, which throws and ends in the rollback.
                var parentNodes = _projectMge.NodesMge.Get(n => n.NodeId == nodeId).FirstOrDefault();
                List<DbProjectTreeNodeInfor> projectNodes = new List<DbProjectTreeNodeInfor>();
                bool isInsert = false;
                if (parentNodes.TypeId == ZLNODETYPE.ZL_NT_ROOT)
                {
                    projectNodes = _projectMge.GetNodeWithChildNodes(nodeId);
                    // For a root node the result also includes the node itself, so only more than
                    // one entry means there are children to copy.
                    if (projectNodes.Count > 1)
                        isInsert = true;
                }
                else if (parentNodes.TypeId == ZLNODETYPE.ZL_NT_PROJECT || parentNodes.TypeId == ZLNODETYPE.ZL_NT_VARIANT)
                {
                    projectNodes = this._projectMge.GetMySelfNode(nodeId);
                    if (projectNodes.Count > 0)
                        isInsert = true;
                }
                if (isInsert)
                {
                    int maxOrderId = this._projectMge.NodesMge.GetMaxOrderId(parentId); //获取该层最大顺序号
                    var dirKey = new Dictionary<string, Tuple<string, string>>();
                    List<DbProjectNodes> listProjectNodes = new List<DbProjectNodes>();
                    string dirName = Path.Combine(Path.GetDirectoryName(this.ProjectMge.DbFile));
                    // Matches a trailing underscore and digits, for example "_3" in "sheet_3".
                    var reg = new Regex("(_\\d+$)"); //检查是否已拷贝  
                    projectNodes.ForEach(projectNode =>
                   {
                       var layNode = new DbProjectNodes();
                       #region 拼凑数据
                       {
                           // The map is set up again for each node, before every single Map call.
                           layNode = new MapperConfiguration(cfg => cfg.CreateMap<DbProjectTreeNodeInfor, DbProjectNodes>()
                               .ForMember(dest => dest.XZDate, op => op.MapFrom(source => source.XZTime))
                               .ForMember(dest => dest.XGDate, op => op.MapFrom(source => source.XGTime)))
                               .CreateMapper().Map<DbProjectNodes>(projectNode);
                       }
                       #endregion

                       //结点类型 - 格子
                       if (projectNode.TypeId == ZLNODETYPE.ZL_NT_CELL)
                       {
                           var filesInfo = this._projectMge.FilesMge.Get(n => n.NodeGuid == projectNode.NodeGuid);
                           foreach (var fileInfo in filesInfo)
                           {
                               // Keeping the same name copies each sheet file under its own name;
                               // giving a new name names the copy after the node, so a cell with
                               // several files gets the same target name for all of them.
                               if (nodeName.Equals(projectNode.NodeName))
                               {
                                   var destName = Path.Combine(dirName, fileInfo.FileName);
                                   if (File.Exists(destName))
                                   {
                                       var match = reg.Match(Path.GetFileNameWithoutExtension(fileInfo.FileName));
                                       // Only a file name ending in an underscore and digits gets
                                       // the random five-digit replacement when the target exists;
                                       // other names keep the existing target path.
                                       if (!string.IsNullOrWhiteSpace(match.Value))
                                       {
                                           destName = Path.Combine(dirName,
                                               fileInfo.FileName.Replace(match.Value,
                                                   new Random().Next(10000, 99999).ToString()));
                                       }
                                   }
                                   copier.AddTask(
                                       Path.Combine(Path.GetDirectoryName(this.ProjectMge.DbFile), fileInfo.FileName),
                                       destName);
                               }
                               else
                               {
                                   var destName = Path.Combine(dirName, nodeName + Path.GetExtension(fileInfo.FileName));
                                   copier.AddTask(
                                       Path.Combine(Path.GetDirectoryName(this.ProjectMge.DbFile), fileInfo.FileName),
                                       destName);
                               }

                           }
                       }

                       // The new Id continues after the highest order number on the target level,
                       // so copies with a maximum of 7 become 8, 9 and so on, in list order.
                       layNode.Id = (++maxOrderId).ToString();
                       layNode.PNodeGuid = Guid.NewGuid();
                       listProjectNodes.Add(layNode);
                       DbProjectNodes childNode = new DbProjectNodes();
                       DbProjectNodes parentNode = new DbProjectNodes();
                       // This search needs the parent to be earlier in the list than its children;
                       // a child whose parent is not found keeps an empty placeholder parent and
                       // gets its NodeId.
                       foreach (var i in listProjectNodes)
                       {
                           if (i.NodeGuid == projectNode.PNodeGuid)
                           {
                               parentNode = i;
                           }
                           if (i.NodeGuid == projectNode.NodeGuid)
                           {
                               childNode = i;
                           }
                           // Where the parent is the copied node itself, the child takes that
                           // node's new PNodeGuid.
                           if (i.NodeGuid == projectNode.PNodeGuid && i.NodeId == nodeId)
                           {
                               childNode.PNodeGuid = i.PNodeGuid;
                           }
                       }
                       childNode.PNodeId = parentNode.NodeId;
                       lastId = layNode.NodeId; //记录最终newId
                   });
                    //原始数据Id与新的Id类型转换  
                    listProjectNodes.ForEach(item =>
                    {
                        dirKey.Add(item.Id.ToString(), new Tuple<string, string>(item.Id.ToString(), item.NodeId));
                    });
                }

                this._projectMge.Commit();

                // Files are committed only after the database commit succeeds.
                copier.Commit(); //提交事务
            }
            catch (Exception)
            {
                _projectMge.RollBack();
                copier.RollBack(); //回滚事务
                lastId = string.Empty;
            }
            return lastId;
        }

        public string QuickAddCellEx(string nodeId, string parentId, List<string> nodeNameList)
        {
            // Returns an empty string when nothing was copied.
            string lastId = string.Empty;
            var copier = new FileCopier();
            #region 快速新建事务的方法;
            try
            {
                _projectMge.BeginTransation();
                copier.BeginTask();
                var parentNodes = _projectMge.NodesMge.Entities.FirstOrDefault(e => e.NodeId == nodeId);
                List<DbProjectTreeNodeInfor> childNodes = new List<DbProjectTreeNodeInfor>();
                bool isCopy = false;
                // parentNodes is dereferenced without a check, so an unknown nodeId throws and
                // rolls back.
                if (parentNodes.TypeId == (int)EKnoweldgeType.BlockSubentryNode)
                {
                    childNodes = _projectMge.GetNodeWithChildNodes(nodeId);
                    // A block subentry counts only when it has children besides itself, so more
                    // than one node is required to copy.
                    if (childNodes.Count > 1)
                    {
                        isCopy = true;
                    }
                }
                else if (parentNodes.TypeId == (int)EKnoweldgeType.TemplateRoot || parentNodes.TypeId == (int)EKnoweldgeType.CellNode)
                {
                    childNodes = _projectMge.GetMySelfNode(nodeId);
                    // For a template root or a cell node, the node itself is enough to copy.
                    if (childNodes.Count > 0)
                    {
                        isCopy = true;
                    }
                }
                if (isCopy)
                {
                    // maxOrderId is computed but copies keep the source OrderId.
                    int maxOrderId = _projectMge.NodesMge.GetMaxOrderId(parentId);
                    var nodeIds = childNodes.Select(n => n.id).Distinct();
                    var curNodeList = _projectMge.NodesMge.Entities.Where(p => nodeIds.Contains(p.NodeId)).ToList();
                    var ids = childNodes.Select(n => n.nodeId).Distinct();
                    var curDataList = _projectMge.DatasMge.Entities.Where(p => ids.Contains(p.NodeId)).ToList();
                    // Each requested name makes a full independent copy of the subtree. lastId
                    // ends as the Id of the last node copied for the last name.
                    foreach (var name in nodeNameList)
                    {
                        var nodename = name;
                        Dictionary<string, Tuple<string, string>> dirKey = new Dictionary<string, Tuple<string, string>>();
                        List<DbProjectNodes> listProjectNodes = new List<DbProjectNodes>();
                        var dirName = Path.Combine(Path.GetDirectoryName(ProjectMge.DbFile));
                        Regex reg = new Regex(@"\d+$");
                        void handle(DbProjectTreeNodeInfor node)
                        {
                            var oldNode = curNodeList.FirstOrDefault(p => p.NodeId == node.id);
                            var oldData = curDataList.Where(p => p.NodeId == node.nodeId).ToList();
                            var time = DateTime.Now;
                            var newNode = new DbProjectNodes();
                            newNode.NodeId = Guid.NewGuid().ToString();
                            newNode.Id = newNode.NodeId;
                            newNode.PackId = oldNode.PackId;
                            newNode.ParentNodeId = oldNode.ParentNodeId;
                            newNode.PackGuid = oldNode.PackGuid;
                            newNode.Name = oldNode.Name;
                            // A copy whose name equals the requested name gets "_1" appended so
                            // the new entry does not duplicate it.
                            if (newNode.Name == nodename)
                            {
                                // 新建名称和复制的名称重复
                                newNode.Name = newNode.Name + "_1";
                            }
                            else
                            {
                                if (newNode.Name.StartsWith(nodename))
                                {
                                    if (oldNode.ParentNodeId == parentId)
                                    {
                                        // Only names that start with the new name and sit directly
                                        // under parentId get a suffix; the last "_" segment must
                                        // be all digits, otherwise the name is left unchanged.
                                        var num = newNode.Name.Split('_');
                                        if (num.Length >= 2)
                                        {
                                            var maxOrderIdStr = num[num.Length - 1];
                                            if (reg.IsMatch(maxOrderIdStr))
                                            {
                                                int maxOrderIdStrResult = int.Parse(maxOrderIdStr);
                                                // Appends "_" plus the parsed trailing number plus a
                                                // literal "1", so a name ending "_3" becomes
                                                // "..._3_31", not "..._4".
                                                newNode.Name += "_" + maxOrderIdStrResult + "1";
                                            }
                                        }
                                        else
                                        {
                                            newNode.Name += "_1";
                                        }
                                    }
                                }
                                else if (node.id == nodeId)
                                {
                                    // The copied node itself takes the requested name.
                                    newNode.Name = nodename;
                                }
                            }
                            newNode.ParentTotalStyleGuid = oldNode.ParentTotalStyleGuid;
                            newNode.EngineeringCode = oldNode.EngineeringCode;
                            newNode.EngineeringName = oldNode.EngineeringName;
                            if (oldNode.TemplateId != null)
                            {
                                newNode.TemplateId = oldNode.TemplateId;
                            }
                            newNode.TypeId = oldNode.TypeId;
                            newNode.Templates = oldNode.Templates;
                            newNode.TemplatePackGuid = oldNode.TemplatePackGuid;
                            newNode.TemplateName = oldNode.TemplateName;
                            newNode.TemplateId = oldNode.TemplateId;
                            newNode.IsCheck = oldNode.IsCheck;
                            newNode.IsFill = oldNode.IsFill;
                            newNode.IsLock = oldNode.IsLock;
                            newNode.IsReference = oldNode.IsReference;
                            newNode.IsLeaf = oldNode.IsLeaf;
                            newNode.Comment = oldNode.Comment;
                            newNode.OrderId = oldNode.OrderId;
                            newNode.Cells = oldNode.Cells;
                            // Direct children of the copied root are attached to parentId instead
                            // of their old parent.
                            if (node.pid == nodeId)// 父节点关系发生变化
                            {
                                newNode.ParentNodeId = parentId;
                            }
                            if (node.id != nodeId)
                            {
                                // The \d+$ check decides whether ParentTotalStyleGuid is remapped.
                                // A value ending in digits is looked up among the nodes already
                                // copied in this pass; one not among them is kept. An unset value
                                // (it is not stored) stays unset.
                                newNode.ParentTotalStyleGuid = (reg.IsMatch(newNode.ParentTotalStyleGuid ?? string.Empty)) ? listProjectNodes.FirstOrDefault(p => p.OldId == newNode.ParentTotalStyleGuid)?.NodeId ?? newNode.ParentTotalStyleGuid : newNode.ParentTotalStyleGuid;
                                // Direct children keep parentId; deeper nodes take their parent's
                                // copy. Parents must be handled before their children: the lookup
                                // by OldId only finds parents copied earlier in this loop, so
                                // childNodes order matters.
                                if (node.pid != nodeId)
                                {
                                    newNode.ParentNodeId = listProjectNodes.FirstOrDefault(p => p.OldId == newNode.ParentNodeId).NodeId;
                                }
                                if (_projectMge.TemplatePacksMge.GetModels().Any(p => p.PackId == oldNode.PackId))
                                {
                                    var packInfo = _projectMge.TemplatePacksMge.GetModels().FirstOrDefault(p => p.PackId == oldNode.PackId);
                                    newNode.PackId = packInfo.PackId;

                                }
                                else
                                {
                                    var packFrom = _projectMge.TemplatePacksMge.GetModels().FirstOrDefault(p => p.PackGuid == oldNode.PackGuid);
                                    var result = listProjectNodes.FirstOrDefault(p => p.PackId == oldNode.PackId && p.PackGuid == oldNode.PackGuid);
                                    if (result != null)
                                    {
                                        newNode.PackGuid = result.PackGuid;
                                        newNode.PackId = result.PackId;
                                        newNode.PackFromPackGuid = result.PackFromPackGuid;
                                        newNode.PackFromPackId = result.PackFromPackId;
                                    }
                                    else
                                    {
                                        if (oldNode.TypeId == (int)EKnoweldgeType.ProjectPackRoot)
                                        {
                                            // Only a project pack root gets a new PackGuid. Its
                                            // descendants pick up the same pack through the
                                            // listProjectNodes match above.
                                            newNode.PackGuid = Guid.NewGuid().ToString();
                                        }
                                        var templatemge = _projectMge.TemplateMgeFactory.GetTemplateMge(oldNode.PackGuid);
                                        var packInfo = templatemge.GetAllPackInfo();
                                        if (packInfo.Count > 0)
                                        {
                                            var fileName = Functions.GetTemplateDbFileRoute(packInfo[0].PackName);
                                            string fileCopyPath = fileName;
                                            string fileCurrentPath = Functions.GetTemplateDbFilePath(packInfo[0].PackName);
                                            string dirfileName = Functions.GetTemplateFileDir(packInfo[0].PackName);
                                            // The template db is copied first, and its returned
                                            // path is the source for every category directory
                                            // below. Rollback of copier undoes these copies along
                                            // with the database.
                                            fileCurrentPath = copier.CopyFile(fileCurrentPath, fileCopyPath);
                                            copier.CopyDir(fileCurrentPath, dirfileName, ETemplateFileSearch.TotalStyle);
                                            copier.CopyDir(fileCurrentPath, dirfileName, ETemplateFileSearch.DocumentTemplate);
                                            copier.CopyDir(fileCurrentPath, dirfileName, ETemplateFileSearch.DrawingFrame);
                                            copier.CopyDir(fileCurrentPath, dirfileName, ETemplateFileSearch.GeneralHyperlink);
                                            copier.CopyDir(fileCurrentPath, dirfileName, ETemplateFileSearch.LongText);
                                            copier.CopyDir(fileCurrentPath, dirfileName, ETemplateFileSearch.PartBentryParameter);
                                            copier.CopyDir(fileCurrentPath, dirfileName, ETemplateFileSearch.Picture);
                                            copier.CopyDir(fileCurrentPath, dirfileName, ETemplateFileSearch.Plan);
                                            copier.CopyDir(fileCurrentPath, dirfileName, ETemplateFileSearch.PreAssemblyPlan);
                                            copier.CopyDir(fileCurrentPath, dirfileName, ETemplateFileSearch.SemiStructuredTable);
                                            copier.CopyDir(fileCurrentPath, dirfileName, ETemplateFileSearch.StructuredTableDefinition);
                                            // packFrom is looked up by the old PackGuid and is not
                                            // null-checked; a pack missing from TemplatePacksMge
                                            // throws and triggers the rollback.
                                            newNode.PackFromPackGuid = packFrom.PackGuid;
                                            newNode.PackFromPackId = packFrom.PackId;
                                            var dbTemplatePackInfo = _projectMge.TemplatePackInfoMge.GetFirstPackInfo();
                                            newNode.PackName = fileName + dbTemplatePackInfo.PackName;
                                            newNode.SoftId = dbTemplatePackInfo.SoftId;
                                            newNode.SpecId = dbTemplatePackInfo.SpecId;
                                            newNode.AreaId = dbTemplatePackInfo.AreaId;
                                            if (packFrom.PackGuid == oldNode.PackGuid)
                                            {
                                                newNode.IsSync = packFrom.IsSync;
                                                newNode.IsAddLockPrivilege = packFrom.IsAddLockPrivilege;
                                            }
                                        }
                                    }
                                }
                            }
                            _projectMge.NodesMge.Add(newNode);
                            lastId = newNode.Id;
                            foreach (var item in oldData)
                            {
                                var newData = new DbProjectDatas();
                                newData.NodeId = newNode.NodeId;
                                newData.PartId = item.PartId;
                                newData.TemplateId = item.TemplateId;
                                newData.TemplatePackGuid = item.TemplatePackGuid;
                                newData.DataType = item.DataType;
                                newData.DataSubType = item.DataSubType;
                                newData.Value = item.Value;
                                newData.BValue = item.BValue;
                                newData.Comment = item.Comment;
                                newData.DataOrder = item.DataOrder;
                                newData.ModifyTime = time.ToString("yyyy-MM-dd");
                                newData.TreeId = item.TreeId;
                                newData.IsMappe = item.IsMappe;
                                newData.IsFill = item.IsFill;
                                newData.CheckFlag = item.CheckFlag;
                                _projectMge.DatasMge.Add(newData);
                            }
                            listProjectNodes.Add(new DbProjectNodes
                            {
                                NodeId = newNode.NodeId,
                                // The source's NodeId, which its children's ParentId holds.
                                OldId = oldNode.NodeId,
                                PackId = newNode.PackId,
                                PackGuid = newNode.PackGuid,
                                PackFromPackGuid = newNode.PackFromPackGuid,
                                PackFromPackId = newNode.PackFromPackId,
                            });

                        }
                        childNodes.ForEach(node => handle(node));
                        // After all nodes of this name are copied, each copy (its Id is its NodeId)
                        // is updated with the final pack fields. This keeps pack ids in line when
                        // a pack root got a fresh PackGuid.
                        listProjectNodes.ForEach(node =>
                        {
                            _projectMge.NodesMge.Update(node.NodeId, new
                            {
                                PackId = node.PackId,
                                PackGuid = node.PackGuid,
                                PackFromPackGuid = node.PackFromPackGuid,
                                PackFromPackId = node.PackFromPackId,
                            });
                        });

                    }
                }
                // The database commits before the copied files. On any exception both are rolled
                // back, and the method returns an empty string, as when nothing was copied.
                _projectMge.Commit();
                copier.Commit();
            }
            catch (Exception ex)
            {
                _projectMge.RollBack();
                copier.RollBack();
                lastId = string.Empty;
            }
            #endregion
            return lastId;
        }
    }
}
