using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using VeldeVo.ZL.DBSqlite.DbContexts.Project;
using VeldeVo.ZL.DBSqlite.DbContexts.Template;
using VeldeVo.ZL.Entity.Entities.Project;
using VeldeVo.ZL.Entity.FeatureCode;
using VeldeVo.ZL.Entity.Models;
using VeldeVo.ZL.Library.IO;
using VeldeVo.ZL.GARTEREL.Document.LongDocumentProcess.FileDir;
using VeldeVo.ZL.GARTEREL.Pack;
using VeldeVo.ZL.Service.TreeListOper;
using VeldeVo.ZL.DBSqlite.DbContexts.Template.helper;
using VeldeVo.ZL.Core.Log;
using VeldeVo.ZL.Bussiness.ProjectInitWorks.Helpers;
using VeldeVo.ZL.Authority;
using VeldeVo.ZL.Bussiness.CellNodeBuilder;
using VeldeVo.ZL.Entity.Infrastructure.Helper;
using VeldeVo.ZL.Cell.WinCell;

namespace VeldeVo.ZL.Bussiness
{
    public partial class ProjectOperation : IDisposable
    {
        #region 快速新建

        public string QuickAddCellEx(string nodeId, string parentId, List<string> nodeNameList)
        {
            // Returns an empty string when nothing was copied.
            string lastId = string.Empty;
            var _copier = new FileCopier();
            #region 快速新建事务的方法;
            try
            {
                _projectMge.BeginTransation();
                _copier.BeginTask();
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
                                // copied in this pass; a missing match throws and rolls back the
                                // whole quick-add.
                                newNode.ParentTotalStyleGuid = (reg.IsMatch(newNode.ParentTotalStyleGuid)) ? listProjectNodes.FirstOrDefault(p => p.OldId == newNode.ParentTotalStyleGuid).NodeId : newNode.ParentTotalStyleGuid;
                                // Parents must be handled before their children. The lookup by
                                // OldId only finds parents that were copied earlier in this loop,
                                // so childNodes order matters.
                                newNode.ParentNodeId = listProjectNodes.FirstOrDefault(p => p.OldId == newNode.ParentNodeId).NodeId;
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
                                            // below. Rollback of _copier undoes these copies along
                                            // with the database.
                                            fileCurrentPath = _copier.CopyFile(fileCurrentPath, fileCopyPath);
                                            _copier.CopyDir(fileCurrentPath, dirfileName, ETemplateFileSearch.TotalStyle);
                                            _copier.CopyDir(fileCurrentPath, dirfileName, ETemplateFileSearch.DocumentTemplate);
                                            _copier.CopyDir(fileCurrentPath, dirfileName, ETemplateFileSearch.DrawingFrame);
                                            _copier.CopyDir(fileCurrentPath, dirfileName, ETemplateFileSearch.GeneralHyperlink);
                                            _copier.CopyDir(fileCurrentPath, dirfileName, ETemplateFileSearch.LongText);
                                            _copier.CopyDir(fileCurrentPath, dirfileName, ETemplateFileSearch.PartBentryParameter);
                                            _copier.CopyDir(fileCurrentPath, dirfileName, ETemplateFileSearch.Picture);
                                            _copier.CopyDir(fileCurrentPath, dirfileName, ETemplateFileSearch.Plan);
                                            _copier.CopyDir(fileCurrentPath, dirfileName, ETemplateFileSearch.PreAssemblyPlan);
                                            _copier.CopyDir(fileCurrentPath, dirfileName, ETemplateFileSearch.SemiStructuredTable);
                                            _copier.CopyDir(fileCurrentPath, dirfileName, ETemplateFileSearch.StructuredTableDefinition);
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
                            // The source entity's Id is overwritten with the new Id. This is the
                            // value recorded as OldId below and used to remap later children's
                            // parent fields.
                            oldNode.Id = newNode.Id;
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
                                newData.ModifyTime = time;
                                newData.TreeId = item.TreeId;
                                newData.IsMappe = item.IsMappe;
                                newData.IsFill = item.IsFill;
                                newData.CheckFlag = item.CheckFlag;
                                _projectMge.DatasMge.Add(newData);
                            }
                            listProjectNodes.Add(value: new DbProjectNodes
                            {
                                NodeId = newNode.NodeId,
                                OldId = oldNode.Id,
                                PackId = newNode.PackId,
                                PackGuid = newNode.PackGuid,
                                PackFromPackGuid = newNode.PackFromPackGuid,
                                PackFromPackId = newNode.PackFromPackId,
                            });

                        }
                        childNodes.ForEach(node => handle(node));
                        // After all nodes of this name are copied, the entity keyed by each OldId
                        // is updated with the final pack fields. This keeps pack ids in line when
                        // a pack root got a fresh PackGuid.
                        listProjectNodes.ForEach(node =>
                        {
                            _projectMge.NodesMge.Update(node.OldId, new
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
                // back, and the method returns the lastId reached so far.
                _projectMge.Commit();
                _copier.Commit();
            }
            catch (Exception ex)
            {
                _projectMge.RollBack();
                _copier.RollBack();
            }
            #endregion
            return lastId;
        }


        #endregion
        public Tuple<bool, string> CreateCells(IEnumerable<SelectedObject> templateCellNodes, string projectId)
        {
            string lastId = string.Empty;
            _projectMge.BeginTransation();
            var _copier = new FileCopier();
            _copier.BeginTask();
            try
            {
                // Only synced project trees are loaded. When any exist, every selected template
                // node triggers a QuickAdd for each of them instead of building from the template.
                var projectTrees = _projectMge.ProjectTreeMge.Get(p => p.IsSync).ToList();
                var projectNode = _projectMge.NodesMge.GetProjectRootById(projectId);
                foreach (var cellNode in templateCellNodes.ToArray())
                {
                    foreach (var node in TransSelectableTreeNodesToTemplateTreeNodeBindingChildren(cellNode))
                    {
                        if (node.Node is TemplateTreeNode nodeObj)
                        {
                            // projectTrees already holds only IsSync rows, so this is true
                            // whenever the list is non-empty.
                            if (projectTrees.Where(p => p.IsSync).Count() > 0)
                            {
                                projectTrees.ForEach(p =>
                                {
                                    _projectMge.ProjectTreeMge.QuickAdd(_copier,
                                        p.ScrProjectId,
                                        VeldeVo.ZL.SystemParame.GetPackFileContainer.GetTempFileFullDbPath(),
                                        p.TemplateId, projectId);

                                });

                            }
                            else
                            {

                                // The builder comes from the node's TypeId and may be null. The
                                // null-conditional then yields null and dataModels.Count() throws,
                                // which rolls back everything.
                                var dataModels = CellNodeBuilder.CellNodeBuilderFactory.Create(nodeObj.TypeId, _projectMge, _copier, projectNode)?
                                    .Build(node, nodeObj.TemplateMge, cellNode.Parts);
                                if (dataModels.Count() > 0)
                                {
                                    // The Id of the last model built becomes the value returned to
                                    // the caller.
                                    lastId = dataModels.ToList()[dataModels.Count() - 1].Id;
                                }
                            }

                        }
                    }

                }

                // The project database and the file copier commit or roll back together. On
                // failure the error is logged and false is returned with the last Id reached.
                _projectMge.Commit();
                _copier.Commit();
                return new Tuple<bool, string>(true, lastId);
            }
            catch (Exception ex)
            {
                _copier.RollBack();
                _projectMge.RollBack();
                PmLogFactory.Instance.Fatal(ex.Message, ex);
                return new Tuple<bool, string>(false, lastId);
            }

        }

        public Tuple<bool, string> CreatePartCells(IEnumerable<SelectedObject> templateCellNodes, string projectId, ProjectTreeNode curProjectNode)
        {
            var lastId = string.Empty;
            ProjectMge.BeginTransation();
            var _copier = new FileCopier();
            _copier.BeginTask();
            try
            {
                var projectNode = ProjectMge.NodesMge.GetProjectRootById(projectId);
                foreach (var cellNode in templateCellNodes.ToArray())
                {
                    foreach (var node in TransSelectableTreeNodesToTemplateTreeNodeBindingChildren(cellNode))
                    {
                        if (node.Node is TemplateTreeNode nodeObj)
                        {
                            // Part subentries always use PartSubentryNodeBuilder and attach under
                            // curProjectNode, whatever the TypeId.
                            var dataModels = new PartSubentryNodeBuilder(ProjectMge, _copier, projectNode)?.BuildPart(node, nodeObj.TemplateMge, curProjectNode);
                            if (dataModels.Count() > 0)
                            {
                                lastId = dataModels.ToList()[dataModels.Count() - 1].Id;
                            } 
                        }
                    }
                }
                ProjectMge.Commit();
                _copier.Commit();
                return new Tuple<bool, string>(true, lastId);
            }
            catch (Exception ex)
            {
                //如果出现异常，需要回滚，前提项目数据库要支持回滚
                _copier.RollBack();
                ProjectMge.RollBack();
                PmLogFactory.Instance.Fatal(ex.Message, ex);
                return new Tuple<bool, string>(false, lastId);
            }
        }

        public Tuple<bool, string> CreateCellFromPlan(SelectedObject cellNode, string projectId, bool excludeSameIsCheck, string capacity, string capacityJson)
        {
            string lastId = string.Empty;
            ProjectMge.BeginTransation();
            var _copier = new FileCopier();
            _copier.BeginTask();
            try
            {
                var projectNode = ProjectMge.NodesMge.GetProjectRootById(projectId);
                foreach (var node in TransSelectableTreeNodesToTemplateTreeNodeBindingChildren(cellNode))
                {
                    if (node.Node is TemplateTreeNode nodeObj)
                    {
                        var dataModel = CellNodeBuilderFactory.Create(nodeObj.TypeId, _projectMge, _copier, projectNode)?
                            .BuildFromPlan(node, nodeObj.TemplateMge, cellNode.Parts, excludeSameIsCheck, capacity, capacityJson);
                        // A null result leaves lastId unchanged, so the method can succeed with an
                        // empty Id.
                        if (dataModel != null)
                        {
                            lastId = dataModel.Id;
                        }
                    }
                    
                }
                ProjectMge.Commit();
                _copier.Commit();
                return new Tuple<bool, string>(true, lastId);
            }
            catch (Exception ex)
            {
                _copier.RollBack();
                ProjectMge.RollBack();
                PmLogFactory.Instance.Fatal(ex.Message, ex);
                return new Tuple<bool, string>(false, lastId);
            }
        }

        /// <summary>
        /// 检查新建取值单元节点是否有权限
        /// </summary>
        /// <param name="node"></param>
        /// <returns>true:有权限；false：没有权限</returns>
        public  bool CheckQuickNewCellAuthoriy(ProjectTreeNode node, ObservableCollection<string> parts, TemplateOperation templateOperation, bool isSubentry)
        {
            // Access is granted unless the pack lacks module privilege and a limit is hit, or no
            // template manager is found for the node's pack.
            var result = true;
            var templateMge = templateOperation.GetTemplateMge(node.TemplatePackGuid);
            if (templateMge != null)
            {
                var tempPackInfo = templateMge.GetFirstPackInfo();
                var moduleLevel = LockManager.Instance.HasModulePrivilege(tempPackInfo.SoftId, tempPackInfo.SpecId, tempPackInfo.AreaId, false);
                if (!moduleLevel)
                {
                    //1.普通版单元节点总数不超过20
                    if (ProjectMge.GetAllProjectDataByNodeId(node.Id.ToString(), isSubentry).Count() * parts.Count() >= 20)
                    {
                        result = false;
                    }
                    //2.每个专业单元节点不能超过20个
                    else if (ProjectMge.GetTreeNodeByTemplatePackGuid(tempPackInfo.PackGuid).Where(p => p.TypeId == (int)EKnoweldgeType.CellNode).ToArray().Length >= 20)
                    {
                        result = false;
                    }
                }
            }
            else
            {
                result = false;
            }
            return result;
        }

        public PackFileModel GetMappeTemplate(string nodeId)
        {
            PackFileModel packFileModel = null;
            var node = ProjectMge.NodesMge.Get(p => p.NodeId == nodeId).FirstOrDefault();
            if (node != null)
            {
                // Pack rows are matched on PackGuid against the node's PackId.
                var packInfo = ProjectMge.TemplatePacksMge.Get(p => p.PackGuid == node.PackId).FirstOrDefault();
                if (packInfo != null)
                {
                    packFileModel = new PackFileModel()
                    {
                        Name = packInfo.PackName,
                        File = Functions.GetTemplateDbFilePath(packInfo.PackName),
                        ImageSource = null,
                        TemplateId = node.TemplateId
                    };
                }
            }
            // Returns null when either the node or its pack is not found.
            return packFileModel;
        }
    }
}
