/*
 * Reads and maintains the template-pack records of the open project database through _projectMge.
 * It maps a node to its pack, lists packs as PackFileModel items, deletes unprotected packs, and
 * queries building structures and per-data sampling types. Example file paths are resolved against
 * the template folder of the pack that owns the current project tree node, and each pack record is
 * cached in _tempPackDic after its first lookup. It also turns a selection of template tree nodes
 * into binding models and releases the project database when disposed.
 */
using DevExpress.Data.TreeList;
using VeldeVo.ZL.DBSqlite;
using VeldeVo.ZL.DBSqlite.DbContexts.Project;
using VeldeVo.ZL.Entity.Entities.Project;
using VeldeVo.ZL.Entity.Entities.Template;
using VeldeVo.ZL.Entity.Models;
using VeldeVo.ZL.Library;
using VeldeVo.ZL.Objects;
using VeldeVo.ZL.GARTEREL.Pack;
using VeldeVo.ZL.Service.TreeListOper;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using VeldeVo.ZL.Entity.Constant;
using VeldeVo.ZL.Service;
using VeldeVo.ZL.Bussiness.CellNodeBuilder;
using System.Windows.Media;
using VeldeVo.ZL.GARTEREL.Document;

namespace VeldeVo.ZL.Bussiness
{
    public partial class ProjectOperation : IDisposable
    {
        public string GetMappeTemplateGuid(string nodeId)
        {
            // Only the first node with this id is used; if no node row exists, the method returns
            // null.
            var dbNodes = _projectMge.NodesMge.Get(p => p.NodeId == nodeId).FirstOrDefault();

            if (dbNodes != null)
            {
                return dbNodes.PackId;
            }
            return null;
        }

        public List<PackFileModel> GetMappeTemplates()
        {
            var list = new List<PackFileModel>();
            // With no project open the method returns an empty list instead of throwing.
            if (_projectMge != null)
            {
                var packs = _projectMge.TemplatePacksMge.Get(p => true);
                foreach (var pack in packs)
                {
                    // File is derived from the pack name, not from the GUID, and ImageSource is
                    // left unset.
                    var item = new PackFileModel()
                    {
                        Name = pack.PackName,
                        File = Functions.GetTemplateDbFilePath(pack.PackName),
                        ImageSource = null,
                        TemplateId = pack.PackGuid
                    };
                    list.Add(item);
                }
            }
            return list;
        }

        public int DeletePackInfor(string packGuid)
        {
            // Returns -1 when no row has this GUID or when every matching row is protected.
            // Otherwise it returns 1 or 0 according to Delete's result, and Delete targets every
            // row with that GUID.
            if (!_projectMge.TemplatePacksMge.Get(p => p.PackGuid == packGuid).Any(t => !t.Protect)) return -1;
            return _projectMge.TemplatePacksMge.Delete(p => p.PackGuid == packGuid) ? 1 : 0;
        }

        public List<DbProjectTemplatePacks> GetAllRelativeTemplatePack()
        {
            return _projectMge.TemplatePacksMge.Get(p => true).ToList();
        }

        public string ProjectFolder()
        {
            // This is the directory that holds the project database file.
            return Path.GetDirectoryName(_projectMge.DbFile);
        }

        private string GetExampleFolderPath(bool isExistExampleFolderName)
        {
            // Without an open project database or a current tree node with content, no folder can
            // be resolved.
            if (ProjectMge == null || string.IsNullOrEmpty(ProjectMge.DbFile)
                || _projectTree.CurNode?.Content == null)
            {
                return null;
            }
            var currentPackGuid = (_projectTree.CurNode?.Content as ProjectTreeNode)?.TemplatePackGuid;
            // The pack record is cached per GUID so that later path lookups for the same pack skip
            // the database query.
            if (!_tempPackDic.ContainsKey(currentPackGuid))
            {
                var dbTemplatePacks =
                    _projectMge.TemplatePacksMge.Get(p => p.PackGuid == currentPackGuid).FirstOrDefault();
                if (dbTemplatePacks == null)
                {
                    return null;
                }
                _tempPackDic.Add(currentPackGuid, dbTemplatePacks);
            }
            var intermediateAddress = _tempPackDic[currentPackGuid].PackName;
            // The flag chooses between TemplateFolder\PackName and
            // TemplateFolder\PackName\Example. For example, pack "A" with the flag false gives
            // TemplateFolder\A\Example.
            var exmplateFolder = isExistExampleFolderName
                    ? string.Format(@"{0}\{1}", Variable.TemplateFolder, intermediateAddress)
                    : string.Format(@"{0}\{1}\{2}", Variable.TemplateFolder, intermediateAddress, @"Example");

            // The folder is created as a side effect, so callers always receive a directory that
            // exists.
            if (!Directory.Exists(exmplateFolder))
                Directory.CreateDirectory(exmplateFolder);

            return exmplateFolder;
        }

        public string GetExmplateFullPath(DbTemplateExample dbTemplate)
        {
            return GetExmplateFullPath(dbTemplate.ExamplePath);
        }

        public string GetExmplateFullPath(string cellPath)
        {
            // The cell path is appended as is, with forward slashes turned into backslashes. For
            // pack "A", the path "/x/y.doc" without the file-folder name becomes
            // TemplateFolder\A\Example\x\y.doc. If no folder resolves, null concatenates as empty
            // and only the converted cell path is returned.
            return GetExampleFolderPath(cellPath.Contains(PackFileFolderName.FileFolderName))
                   + cellPath.Replace("/", "\\");
        }

        public bool HavePackBuildingStruct(string packGuid)
        {
            // True if any building-structure row references the pack.
            return _projectMge.BuildingStructMge.Entities.Any(p => p.PackGuid == packGuid);
        }

        public List<OriginalPositionTypeDto> GetPositionTypes(string dataid)
        {
            // Each sampling-type row with a matching DataId is projected to its area, line and
            // point counts and its config id.
            return _projectMge.ProjectDataSampTypeMge.Entities.Where(p => p.DataId == dataid).Select(p => new OriginalPositionTypeDto()
            {
                AreaCount = p.AreaCount,
                AssConfigId = p.AssConfigId,
                LineCount = p.LineCount,
                PointCount = p.PointCount
            }).ToList();
        }

        public bool DeleteDataSimpTypes(string dataid)
        {
            return _projectMge.ProjectDataSampTypeMge.Delete(p => p.DataId == dataid);
        }

        private IEnumerable<TemplateTreeNodeBindingChildren> TransSelectableTreeNodesToTemplateTreeNodeBindingChildren(
            SelectedObject templateNode)
        {
            List<TemplateTreeNodeBindingChildren> bindingChildrenList =
                new List<TemplateTreeNodeBindingChildren>();
            // A StructRoot produces one model that wraps the root and collects every selected item
            // whose node is a TemplateTreeNode.
            if (templateNode.TemplateNode.TypeId == NodeType.StructRoot)
            {
                var model = new TemplateTreeNodeBindingChildren()
                {
                    Node = templateNode.TemplateNode,
                    Children = new List<TemplateTreeNode>(),
                };
                foreach (var selectedItem in templateNode.Nodes)
                {
                    if (selectedItem.Selected)
                    {
                        if (selectedItem.Node is TemplateTreeNode templateTreeNode)
                        {
                            model.Children.Add(templateTreeNode);
                        }

                    }
                }
                bindingChildrenList.Add(model);
            }
            else
            {
                // Otherwise each selected item gets its own model. The inner pass adds the
                // selected TemplateTreeNodes whose Id equals that model's node Id, so a model's
                // children are that node and any others sharing its id.
                foreach (var rootItem in templateNode.Nodes)
                {
                    if (!rootItem.Selected)
                    {
                        continue;
                    }
                    var model = new TemplateTreeNodeBindingChildren()
                    {
                        Node = rootItem.Node as TemplateTreeNode,
                        Children = new List<TemplateTreeNode>(),
                    };
                    foreach (var selectedItem in templateNode.Nodes)
                    {
                        if (selectedItem.Selected)
                        {
                            if (selectedItem.Node is TemplateTreeNode templateTreeNode && selectedItem.Node.Id == model.Node.Id)
                            {
                                model.Children.Add(templateTreeNode);
                            }
                        }
                    }
                    bindingChildrenList.Add(model);
                }
            }

            return bindingChildrenList;
        }

        #region IDisposable Support

        /// <summary>
        /// disposedValue makes repeated calls do nothing. Setting _projectMge to null afterwards
        /// makes GetMappeTemplates return an empty list.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    _projectMge?.Dispose();
                    _projectMge = null;
                }

                disposedValue = true;
            }
        }

        public void Dispose()
        {
            // Releases the managed project database through the guarded overload.
            Dispose(true);
        }

        #endregion
    }
}
