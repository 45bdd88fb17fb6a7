/*
 * Collects pending edits from a tree of info-store models, companies and contract items, and
 * flattens them into lists of database entities for saving. It also handles the editor's events
 * for project-type checks, struct changes and adding, editing or deleting contracts. An
 * InfoStoreModel's Content holds either a nested InfoStoreModel collection or a typed collection,
 * and EditMode (None, Add, Modified, Delete) is the shared state that decides what gets saved. The
 * event handlers raise None to Modified and leave Add alone. ConvertModelToDbObject replaces each
 * Content collection with a joined string, so it must run after the collections are no longer
 * needed by the UI.
 */
namespace VeldeVo.ZL.GARTEREL.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using AutoMapper;
    using DevExpress.Xpf.CodeView;
    using DevExpress.XtraPrinting.Native;
    using Entity.Entities.Project;
    using Entity.Enum;
    using Entity.Models;
    using GalaSoft.MvvmLight;
    using VeldeVo.ZL.Bussiness;
    using VeldeVo.ZL.GARTEREL.Bussiness;

    public partial class ProjectGeneralEditorViewModel : ViewModelBase
    {
        /// <summary>
        /// Appends to the caller's lists rather than replacing them. New GUIDs are set on added
        /// companies first, so that the ParentNodeGuid copied into their items below is the fresh
        /// value and not the old one.
        /// </summary>
        private void GetUpdatedCompanies(List<CompanyModel> source, ref List<CompanyModel> companies,
            ref List<CompanyItemModel> companyItems)
        {
            var updatedCompanies = source.Where(o => o.EditMode == EditMode.Add || o.EditMode == EditMode.Modified).ToList();
            updatedCompanies.Where(o => o.EditMode == EditMode.Add).ForEach(o => o.NodeGuid = Guid.NewGuid().ToString());

            var allCompanyItemModels = new List<CompanyItemModel>();
            // Scans every source company, not only the updated ones, so an added or modified item
            // under an unchanged company is still collected.
            source.ForEach(m =>
           {
               if (m.Content == null)
               {
                   return;
               }
               // A company whose Content is null or not a CompanyItemModel collection contributes
               // no items.
               var items = m.Content as ObservableCollection<CompanyItemModel>;
               if (items == null)
               {
                   return;
               }

               foreach (var item in items)
               {
                   item.ParentNodeGuid = m.NodeGuid;
               }
               allCompanyItemModels.AddRange(items);
           });

            // Only added items get a new NodeGuid, and it is set after ParentNodeGuid, so the
            // parent link is never overwritten.
            allCompanyItemModels.Where(i => i.EditMode == EditMode.Add).ForEach(i => i.NodeGuid = Guid.NewGuid().ToString());
            companyItems.AddRange(allCompanyItemModels.Where(o => o.EditMode == EditMode.Add || o.EditMode == EditMode.Modified));

            companies.AddRange(updatedCompanies);
        }

        /// <summary>
        /// Depth-first walk that adds a parent before its descendants. It recurses whatever the
        /// parent's EditMode is, so a modified grandchild of an unchanged node is still found.
        /// </summary>
        private void CollectModifiedInfoStoreRecords(ObservableCollection<InfoStoreModel> models, ref List<InfoStoreModel> infoStores)
        {
            foreach (var item in models)
            {
                if (item.EditMode == EditMode.Add || item.EditMode == EditMode.Modified)
                {
                    infoStores.Add(item);
                }
                var children = item.Content as ObservableCollection<InfoStoreModel>;
                if (children != null)
                {
                    CollectModifiedInfoStoreRecords(children, ref infoStores);
                }
            }
        }

        private void GetUpdatedProjects(List<ProjectTreeModel> source, ref List<ProjectTreeModel> projects)
        {
            // Deferred query, enumerated once by AddRange.
            var updatedProjects = source.Where(o => o.EditMode == EditMode.Add || o.EditMode == EditMode.Modified);
            projects.AddRange(updatedProjects);
        }

        /// <summary>
        /// Dispatches on the runtime type of Content in a fixed order: nested info stores, project
        /// types, structs, companies, then anything else. Each collection branch maps the model
        /// whatever its EditMode, and only the fallback filters by EditMode.
        /// </summary>
        private void ConvertModelToDbObject(ObservableCollection<InfoStoreModel> models, ref List<DbProjectInfoStore> infoStores, ref List<DbProjectCompanies> companies, ref List<DbProjectComanyItem> companyItems)
        {
            foreach (var infoStoreModel in models)
            {
                var children = infoStoreModel.Content as ObservableCollection<InfoStoreModel>;
                if (children != null)
                {
                    // Children are converted and added to infoStores before their parent, and
                    // their Content is already a string when the parent's summary is built.
                    ConvertModelToDbObject(children, ref infoStores, ref companies, ref companyItems);

                    var modifiedItems = new ObservableCollection<InfoStoreModel>();
                    var updatedItems = children.Where(o => o.EditMode == EditMode.Add || o.EditMode == EditMode.Modified).ToList();
                    modifiedItems.AddRange(updatedItems);

                    // Example: children "A" and "B" modified and "C" unchanged gives "A|B". If no
                    // child changed, the result is an empty string.
                    infoStoreModel.Content = updatedItems.Count > 0 ? ConvertInfoStoreModelToString(modifiedItems) : string.Empty;
                    infoStores.Add(Mapper.Map<InfoStoreModel, DbProjectInfoStore>(infoStoreModel));
                    continue;
                }
                var projectTyeps = infoStoreModel.Content as ObservableCollection<ProjectTypeModel>;
                if (projectTyeps != null)
                {
                    infoStoreModel.Content = ConvertSelectedProjectTypeToString(projectTyeps);
                    infoStores.Add(Mapper.Map<InfoStoreModel, DbProjectInfoStore>(infoStoreModel));
                    continue;
                }
                var structs = infoStoreModel.Content as ObservableCollection<StructTypeModel>;
                if (structs != null)
                {
                    infoStoreModel.Content = ConvertStructProjectTypeToString(structs);
                    infoStores.Add(Mapper.Map<InfoStoreModel, DbProjectInfoStore>(infoStoreModel));
                    continue;
                }
                var models1 = infoStoreModel.Content as ObservableCollection<CompanyModel>;
                if (models1 != null)
                {
                    var editableCompanies = new ObservableCollection<CompanyModel>();
                    editableCompanies.AddRange(models1.Where(o => o.EditMode == EditMode.Add || o.EditMode == EditMode.Modified));
                    // Companies are deduplicated by name against entities already in the list,
                    // including ones from earlier recursion. On a match the model takes the
                    // existing Id, and its items are not added a second time.
                    foreach (var company in editableCompanies)
                    {
                        if (companies.Any(o => o.Content == company.CompanyName))
                        {
                            company.Id = companies.First(o => o.Content == company.CompanyName).Id;
                        }
                        else
                        {
                            var entity = Mapper.Map<CompanyModel, DbProjectCompanies>(company);
                            // The same new Id goes on the entity and the model, and each of the
                            // company's items gets it as CompanyId.
                            entity.Id = Guid.NewGuid().ToString();
                            company.Id = entity.Id;
                            companies.Add(entity);

                            var companyItemModels = company.Content as ObservableCollection<CompanyItemModel>;
                            // A company with no item collection is still saved, just without
                            // items.
                            if (companyItemModels == null)
                            {
                                continue;
                            }

                            foreach (var itemsModel in companyItemModels)
                            {
                                var itemsModel1 = Mapper.Map<CompanyItemModel, DbProjectComanyItem>(itemsModel);
                                itemsModel1.Id = Guid.NewGuid().ToString();
                                itemsModel1.CompanyId = entity.Id;
                                companyItems.Add(itemsModel1);
                            }
                        }
                    }

                    // Only the added or modified companies' names end up in the stored string.
                    // Unchanged companies are left out of it.
                    infoStoreModel.Content = ConvertCompaniesToString(editableCompanies);
                    infoStores.Add(Mapper.Map<InfoStoreModel, DbProjectInfoStore>(infoStoreModel));
                    continue;
                }
                // Plain entries are mapped only when they are added or modified.
                if (infoStoreModel.EditMode != EditMode.None && infoStoreModel.EditMode != EditMode.Delete)
                {
                    infoStores.Add(Mapper.Map<InfoStoreModel, DbProjectInfoStore>(infoStoreModel));
                }
            }
        }

        private string ConvertSelectedProjectTypeToString(ObservableCollection<ProjectTypeModel> models)
        {
            // Example: selected "X" and "Y" give "X,Y". With nothing selected the result is an
            // empty string.
            var names = models.Where(o => o.IsSelected).Select(o => o.Name).ToList();
            return string.Join(@",", names.ToArray());
        }

        private string ConvertCompaniesToString(ObservableCollection<CompanyModel> companyModels)
        {
            // Every company is included here, even one whose name is empty, which adds an empty
            // segment such as "A,,B".
            var names = companyModels.Select(o => o.CompanyName).ToList();
            return string.Join(@",", names.ToArray());
        }

        private string ConvertStructProjectTypeToString(ObservableCollection<StructTypeModel> models)
        {
            var names = models.Where(o => o.IsSelected).Select(o => o.Name).ToList();
            return string.Join(@",", names.ToArray());
        }

        private string ConvertInfoStoreModelToString(ObservableCollection<InfoStoreModel> models)
        {
            // Null or empty names are skipped, so no empty segments appear between the "|"
            // separators.
            var names = models.Where(o => !string.IsNullOrEmpty(o.Name)).Select(o => o.Name).ToArray();
            return string.Join("|", names);
        }

        /// <summary>
        /// Builds one node per project, each with a new Id and linked back through ProjectId. Every
        /// node shares the same template pack.
        /// </summary>
        private List<DbProjectNodes> CreateProjectNodes(List<DbProjectProjectTree> projects, string defaultTemplatePackGuid)
        {
            var models = new List<DbProjectNodes>();
            foreach (var item in projects)
            {
                var model = new DbProjectNodes
                {
                    Id = Guid.NewGuid().ToString(),
                    NodeName = item.ProjectName,
                    ProjectId = item.Id,
                    TypeId = Functions.GetNodeType(item.TypeId),
                    NodeId = item.NodeId,
                    OrderId = item.OrderId,
                    ParentId = item.ParentId,
                    PackId = defaultTemplatePackGuid
                };
                models.Add(model);
            }
            return models;
        }

        private void OnProjectTypeChecked(ProjectTypeModel projectType)
        {
            // Looks only at the second level of info stores that are not deleted. The struct check
            // also matches GridStyle.ProjectStruct, so an entry whose Content is not yet a struct
            // collection is still refreshed.
            foreach (var infoStoreModel in InfoStoreModels.Where(o => o.EditMode != EditMode.Delete))
            {
                var infoStoreModels = infoStoreModel.Content as ObservableCollection<InfoStoreModel>;
                if (infoStoreModels == null)
                {
                    continue;
                }

                foreach (var item in infoStoreModels)
                {
                    if (item.Content is ObservableCollection<StructTypeModel> || item.GridStyle == GridStyle.ProjectStruct)
                    {
                        // The struct list is rebuilt for the newly checked type. Project-type
                        // lists keep their content and are only flagged.
                        item.Content = GetStructTypeListByProjectType(projectType);
                        if (item.EditMode == EditMode.None)
                        {
                            item.EditMode = EditMode.Modified;
                        }
                    }
                    else if (item.Content is ObservableCollection<ProjectTypeModel>)
                    {
                        if (item.EditMode == EditMode.None)
                        {
                            item.EditMode = EditMode.Modified;
                        }
                    }
                }
            }
            // Stored after the loop, so the loop works only from the passed-in type.
            _selectedProjectTypeModel = projectType;
        }

        /// <summary>
        /// Null is ignored. An entry already in Add or Delete keeps that mode.
        /// </summary>
        private void OnStructTypeStateChange(InfoStoreModel infoStoreModel)
        {
            if (infoStoreModel == null)
            {
                return;
            }
            if (infoStoreModel.EditMode == EditMode.None)
            {
                infoStoreModel.EditMode = EditMode.Modified;
            }
        }

        private void OnContractModifliedClick(CompanyModel item)
        {
            CurrentCompanyItemModels = item.Content as ObservableCollection<CompanyItemModel>;
            CurrentGridStyle = GridStyle.Contract;
            // The flag is true when the company already has a name, so a blank new company counts
            // as not modified.
            _isModifiedConstractDetail = !string.IsNullOrEmpty(item.CompanyName);
        }

        private void OnContractDeleteClick(CompanyModel item)
        {
            // Which confirmation is shown depends on the current InfoStoreModel's GridStyle. Other
            // styles delete without asking. The default button is No.
            if (InfoStoreModel.GridStyle == GridStyle.RepCcompanyInfo || InfoStoreModel.GridStyle == GridStyle.Contract)
            {
                if (!PmShowBox.ShowChooseMessageBox("是否确定删除项目公司及公司条款信息？", MessageBoxDefaultButtonType.No))
                {
                    return;
                }
            }
            else if (InfoStoreModel.GridStyle == GridStyle.Supervision)
            {
                if (!PmShowBox.ShowChooseMessageBox("此操作将同时删除项目公司及公司条款信息，是否继续删除？", MessageBoxDefaultButtonType.No))
                {
                    return;
                }
            }

            // If Content is not a company collection, nothing is removed, but the flag below is
            // still reset.
            var companies = InfoStoreModel?.Content as ObservableCollection<CompanyModel>;
            if (companies != null)
            {
                companies.Remove(item);

                if (InfoStoreModel.EditMode == EditMode.None)
                {
                    InfoStoreModel.EditMode = EditMode.Modified;
                }

                // Deletions at the IfSituation level are also passed to
                // SynchronizeSubConstructDownForDelete.
                if (InfoStoreModel.NLevel == InfoStoreLevel.IfSituation)
                {
                    SynchronizeSubConstructDownForDelete(InfoStoreModel, item);
                }

                // The company leaves the selectable list only when no IfSituation entry still
                // holds this same instance. Only companies in None or Modified mode are queued for
                // deletion, and an Add-mode company is simply dropped.
                if (!CompanyHasAnyRef(item))
                {
                    ProjectSelectCompanyModels.Remove(item);
                    if (item.EditMode == EditMode.None || item.EditMode == EditMode.Modified)
                    {
                        _deletedCompanies.Add(item);
                    }
                }
            }
            _isModifiedConstractDetail = false;
        }

        /// <summary>
        /// Compares by reference, not by name. It expects every IfSituation entry's Content to be a
        /// CompanyModel collection, because the cast throws otherwise.
        /// </summary>
        private bool CompanyHasAnyRef(CompanyModel item)
        {
            // ToArray takes a snapshot before iterating.
            foreach (var model in InfoStoreModels.Where(o => o.NLevel == InfoStoreLevel.IfSituation).ToArray())
            {
                foreach (var companyModel in (ObservableCollection<CompanyModel>)model.Content)
                {
                    if (companyModel == item)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        private void OnContractAddClick(InfoStoreModel item)
        {
            // For RepCcompanyInfo this only opens a fresh contract grid with loaded items. It
            // creates no company.
            if (item.GridStyle == GridStyle.RepCcompanyInfo)
            {
                CurrentGridStyle = GridStyle.Contract;
                CurrentCompanyItemModels = LoadCompanyItems();
                _isModifiedConstractDetail = false;
            }
            else if (item.GridStyle == GridStyle.Supervision)
            {
                var companyModels = item.Content as ObservableCollection<CompanyModel>;
                if (companyModels != null)
                {
                    // For Supervision a blank company is appended to both the entry and the
                    // selectable list, and marked Add so it is picked up at save.
                    var newCompany = new CompanyModel()
                    {
                        Content = LoadCompanyItems(),
                        NodeName = "建设单位",
                        CompanyName = string.Empty,
                        InfoStoreItemKey = item.Id,
                        NodeGuid = Guid.NewGuid().ToString(),
                        EditMode = EditMode.Add,
                        OrderId = (companyModels?.Count == 0 ? 0 : companyModels.Select(m => m.OrderId).Max()) + 1
                    };
                    companyModels.Add(newCompany);
                    ProjectSelectCompanyModels.Add(newCompany);
                }
            }
        }
    }
}
