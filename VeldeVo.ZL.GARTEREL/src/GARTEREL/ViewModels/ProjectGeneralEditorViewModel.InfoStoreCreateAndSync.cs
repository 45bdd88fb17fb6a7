/*
 * Builds information-store nodes for a new project or sub-project, and keeps company lists in step
 * across the project hierarchy. The two Create methods take a flat list of nodes and change it in
 * place. They drop a dynamic placeholder node, attach the rest to a given parent and register a
 * new ProjectTreeModel in _projects. They then give the nodes fresh ids, remap parent links and
 * return what BuildInfoStoreTree builds from the list. The Synchronize methods walk _projects by
 * ParentId, upward or downward. For each project reached, they edit the company collection in the
 * InfoStoreModels entry that references that project at NotSubProjectInfoStoreLevel.
 * SetContentInfo stores a node's typed content as JSON in its XML info record.
 */
using DevExpress.XtraPrinting.Native;
using DevExpress.Xpf.CodeView;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Ribbon;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using VeldeVo.ZL.Entity.Enum;
using VeldeVo.ZL.Entity.Models;
using VeldeVo.ZL.Entity.Models.Xml;
using VeldeVo.ZL.GARTEREL.Models;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using VeldeVo.ZL.GARTEREL.Controls;
using VeldeVo.ZL.CloudService.Common;

namespace VeldeVo.ZL.GARTEREL.ViewModels
{
    public partial class ProjectGeneralEditorViewModel : ViewModelBase
    {
        /// <summary>
        /// Returns a new collection even when projectType is null, so callers get an empty list
        /// rather than null. Matching entries are deep copies, so editing them leaves the shared
        /// StructTypeModels untouched.
        /// </summary>
        private ObservableCollection<StructTypeModel> GetStructTypeListByProjectType(ProjectTypeModel projectType)
        {
            ObservableCollection<StructTypeModel> structTypeModels = new ObservableCollection<StructTypeModel>();
            if (projectType != null)
            {
                structTypeModels.AddRange(DeepCopy(StructTypeModels.Where(m => m.ProjectType == projectType.StructType).ToArray()));
            }
            return structTypeModels;
        }

        /// <summary>
        /// Changes the nodes in source in place. startOrderId is passed by value, so the caller's
        /// counter does not advance. parent.NodeId is read whenever a built-in node or a node
        /// without ParentId is present, and _projects[0] is read whenever a non-built-in node is
        /// present.
        /// </summary>
        public ObservableCollection<InfoStoreModel> CreateProjectInfoStoreModels(ObservableCollection<InfoStoreModel> source, int startOrderId, InfoStoreModel parent,string projectName)
        {
            // Only the first non-built-in node whose ReferenceId equals
            // NotSubProjectInfoStoreLevel is removed; any further match stays in source.
            InfoStoreModel DynamicInfoModel = source.FirstOrDefault(m => m.IsBuildIn == false&&m.ReferenceId==GeneralCache.NotSubProjectInfoStoreLevel);
            if (DynamicInfoModel != null)
            {
                source.Remove(DynamicInfoModel);//不是子项目清除动态属性节点，子项目临时保留
            }
            // Numbers non-built-in nodes consecutively in source order. With startOrderId 10 and
            // three such nodes, they get 10, 11 and 12.
            source.Where(m => m.IsBuildIn == false).ForEach(m => m.OrderId = startOrderId++);
            source.Where(m => m.IsBuildIn == false).ForEach(m => m.ProjectId = _projects[0].NodeId);
            // Built-in nodes are moved under parent even if they already had a parent. The next
            // line fills only nodes left without one, which also keeps null keys out of the
            // TryGetValue lookup below, since a Dictionary rejects a null key.
            source.Where(m => m.IsBuildIn).ForEach(m => m.ParentId = parent.NodeId);
            source.Where(m => m.ParentId == null)?.ForEach(m => m.ParentId = parent.NodeId);
            source.ForEach(m => m.EditMode = EditMode.Edited);
            var projectId = Guid.NewGuid().ToString();
            // The new project uses the same GUID for Id and NodeId and starts as Created, while
            // every source node was just marked Edited.
            var project = new ProjectTreeModel { Id = projectId, NodeId = projectId, ProjectName = projectName, ProjectType = (int)InfoStoreActionType.None, TypeId = 2 };
            ((ModifiableModelBase)project).EditMode = EditMode.Created;
            project.StructType = (int)StructType.None;
            // With no TypeId 3 project, the new project gets no ParentId or OrderId here.
            // Otherwise it goes one past what GetMaxProjectOrderId returns for that parent; for
            // example, 4 gives 5.
            var parentProject = _projects.FirstOrDefault(m => m.TypeId == 3);
            if (parentProject != null)
            {
                project.ParentId = parentProject.NodeId;
                project.OrderId = GetMaxProjectOrderId(_projects, parentProject.NodeId) + 1;
            }
            _projects.Add(project);
            // InitInfoStoreProjectInfo runs before the ids are replaced below, so at this point
            // the nodes still carry their original NodeId values.
            InitInfoStoreProjectInfo(project, source);
            var nodeIdMapper = new Dictionary<string, string>();
            // Built-in nodes are re-keyed and entered in nodeIdMapper, so an added node whose
            // ParentId points at a built-in node is remapped too. Their own ParentId is not
            // remapped, because it was set to parent.NodeId above. A NodeId that appears twice in
            // source makes Dictionary.Add throw.
            var exceptInfoStores = source.Where(m => m.IsBuildIn).ToArray();
            exceptInfoStores.ForEach(m =>
            {
                var newNodeId = Guid.NewGuid().ToString();
                nodeIdMapper.Add(m.NodeId, newNodeId);
                m.NodeId = newNodeId;
                m.EditMode = EditMode.Edited;
            });
            // Except uses the models' equality, so the added set is everything in source that is
            // not built-in. These nodes get fresh ids and are entered in nodeIdMapper, so they
            // can serve as parents for other added nodes.
            var addInfoStores = source.Except(exceptInfoStores).ToArray();
            addInfoStores.ForEach(m =>
            {
                var newNodeId = Guid.NewGuid().ToString();
                nodeIdMapper.Add(m.NodeId, newNodeId);
                m.NodeId = newNodeId;
            });
            // All re-keyed nodes have their old ids stored in nodeIdMapper; this swaps each added
            // node's old parent id for the new one. A ParentId not found in the mapper is kept.
            addInfoStores.ForEach(m => m.ParentId = nodeIdMapper.TryGetValue(m.ParentId, out var newParentId) ? newParentId : m.ParentId);
            addInfoStores.ForEach(m => m.InfoStoreId = null);//修正InfoStoreId，确保InfoStoreId为空且ID是唯一的，由InsertInfoStoreModels方法进行正式编号
            return BuildInfoStoreTree(source);
        }
        /// <summary>
        /// Follows the same steps as CreateProjectInfoStoreModels with the roles swapped. It drops
        /// the first non-built-in node referencing TempSubProjectInfoStoreLevel, creates a project
        /// with TypeId 3 and places it under the first project with TypeId 2.
        /// </summary>
        public ObservableCollection<InfoStoreModel> CreateSubProjectInfoStoreModels(ObservableCollection<InfoStoreModel> source, int startOrderId, InfoStoreModel parent, string projectName)
        {
            InfoStoreModel DynamicInfoModel = source.FirstOrDefault(m => m.IsBuildIn == false && m.ReferenceId == GeneralCache.TempSubProjectInfoStoreLevel);
            if (DynamicInfoModel != null)
            {
                source.Remove(DynamicInfoModel);//是子项目清除临时动态属性节点
            }
            source.Where(m => m.IsBuildIn == false).ForEach(m => m.OrderId = startOrderId++);
            source.Where(m => m.IsBuildIn == false).ForEach(m => m.ProjectId = _projects[0].NodeId);
            source.Where(m => m.IsBuildIn).ForEach(m => m.ParentId = parent.NodeId);
            source.Where(m => m.ParentId == null)?.ForEach(m => m.ParentId = parent.NodeId);
            source.ForEach(m => m.EditMode = EditMode.Edited);
            var projectId = Guid.NewGuid().ToString();
            var project = new ProjectTreeModel { Id = projectId, NodeId = projectId, ProjectName = projectName, ProjectType = (int)InfoStoreActionType.None, TypeId = 3 };
            ((ModifiableModelBase)project).EditMode = EditMode.Created;
            project.StructType = (int)StructType.None;
            var parentProject = _projects.FirstOrDefault(m => m.TypeId == 2);//关联到动态属性项目节点下，作为动态属性项目的兄弟节点
            if (parentProject != null)
            {
                project.ParentId = parentProject.NodeId;
                project.OrderId = GetMaxProjectOrderId(_projects, parentProject.NodeId) + 1;
            }
            _projects.Add(project);
            InitInfoStoreProjectInfo(project, source);
            var nodeIdMapper = new Dictionary<string, string>();
            var exceptInfoStores = source.Where(m => m.IsBuildIn).ToArray();
            exceptInfoStores.ForEach(m =>
            {
                var newNodeId = Guid.NewGuid().ToString();
                nodeIdMapper.Add(m.NodeId, newNodeId);
                m.NodeId = newNodeId;
                m.EditMode = EditMode.Edited;
            });
            // The same remapping rules apply here: built-in and added nodes both get new GUIDs,
            // and only added nodes have their ParentId translated through nodeIdMapper.
            var addInfoStores = source.Except(exceptInfoStores).ToArray();
            addInfoStores.ForEach(m =>
            {
                var newNodeId = Guid.NewGuid().ToString();
                nodeIdMapper.Add(m.NodeId, newNodeId);
                m.NodeId = newNodeId;
            });
            addInfoStores.ForEach(m => m.ParentId = nodeIdMapper.TryGetValue(m.ParentId, out var newParentId) ? newParentId : m.ParentId);
            addInfoStores.ForEach(m => m.InfoStoreId = null);//修正InfoStoreId，确保InfoStoreId为空且ID是唯一的，由InsertInfoStoreModels方法进行正式编号
            return BuildInfoStoreTree(source);
        }

        /// <summary>
        /// 上级接口数据
        /// </summary>
        /// <param name="infoStore"></param>
        /// <param name="company"></param>
        private void SynchronizeSubConstructUp(InfoStoreModel infoStore, CompanyModel company)
        {
            // Starts from the project that owns the info store. If none matches, the overload
            // below receives null and does nothing.
            var project = _projects.FirstOrDefault(m => m.NodeId == infoStore.ProjectId);
            SynchronizeSubConstructUp(project, company);
        }

        /// <summary>
        /// Walks up the ParentId links, adding company to each ancestor's
        /// NotSubProjectInfoStoreLevel store; the project passed in is not itself updated.
        /// Recursion stops at a project whose parent is not in _projects, so the links must not
        /// form a cycle.
        /// </summary>
        private void SynchronizeSubConstructUp(ProjectTreeModel project, CompanyModel company)
        {
            if (project != null)
            {
                var parentProject = _projects.FirstOrDefault(m => m.NodeId == project.ParentId);
                if (parentProject != null)
                {
                    // The explicit cast throws if Content holds another type, while a missing
                    // store or null Content is skipped. No existing-entry check is made, so
                    // repeated calls add the company again.
                    var parentNotSubProjectInfoStore = InfoStoreModels.FirstOrDefault(m => m.ReferenceId == parentProject.NodeId && m.ReferenceLevel == GeneralCache.NotSubProjectInfoStoreLevel);
                    ((ObservableCollection<CompanyModel>)parentNotSubProjectInfoStore?.Content)?.Add(company);
                    SynchronizeSubConstructUp(parentProject, company);
                    // Only untouched stores are flagged Edited; a store already Created or Edited
                    // keeps its mode. The other walks below follow the same rule.
                    if (parentNotSubProjectInfoStore != null && ((ModifiableModelBase)parentNotSubProjectInfoStore).EditMode == EditMode.None)
                    {
                        ((ModifiableModelBase)parentNotSubProjectInfoStore).EditMode = EditMode.Edited;
                    }
                }
            }
        }

        /// <summary>
        /// 下级接口数据
        /// </summary>
        /// <param name="infoStore"></param>
        /// <param name="company"></param>
        private void SynchronizeSubConstructDown(InfoStoreModel infoStore, CompanyModel company)
        {
            // Picks only the first project whose parent is the info store's project. The overload
            // then updates that project's children and their descendants, but not that project
            // itself or its siblings.
            var project = _projects.FirstOrDefault(m => m.ParentId == infoStore.ProjectId);
            SynchronizeSubConstructDown(project, company);
        }
        /// <summary>
        /// Walks depth-first down the ParentId links. Each child's store gets company, and then
        /// that child's whole subtree is processed before the next child.
        /// </summary>
        private void SynchronizeSubConstructDown(ProjectTreeModel project, CompanyModel company)
        {
            if (project != null)
            {
                var subProjects = _projects.Where(m => m.ParentId == project.NodeId).ToArray();
                for (var i = 0; i < subProjects.Length; i++)
                {
                    var subProject = subProjects[i];
                    // As in the upward walk, the cast throws on a Content of another type, and the
                    // company is added without checking whether it is already present.
                    var subNotSubProjectInfoStore = InfoStoreModels.FirstOrDefault(m => m.ReferenceId == subProject.NodeId && m.ReferenceLevel == GeneralCache.NotSubProjectInfoStoreLevel);
                    ((ObservableCollection<CompanyModel>)subNotSubProjectInfoStore?.Content)?.Add(company);
                    SynchronizeSubConstructDown(subProject, company);
                    if (subNotSubProjectInfoStore != null && ((ModifiableModelBase)subNotSubProjectInfoStore).EditMode == EditMode.None)
                    {
                        ((ModifiableModelBase)subNotSubProjectInfoStore).EditMode = EditMode.Edited;
                    }
                }
            }
        }

        private void SynchronizeSubConstructDownForDelete(InfoStoreModel infoStore, CompanyModel company)
        {
            var project = _projects.FirstOrDefault(m => m.ParentId == infoStore.ProjectId);
            SynchronizeSubConstructDownForDelete(project, company);
        }
        /// <summary>
        /// Mirrors SynchronizeSubConstructDown but removes company. ObservableCollection.Remove
        /// drops only the first equal entry and simply returns false when there is none.
        /// </summary>
        private void SynchronizeSubConstructDownForDelete(ProjectTreeModel project, CompanyModel company)
        {
            if (project != null)
            {
                var subProjects = _projects.Where(m => m.ParentId == project.NodeId).ToArray();
                for (var i = 0; i < subProjects.Length; i++)
                {
                    var subProject = subProjects[i];
                    var subNotSubProjectInfoStore = InfoStoreModels.FirstOrDefault(m => m.ReferenceId == subProject.NodeId && m.ReferenceLevel == GeneralCache.NotSubProjectInfoStoreLevel);
                    ((ObservableCollection<CompanyModel>)subNotSubProjectInfoStore?.Content)?.Remove(company);
                    SynchronizeSubConstructDownForDelete(subProject, company);
                    if (subNotSubProjectInfoStore != null && ((ModifiableModelBase)subNotSubProjectInfoStore).EditMode == EditMode.None)
                    {
                        ((ModifiableModelBase)subNotSubProjectInfoStore).EditMode = EditMode.Edited;
                    }
                }
            }
        }

        /// <summary>
        /// Walks down from the children of project like SynchronizeSubConstructDown. Here a type
        /// test replaces the cast, so a store whose Content is not a company collection is skipped
        /// instead of throwing. The Contains check keeps a company from being added twice.
        /// </summary>
        private void SynchronizeSubConstructDownForSelectChange(ProjectTreeModel project, CompanyModel company)
        {
            if (project != null)
            {
                var subProjects = _projects.Where(m => m.ParentId == project.NodeId).ToArray();
                for (var i = 0; i < subProjects.Length; i++)
                {
                    var subProject = subProjects[i];
                    var subNotSubProjectInfoStore = InfoStoreModels.FirstOrDefault(m => m.ReferenceId == subProject.NodeId && m.ReferenceLevel == GeneralCache.NotSubProjectInfoStoreLevel);
                    if (subNotSubProjectInfoStore?.Content is ObservableCollection<CompanyModel> companies && !companies.Contains(company))
                    {
                        companies.Add(company);
                    }
                    SynchronizeSubConstructDownForSelectChange(subProject, company);
                    if (subNotSubProjectInfoStore != null && ((ModifiableModelBase)subNotSubProjectInfoStore).EditMode == EditMode.None)
                    {
                        ((ModifiableModelBase)subNotSubProjectInfoStore).EditMode = EditMode.Edited;
                    }
                }
            }
        }

        /// <summary>
        /// 设置信息库XML的以类为格式的数据
        /// </summary>
        /// <param name="xmlContentInfo"></param>
        /// <param name="content"></param>
        private void SetContentInfo<T>(InfoStoreModelInfo xmlContentInfo, InfoStoreModel content, ContentDataType contentDataType) where T : ObservableObject
        {
            // The as cast yields null when Content is not an ObservableCollection<T>, and that
            // null is what is passed to JsonHelper.JsonSerializer. The data type is stored as its
            // integer value next to the JSON.
            string json = JsonHelper.JsonSerializer(content.Content as ObservableCollection<T>);
            xmlContentInfo.ContentDataType = (int)contentDataType;
            xmlContentInfo.ContentDataJson = json;
        }
    }
}
