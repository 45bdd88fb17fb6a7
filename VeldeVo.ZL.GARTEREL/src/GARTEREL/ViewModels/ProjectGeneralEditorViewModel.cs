/*
 * Saves the project general editor's changes to the project database inside one transaction on
 * Project.ProjectMge. UpdateInfoStore first deletes removed tree nodes, companies with their
 * items, and info stores. It then gathers changed info store records from a deep copy of
 * InfoStoreModels and either flags related cell data for update or runs delayed cell loading.
 * After that it writes added and modified records, and UpdateTable writes companies, company items
 * and tree nodes. UpdateProjectNodes carries renamed tree nodes into pack info and project node
 * names and creates nodes for added trees, while GetCompanies gathers companies from nested
 * content.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using AutoMapper;
using DevExpress.XtraPrinting.Native;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using VeldeVo.ZL.Bussiness;
using VeldeVo.ZL.Entity.Entities.Project;
using VeldeVo.ZL.Entity.Enum;
using VeldeVo.ZL.Entity.Models;
using VeldeVo.ZL.GARTEREL.Bussiness;
using VeldeVo.ZL.GARTEREL.Controls;
using VeldeVo.ZL.GARTEREL.Pack;

namespace VeldeVo.ZL.GARTEREL.ViewModels
{
    /// <summary>
    /// 项目常规编辑
    /// </summary>
    public partial class ProjectGeneralEditorViewModel : ViewModelBase
    {
        #region 方法
        /// <summary>
        /// 更新数据
        /// </summary>
        /// <returns></returns>
        private int UpdateInfoStore(bool isUpdateTable)
        {
          // Every database call below goes through this one object's ProjectMge, so the
          // transaction begun next covers all of them until Commit or RollBack.
          var sqlitedb = Project;
           // Every exit after this point ends the transaction: success commits, a timeout rolls
           // back and returns -2, and an exception rolls back and rethrows.
           sqlitedb.ProjectMge.BeginTransation();
            try
            {
                //删除集合里的信息
                var deleteNodes = Mapper.Map<List<ProjectTreeModel>, DbProjectProjectTree[]>
                    (_deletedProjects);
                //保存卡片树状态
                sqlitedb.SaveProjectTreeNodeState(null);
                // Models are mapped to database entities only to take their Id values, and the
                // deletes are done by id.
                sqlitedb.ProjectMge.ProjectTreeMge.DeleteRange(deleteNodes.Select(t => t.Id).ToArray());
                var deleteCompanies = Mapper.Map<List<CompanyModel>, DbProjectCompanies[]>
                    (_deletedCompanies);
                sqlitedb.ProjectMge.CompaniesMge.DeleteRange(deleteCompanies.Select(t => t.Id).ToArray());
                var deleted = Mapper.Map<List<InfoStoreModel>, DbProjectInfoStore[]>
                       (_deletedInfoStores);
                // A deleted company's items are removed only when its Content is an
                // ObservableCollection<CompanyItemModel>; other content leaves the item rows
                // untouched.
                foreach (var item in _deletedCompanies)
                {
                    if (item.Content is ObservableCollection<CompanyItemModel> companyItems)
                    {
                        sqlitedb.ProjectMge.CompanyItemMge.DeleteRange(companyItems.Select(t => t.Id).ToArray());
                    }
                }
                sqlitedb.ProjectMge.InfoStoreMge.DeleteRange(deleted.Select(t => t.Id).ToArray());
                var collection = new List<InfoStoreModel>();
                // The same copy is later passed to GetCompanies, so the info store records and the
                // companies both come from one snapshot.
                var infoStores = DeepCopy(InfoStoreModels);
                // The collection filled here drives everything keyed on ProjectTreeId below and
                // the add and update writes, whose split depends on each record's EditMode.
                CollectModifiedInfoStoreRecords(infoStores, ref collection);
                //是否更新单元格信息
                if (isUpdateTable)
                {
                    var related = new List<DbProjectDatas>();
                    // Ids are made distinct so each tree's data is fetched once; records on trees
                    // 5, 5 and 7 lead to two fetches, one for 5 and one for 7.
                    var distinctProjectId = collection.Select(m => m.ProjectTreeId).Distinct();
                    foreach (var projectId in distinctProjectId)
                    {
                        var datas = sqlitedb.ProjectMge.GetDatasByProjectId(projectId);
                        if (datas != null)
                        {
                            related.AddRange(datas);
                        }
                    }

                    if (related != null && related.Count > 0)
                    {
                        var types = new List<DataUpdateType>
                        {
                            DataUpdateType.CardAndData
                        };
                        // Each related data row is flagged with the single CardAndData update
                        // type, with one call per row.
                        for (var i = 0; i < related.Count; i++)
                        {
                            sqlitedb.ProjectMge.UpdateDataUpdateTypeByData(related[i], types);
                        }

                    }
                   
                   
                }
                else
                {
                    // Delayed cell loading runs inside the open transaction for the distinct tree
                    // ids; only a Timeout result stops the save, and any other result lets it
                    // continue.
                    var response = CellDelayedLoadService.ProcessAll(sqlitedb.ProjectMge, collection.Select(m => m.ProjectTreeId).Distinct().ToList());
                    if (response == TaskExecuteResult.Timeout)
                    {
                        // Rolling back before the message discards the deletions already made, and
                        // -2 tells the caller that nothing was saved.
                        sqlitedb.ProjectMge.RollBack();
                        PmShowBox.ShowConfirmBox(MessageBoxType.DoneMg, "保存时间超时，请重新保存！");
                        return -2;
                    }
                }
                var updatedCompanyModels = new List<CompanyModel>();
                var updatedCompanyItemModels = new List<CompanyItemModel>();
                var updatedProjects = new List<ProjectTreeModel>();
                var companies = new List<CompanyModel>();
                // Companies are collected from the copied info stores and then split into changed
                // companies and changed company items, while changed tree nodes come from
                // _projects.
                GetCompanies(infoStores, ref companies);
                GetUpdatedCompanies(companies, ref updatedCompanyModels, ref updatedCompanyItemModels);
                GetUpdatedProjects(_projects, ref updatedProjects);
                //分别执行添加、删除、更新操作
                collection.Where(t => t.EditMode == EditMode.Add).ForEach(x =>
                    {
                    });
                collection.Where(t => t.EditMode == EditMode.Delete).ForEach(x =>
                    {
                    }
                );
                collection.Where(t => t.EditMode == EditMode.Modified).ForEach(x =>
                {
                });
                // Only Add and Modified records are written here; deleted info stores were already
                // removed by id from _deletedInfoStores.
                var collectionAdd = Mapper.Map<InfoStoreModel[], DbProjectInfoStore[]>(collection.Where(t => t.EditMode == EditMode.Add).ToArray());
                var collectionUpdate = Mapper.Map<InfoStoreModel[], DbProjectInfoStore[]>(collection.Where(t => t.EditMode == EditMode.Modified).ToArray());
                // Inserts are issued before updates.
                sqlitedb.ProjectMge.InfoStoreMge.AddRange(collectionAdd);
                sqlitedb.ProjectMge.InfoStoreMge.UpdateRange(collectionUpdate);
                // This runs before Commit, so company, item and tree writes and the name
                // propagation succeed or roll back together with the info store changes.
                var projectNodeModels = UpdateTable(sqlitedb, updatedCompanyModels, updatedCompanyItemModels, updatedProjects, isUpdateTable);
                sqlitedb.ProjectMge.Commit();
                //恢复卡片树状态
                sqlitedb.RecoverProjectTreeNodeState(null);
                // Nodes are located only when UpdateTable returned a result from
                // CreateProjectNodes.
                if (projectNodeModels != null)
                    sqlitedb.DoEndNodeAndLocate(projectNodeModels);

                return 1;
            }
            catch (Exception e)
            {
                // This undoes every write since the transaction began, and the exception then goes
                // on to the caller.
                sqlitedb.ProjectMge.RollBack();
                throw e;
            }
        }
        /// <summary>
        /// 更新表
        /// </summary>
        /// <param name="operation"></param>
        /// <param name="updatedCompanyModels"></param>
        /// <param name="updateCompanyItemModels"></param>
        /// <param name="updatedProjects"></param>
        private DbProjectNodes UpdateTable(ProjectOperation operation, List<CompanyModel> updatedCompanyModels, List<CompanyItemModel> updateCompanyItemModels, List<ProjectTreeModel> updatedProjects, bool isUpdateTable)
        {
            // Companies are split by EditMode; items with any other EditMode are left out of both Add
            // and Update.
            var updateModels = Mapper.Map<CompanyModel[], DbProjectCompanies[]>
                  (updatedCompanyModels.Where(t => t.EditMode == EditMode.Modified).ToArray());
            // Added companies are inserted before modified ones are updated, and company items
            // follow the same order.
            var models = Mapper.Map<CompanyModel[], DbProjectCompanies[]>
                     (updatedCompanyModels.Where(t => t.EditMode == EditMode.Add).ToArray());
            operation.ProjectMge.CompaniesMge.AddRange(models);
            operation.ProjectMge.CompaniesMge.UpdateRange(updateModels);
            var updatedItems = Mapper.Map<CompanyItemModel[], DbProjectComanyItem[]>
                  (updateCompanyItemModels.Where(t => t.EditMode == EditMode.Modified).ToArray());
            var items = Mapper.Map<CompanyItemModel[], DbProjectComanyItem[]>
                   (updateCompanyItemModels.Where(t => t.EditMode == EditMode.Add).ToArray());
            operation.ProjectMge.CompanyItemMge.AddRange(items);
            operation.ProjectMge.CompanyItemMge.UpdateRange(updatedItems);
            var trees = Mapper.Map<ProjectTreeModel[], DbProjectProjectTree[]>
                  (updatedProjects.Where(t => t.EditMode == EditMode.Modified).ToArray());
            // Only modified tree nodes are updated here; added ones reach the database through
            // CreateProjectNodes in UpdateProjectNodes.
            operation.ProjectMge.ProjectTreeMge.UpdateRange(trees);
            return UpdateProjectNodes(operation, updatedProjects);
        }
        /// <summary>
        /// 更新项目附表里与项目的关联
        /// </summary>
        /// <param name="operation"></param>
        /// <param name="updateProjectTree"></param>
        private DbProjectNodes UpdateProjectNodes(ProjectOperation operation, List<ProjectTreeModel> updateProjectTree)
        {
            //需要更新  选项包名
            foreach (var model in updateProjectTree.Where(m => m.EditMode == EditMode.Modified))
            {
                //类型为 选项包
                if (model.TypeId == (int)DbProjectTreeConfig.Pack)
                {
                    // The predicate m => true matches every pack info row, so each gets PackName
                    // set to this node's ProjectName.
                    operation.ProjectMge.PackInfoMge.Update(m => true, m => new DbProjectPackInfo() { PackName = model.ProjectName });
                }

                //更新项目中项目附表关联的项目名称
                var allProjectNodeModels = operation.ProjectMge.GetProjectNodeByProject(model.Id);
                if (allProjectNodeModels!=null)
                {
                    foreach (var item in allProjectNodeModels)
                    {
                        operation.ProjectMge.UpdateProjectNode(item.Id, model.ProjectName);
                    }
                }
            }
            // The nodes created for added trees become UpdateTable's return value, which
            // UpdateInfoStore hands to DoEndNodeAndLocate after commit.
            return operation.CreateProjectNodes(updateProjectTree.Where(m => m.EditMode == EditMode.Add));
        }
        /// <summary>
        /// 获取公司
        /// </summary>
        /// <param name="source"></param>
        /// <param name="companies"></param>
        private void GetCompanies(ObservableCollection<InfoStoreModel> source, ref List<CompanyModel> companies)
        {
            foreach (var item in source)
            {
                // Content can nest further info store collections, which are descended into, so
                // companies are found at any depth.
                if (item.Content is ObservableCollection<InfoStoreModel> models)
                {
                    GetCompanies(models, ref companies);
                }
                else if (item.Content is ObservableCollection<CompanyModel> companyModels)
                {
                    foreach (var company in companyModels)
                    {
                        // Duplicates are dropped by Id and the first one met is kept; companies 3,
                        // 4 and 3 across branches give the list 3, 4. Each check scans the whole
                        // list.
                        if (!companies.Any(t => t.Id == company.Id))
                        {
                            companies.Add(company);
                        }
                    }
                }
            }
        }
        #endregion
    }
}
