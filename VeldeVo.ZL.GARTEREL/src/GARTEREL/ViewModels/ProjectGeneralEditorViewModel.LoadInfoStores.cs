/*
 * Builds the two-level info-store structure shown by the project dialog, either from a stored
 * project or from system templates. LoadInfoStoreFromProject and BuildInfoStoreTree both take
 * entries whose ParentId is the empty GUID as groups and fill each group's Content with its child
 * entries, a company list, project types or struct types. GetSeedInfoStoresFromSystem gives
 * template entries fresh node ids, and CreateMainProjectInfoStoreModels copies those for a new
 * project, adds that project to _projects and passes the copy to BuildInfoStoreTree. The shared
 * field _selectedProjectTypeModel is written while project-type data is read and is then used to
 * choose struct types.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using AutoMapper;
using DevExpress.Xpf.CodeView;
using DevExpress.XtraPrinting.Native;
using GalaSoft.MvvmLight;
using VeldeVo.ZL.Bussiness;
using VeldeVo.ZL.Entity.Entities.Project;
using VeldeVo.ZL.Entity.Entities.System;
using VeldeVo.ZL.Entity.Enum;
using VeldeVo.ZL.Entity.Models;
using VeldeVo.ZL.Library;
using VeldeVo.ZL.Service;

namespace VeldeVo.ZL.GARTEREL.ViewModels
{
    /// <summary>
    /// 项目工程信息对话框视图模型类
    /// </summary>
    public partial class ProjectGeneralEditorViewModel : ViewModelBase
    {
        /// <summary>
        /// 从项目获取项目信息
        /// </summary>
        /// <param name="operation">项目</param>
        private ObservableCollection<InfoStoreModel> LoadInfoStoreFromProject(ProjectOperation operation)
        {
            // Companies are read once, kept in _projectSelectCompanyModels and handed to every
            // company-style group.
            var companies = LoadCompaniesFromProject(operation);
            _projectSelectCompanyModels = companies;
            var infoStoreMge = operation.ProjectMge.InfoStoreMge;
            // Get(i => true) returns every stored entry; they are sorted by OrderId before
            // mapping, so source keeps that order.
            var source = Mapper.Map<DbProjectInfoStore[], ObservableCollection<InfoStoreModel>>(infoStoreMge.Get(i => true).OrderBy(i => i.OrderId).ToArray());
            //部分以表格配置返回
            var store = new ObservableCollection<InfoStoreModel>();
            // Top-level groups here are the entries whose ParentId is the empty GUID, ordered
            // by OrderId; everything else is left to be attached beneath them.
            store.AddRange(source.Where(i => i.ParentId == Guid.Empty.ToString()).OrderBy(i => i.OrderId));
            // Every entry not taken as a group becomes a candidate child.
            var onlyTabless = new ObservableCollection<InfoStoreModel>();
            onlyTabless.AddRange(source.Except(store));
            foreach (var infoStoreModel in store)
            {
                var m = infoStoreModel;
                // Company-style groups get only the company list, so candidate children whose
                // parent is such a group are never attached.
                if (m.GridStyle == GridStyle.SelectCompanyStyle || m.GridStyle == GridStyle.SelectCompanyOrTreeStyle)//包含项目成员表格部分的处理
                    m.Content = CreateCompaniesFromInfoStore(m, companies);
                else
                {
                    // A child belongs to a group when its ParentId equals the group's NodeId;
                    // the NodeId check keeps the group's own project node out of its children.
                    var infoList = onlyTabless.Where(i => i.ParentId == m.NodeId && i.NodeId != m.ProjectId).ToList();
                    // A radio-table child whose Content is still a raw string holds
                    // comma-separated ids. For example, "a,b" becomes two entries created by
                    // CreateInfoStore under the child's NodeId. Content then holds a collection,
                    // so the later string checks skip it.
                    foreach (var cf in infoList
                        .Where(i => i.Content is string && i.ModelTypeId == InfoStoreModelType.DataRadioTableType))
                    {
                        var ct = new ObservableCollection<InfoStoreModel>();
                        foreach (var id in cf.Content.ToString().SplitString(","))
                        {
                            ct.Add(CreateInfoStore(cf, id, cf.NodeId));
                        }
                        cf.Content = ct;
                    }

                    foreach(var infoModel in infoList)
                    {
                        //填充项目类型数据
                        if (infoModel.GridStyle == GridStyle.ProjectTypeStyle)
                        {
                            // Project types are built from the shared _projectTypeModels list.
                            infoModel.Content = CreateProjectTypesFromInfoStore(infoModel, _projectTypeModels);
                        }
                        else if (infoModel.GridStyle == GridStyle.StructTypeStyle)
                        {
                            var projectTypeInfo = source.FirstOrDefault(i => i.ModelTypeId == InfoStoreModelType.DataGridTableType);
                            var selectTypeId = 0;
                            if (projectTypeInfo != null)
                            {
                                if (projectTypeInfo.Content is string)
                                {
                                    // A string such as "3" gives type id 3; text that does not
                                    // parse leaves selectTypeId at 0.
                                    int.TryParse(projectTypeInfo.Content as string, out selectTypeId);
                                }
                                else if (projectTypeInfo.Content is ObservableCollection<ProjectTypeModel>)
                                {
                                    var item = (projectTypeInfo.Content as ObservableCollection<ProjectTypeModel>)
                                        .FirstOrDefault(i => i.IsSeleted);
                                    if (item != null)
                                    {
                                        selectTypeId = item.TypeId;
                                        _selectedProjectTypeModel = item;
                                    }
                                }

                                // Struct types are rebuilt only when a DataGridTableType entry
                                // exists; otherwise the stored content stays as it is.
                                infoModel.Content = CreateStructTypesFromInfoStore(infoModel,selectTypeId,_structTypeModels);
                            }
                        }
                    }
                    var infoStoreList = new ObservableCollection<InfoStoreModel>();
                    // The children are sorted by OrderId again before they are wrapped as the
                    // group's Content.
                    infoStoreList.AddRange(infoList.OrderBy(i => i.OrderId).ToList());
                    m.Content = infoStoreList;
                }
            }
            return store;
        }


        /// <summary>
        /// 读取所有项目树
        /// </summary>
        /// <param name="operation">项目操作对象</param>
        private List<ProjectTreeModel> LoadProjectTreeFromProject(ProjectOperation operation)
        {
            var projectTreeMge = operation.ProjectMge.ProjectTreeMge;
            // Every stored tree node is mapped, with no filter and no ordering.
            return Mapper.Map<DbProjectProjectTree[], List<ProjectTreeModel>>(projectTreeMge.Get(i => true));
        }

        private void InitInfoStoreProjectInfo(ProjectTreeModel source, ObservableCollection<InfoStoreModel> infoStoreModels)
        {
            // A null collection is skipped by the null-conditional call.
            infoStoreModels?.ForEach(model =>
            {
                // Only the name entries, those a project rename also updates, take the project
                // name; the other entries keep their template content.
                if (model.NodeName == "工程名称" || model.NodeName == "项目名称" || model.NodeName == "Name")
                    model.Content = source.ProjectName;//项目名称
            });
        }

        /// <summary>
        /// 获取服务器所有模板信息
        /// </summary>
        /// <returns></returns>
        private ObservableCollection<InfoStoreModel> GetSeedInfoStoresFromSystem()
        {
            // Templates come from the system database through the factory's single instance.
            var systemInfoStoreMge = SystemDbContextFactory.Instance.InfoStoreMge;
            var models = Mapper.Map<DbSystemInfoStore[], ObservableCollection<InfoStoreModel>>(systemInfoStoreMge.Get(i => true));
            var nodeIdMapper = new Dictionary<string, string>();
            // The empty GUID maps to itself, so top-level templates keep an empty ParentId after
            // step two.
            nodeIdMapper.Add(Guid.Empty.ToString(), Guid.Empty.ToString());
            //第一步：节点重新编号
            models.ForEach(m =>
            {
                // Dictionary.Add throws if two templates share a NodeId or a NodeId equals the
                // empty GUID. Each call generates new GUIDs, so separate calls never share node
                // ids.
                nodeIdMapper.Add(m.NodeId, Guid.NewGuid().ToString());
                m.NodeId = nodeIdMapper[m.NodeId];
            });
            //第二步：父节点重新编号
            models.ForEach(m =>
            {
                // A ParentId that matches no template keeps its old value.
                if (nodeIdMapper.ContainsKey(m.ParentId))
                    m.ParentId = nodeIdMapper[m.ParentId];
            });
            return models;
        }

        /// <summary>
        /// 组装项目信息树结构
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        private ObservableCollection<InfoStoreModel> BuildInfoStoreTree(ObservableCollection<InfoStoreModel> source)
        {
            var infoStore = new ObservableCollection<InfoStoreModel>();
            infoStore.AddRange(source.Where(i => i.ParentId == Guid.Empty.ToString()).OrderBy(i => i.OrderId));

            var onlyTables = new ObservableCollection<InfoStoreModel>();
            onlyTables.AddRange(source.Except(infoStore));
            foreach (var infoStoreModel in infoStore)
            {
                var m = infoStoreModel;
                //包含项目成员表格部分的处理
                if (m.GridStyle == GridStyle.SelectCompanyStyle || m.GridStyle == GridStyle.SelectCompanyOrTreeStyle)
                    m.Content = CopyComaniesFromSource(source);
                else
                {
                    // Unlike LoadInfoStoreFromProject, children here are matched by ParentId
                    // alone, with no NodeId filter.
                    m.Content = new ObservableCollection<InfoStoreModel>();
                    (m.Content as ObservableCollection<InfoStoreModel>)
                        .AddRange(onlyTables.Where(i => i.ParentId == m.NodeId)
                        .ToList().OrderBy(i=>i.OrderId));
                    foreach (var infoModel in m.Content as ObservableCollection<InfoStoreModel>)
                    {
                        if (infoModel.GridStyle == GridStyle.ProjectTypeStyle)
                        {
                            // The group receives a new collection filled with DeepCopy results,
                            // not ProjectTypeModels itself.
                            infoModel.Content = new ObservableCollection<ProjectTypeModel>();
                            foreach (var projectTypeModel in ProjectTypeModels)
                            {
                                (infoModel.Content as ObservableCollection<ProjectTypeModel>)
                                    .Add(DeepCopy(projectTypeModel));
                            }
                        }
                        else if (infoModel.GridStyle == GridStyle.StructTypeStyle)
                        {
                            // An existing struct-type collection is replaced by its DeepCopy
                            // result; any other content is replaced by the list for
                            // _selectedProjectTypeModel, which the caller must set first.
                            if (infoModel.Content is ObservableCollection<StructTypeModel>)
                            {
                                var cloneModel = DeepCopy(infoModel.Content as ObservableCollection<StructTypeModel>);
                                infoModel.Content = cloneModel;
                            }
                            else
                            {
                                infoModel.Content = GetStructTypeListByProjectType(_selectedProjectTypeModel);
                            }
                        }
                        // Nested entries are pointed at this entry's NodeId and ProjectId, so they
                        // agree with the renumbered parent.
                        if (infoModel.Content is ObservableCollection<InfoStoreModel>)
                        {
                            foreach (var model in infoModel.Content as ObservableCollection<InfoStoreModel>)
                            {
                                if (model.ParentId != infoModel.NodeId)
                                    model.ParentId = infoModel.NodeId;
                                if (model.ProjectId != infoModel.ProjectId)
                                    model.ProjectId = infoModel.ProjectId;
                            }
                        }
                    }
                }
            }
            return infoStore;
        }


        /// <summary>
        /// 拷贝所有成员单位为副本
        /// </summary>
        /// <param name="source">信息库</param>
        /// <returns>副本</returns>
        private ObservableCollection<CompanyModel> CopyComaniesFromSource(ObservableCollection<InfoStoreModel> source)
        {
            var ret = new ObservableCollection<CompanyModel>();
            // Companies from every SelectCompanyOrTreeStyle entry are added in source order;
            // duplicates across entries are kept.
            source.Where(i => i.GridStyle == GridStyle.SelectCompanyOrTreeStyle).ForEach(i =>
            {
                foreach (var company in i.Content as ObservableCollection<CompanyModel>)
                {
                    var clone = DeepCopy(company);
                    ret.Add(clone);
                }
            });
            return ret;
        }

        /// <summary>
        /// 从项目里获取到项目成员信息作为项目新建时的成员信息
        /// </summary>
        /// <param name="infoStoreModel"></param>
        /// <returns></returns>
        private ObservableCollection<CompanyModel> CopyComaniesFromParent(InfoStoreModel infoStoreModel)
        {
            var ret = new ObservableCollection<CompanyModel>();
            // The parent project is found in _projects by the entry's ParentId, then its entry of
            // the same GridStyle in InfoStoreModels. If either lookup fails, the result is empty.
            var parent = _projects.FirstOrDefault(i => i.NodeId == infoStoreModel.ParentId);
            if (parent != null)
            {
                var infoStore = InfoStoreModels.FirstOrDefault(i => i.ParentId == parent.NodeId&&i.GridStyle == infoStoreModel.GridStyle);
                if (infoStore != null)
                {
                    // The cast requires that entry's Content to be a CompanyModel collection.
                    // Companies are added as they are, without DeepCopy.
                    foreach (var oldInfoStore in (ObservableCollection<CompanyModel>) infoStore.Content)
                    {
                        ret.Add(oldInfoStore);
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// 创建项目工程信息仓库模版对象
        /// </summary>
        /// <param name="source">原始对象</param>
        /// <param name="projectName">项目名称</param>
        /// <returns></returns>
        private ObservableCollection<InfoStoreModel> CreateMainProjectInfoStoreModels(ObservableCollection<InfoStoreModel> source, string projectName)
        {
            var sourceInfo = DeepCopy(source);
            // The new project uses one fresh GUID as both NodeId and Id, sits at the root with
            // OrderId 1, and is marked EditMode.Add.
            var projectId = Guid.NewGuid().ToString();
            _projects.Add(
                new ProjectTreeModel
                {
                    ParentId = Guid.Empty.ToString(), NodeId = projectId, Id = projectId, OrderId = 1,
                    TypeId = (short)ProjectTreeNodeEnum.Project, ProjectName = projectName, ProjectType = 0,
                    EditMode = EditMode.Add,
                    StructType = 0
                });
            // The name is read from _projects[0], which is the project just added only when
            // _projects was empty before this call.
            InitInfoStoreProjectInfo(_projects[0], sourceInfo);
            //设置项目默认的成员信息作为代码信息的默认值
            sourceInfo.Where(i => i.GridStyle == GridStyle.SelectCompanyOrTreeStyle).ForEach(model =>
                {
                    model.Content = CopyComaniesFromParent(model);
                });

            //设置项目默认的项目类型信息
            sourceInfo.Where(i => i.GridStyle == GridStyle.ProjectTypeStyle).ForEach(model =>
            {
                model.Content = ProjectTypeModels;
                _selectedProjectTypeModel = ProjectTypeModels.FirstOrDefault(i=>i.IsSeleted);
            });
            // Every entry except one whose NodeId equals the new project's id moves up by one; for
            // example, OrderIds 1, 2 and 3 become 2, 3 and 4.
            sourceInfo.ForEach(model =>
                       {
                           if (model.NodeId != _projects[0].NodeId)
                               model.OrderId = model.OrderId + 1;
                       });
            return BuildInfoStoreTree(sourceInfo);
        }

        /// <summary>
        /// 读取当前项目下最大的OrderId
        /// </summary>
        /// <param name="source"></param>
        /// <param name="parentId"></param>
        /// <returns></returns>
        private int GetMaxProjectOrderId(ICollection<ProjectTreeModel> source, string parentId)
        {
            // A null or empty source gives 1.
            if (source == null || source.Count == 0)
                return 1;
            // Otherwise the result is the highest OrderId among children of parentId, or 1 if
            // there are none. Children with OrderIds 2 and 5 give 5. No children and a single
            // child at 1 both give 1.
            return source.Where(i => i.ParentId == parentId).Count() > 0
                ? source.Where(i => i.ParentId == parentId).Max(j => j.OrderId)
                : 1;
        }
    }
}
