/*
 * Loads lookup data for the project general editor and builds the collections it binds to. Project
 * types, struct types and company-item seeds are read in full from the system database through
 * SystemDbContextFactory and mapped to models with AutoMapper, while companies and their items
 * come from the given project operation. The Create…FromInfoStore methods read an InfoStoreModel's
 * Content, either a single id or "|"-separated codes or ids, and mark or filter entries of a
 * source collection to match. FocusProjectNode picks the selected InfoStoreModel, and
 * LoadCompanyItems relies on _seedCompanyItemModels having been filled, for example from
 * LoadSeedCompanyItems.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight;
using VeldeVo.ZL.Entity.Models;
using VeldeVo.ZL.DBSqlite.DbContexts.System;
using VeldeVo.ZL.Service;
using AutoMapper;
using VeldeVo.ZL.Entity.Entities.System;
using VeldeVo.ZL.DBSqlite.DbContexts.Project;
using VeldeVo.ZL.Entity.Entities.Project;
using System.Windows;
using System.Collections.ObjectModel;
using VeldeVo.ZL.Bussiness;
using DevExpress.XtraPrinting.Native;
using DevExpress.Xpf.CodeView;

namespace VeldeVo.ZL.GARTEREL.ViewModels
{
    public partial class ProjectGeneralEditorViewModel : ViewModelBase
    {
        #region 内部方法
        /// <summary>
        /// 聚集当前节点按钮所在的组
        /// </summary>
        private void FocusProjectNode()
        {
            // The null-conditional chain gives null when ProjectService.Instance or
            // ProjectOpetation is null, so the whole node branch is skipped and only the fallback
            // below can set the selection.
            var focusProjectNode= ProjectService.Instance?.ProjectOpetation?.GetParentNode(new List<int>() { 3, 2 });
            if (focusProjectNode != null)
            {
                //聚焦总体部分
                var model =
 InfoStoreModels.Where(i => i.FatherId == focusProjectNode.NodeId).FirstOrDefault();
                if (model != null)
                {
                    // Selects the child with the lowest OrderId under the found node, e.g.
                    // children ordered 5, 2, 9 give the one with OrderId 2.
                    var firstRecord =
InfoStoreModels.Where(i => i.FatherId == focusProjectNode.NodeId).OrderBy(i => i.OrderId).FirstOrDefault();
                    if (firstRecord != null)
                    {
                        InfoStoreModel = firstRecord;
                    }
                }
            }
            //聚集基本信息组
            if (InfoStoreModel == null)
            {
                // Runs only while nothing is selected, so a selection made before this call stays
                // even when no node child was found.
                InfoStoreModel = InfoStoreModels.FirstOrDefault(i => i.Name == "基本信息集");
            }
        }

        #region implemented method
        /// <summary>
        /// 将布尔值转换为可见性
        /// </summary>
        /// <param name="visible"></param>
        /// <returns></returns>
        public Visibility BoolToVisibility(bool? visible)
        {
            // Both null and false map to Collapsed; only true gives Visible.
            if (visible != null&&visible==true)
            {
                return Visibility.Visible;
            }
            return Visibility.Collapsed;
        }
        /// <summary>
        /// 加载项目类型
        /// </summary>
        /// <returns></returns>
        private ObservableCollection<ProjectTypeModel> LoadProjectTypes()
        {
            var _systemProjectTypeService = SystemDbContextFactory.Instance.ProjectTypeMge;
            // The always-true predicate fetches every row, and AutoMapper turns the array into a
            // bindable collection.
            return Mapper.Map<DbSystemProjectType[], ObservableCollection<ProjectTypeModel>>(
                    _systemProjectTypeService.Get(i => true));
        }
        /// <summary>
        /// 加载结构类型
        /// </summary>
        /// <returns></returns>
        private ObservableCollection<StructTypeModel> LoadStructTypes()
        {
            var _systemStructTypeService = SystemDbContextFactory.Instance.StructTypeMge;
            // Same pattern as project types: all rows are loaded unfiltered.
            return Mapper.Map<DbSystemStructType[], ObservableCollection<StructTypeModel>>(
                _systemStructTypeService.Get(i => true));
        }

        /// <summary>
        /// 加载项目中包含的单位对象
        /// </summary>
        /// <returns></returns>
        private ObservableCollection<CompanyItemModel> LoadCompanyItems()
        {
            var companyItems = new ObservableCollection<CompanyItemModel>();
            // OrderId is renumbered from 1 in seed order, e.g. three seeds become 1, 2, 3 whatever
            // their stored order was.
            var index = 1;
            foreach (var item in _seedCompanyItemModels)
            {
                // Each seed is copied before its OrderId is set, so the seed collection itself
                // keeps its values.
                var model = DeepCopy(item);
                model.OrderId = index++;
                companyItems.Add(model);
            }
            return companyItems;
        }

        /// <summary>
        /// 加载系统级子项中的种子
        /// </summary>
        /// <returns></returns>
        private ObservableCollection<CompanyItemModel> LoadSeedCompanyItems()
        {
            var _systemCompanyItemService = SystemDbContextFactory.Instance.CompanyItemMge;
            var seedItems = Mapper.Map<DbSystemCompanyItem[], ObservableCollection<CompanyItemModel>>(
                _systemCompanyItemService.Get(i => true));
            // Seeds start with empty content (CompanyItemModel.Content is text), so later code
            // can read Content without a null check.
            seedItems.ForEach(i => i.Content = string.Empty);
            return seedItems;
        }


        #endregion

        #region 思维导图方法
        /// <summary>
        /// 从推荐信息中筛选项目类型
        /// </summary>
        /// <param name="infoStore"></param>
        /// <param name="types"></param>
        /// <returns></returns>
        private ObservableCollection<ProjectTypeModel> CreateProjectTypesFromInfoStore(InfoStoreModel infoStore, ObservableCollection<ProjectTypeModel> types)
        {
            int typeId = 0;
            // A Content that does not parse leaves typeId at 0, so only a type with Id 0 would be
            // enabled; a null Content throws at ToString.
            int.TryParse(infoStore.Content.ToString(), out typeId);

            var copy = DeepCopy(types);
            // Only the copy is changed, e.g. Content "2" enables the copied type with Id 2 and
            // leaves the others as they were.
            copy.Where(i => i.Id == typeId).ForEach(i => i.IsEnabled = true);
            return copy;
        }

        /// <summary>
        /// 代参数
        /// </summary>
        private ObservableCollection<StructTypeModel> CreateStructTypesFromInfoStore(InfoStoreModel infoStore, int projectTypeId,
            ObservableCollection<StructTypeModel> source)
        {
            var sources = new ObservableCollection<StructTypeModel>();

            // Keeps only struct types belonging to the given project type before any code
            // matching.
            var freeSources = source.Where(i => i.ProjecteType == projectTypeId).ToList();
            sources.AddRange(DeepCopy(freeSources));
            var strIdStr = infoStore.Content.ToString();
            // Empty entries are dropped, so "A||B|" yields A and B.
            var strArr = strIdStr.Split(new string[] { "|" }, StringSplitOptions.RemoveEmptyEntries).ToList();
            // Codes match exactly and case-sensitively through List.Contains.
            sources.Where(i => strArr.Contains(i.Code)).ForEach(i => i.IsEnabled = true);
            return sources;
        }

        /// <summary>
        /// 从信息提示中创建公司集合
        /// </summary>
        /// <param name="infoStore"></param>
        /// <returns></returns>
        private ObservableCollection<CompanyModel> CreateCompaniesFromInfoStore(InfoStoreModel infoStore, List<CompanyModel> companySource)
        {
            // Content that is not a string, including null, yields an empty collection.
            if (infoStore.Content is string)
            {
                string s = infoStore.Content.ToString();
                var arrStrCompanyId = s.Split(new string[] { "|" }, StringSplitOptions.RemoveEmptyEntries);
                var companies = new ObservableCollection<CompanyModel>();
                // Companies whose Id appears in the split list are added as the same instances
                // from companySource, not copies.
                companies.AddRange(companySource.Where(i => arrStrCompanyId.Contains(i.Id)).ToList());
                return companies;
            }
            return new ObservableCollection<CompanyModel>();
        }
        /// <summary>
        /// 加载项目单位
        /// </summary>
        /// <param name="operation"></param>
        /// <returns></returns>
        private List<CompanyModel> LoadCompaniesFromProject(ProjectOperation operation)
        {
            IProjectCompaniesMge companyService = operation.ProjectMge.CompaniesMge;
            var companies = Mapper.Map<DbProjectCompanies[], List<CompanyModel>>(
                    companyService.Get(i => true));
           
            foreach (var companyModel in companies)
            {
                // Each company's Content is replaced by a new item collection, which the cast
                // below then fills.
                companyModel.Content = new ObservableCollection<CompanyItemModel>();
                var itemService = operation.ProjectMge.CompanyItemMge;
                // Items are filtered by this company's Id and ordered by OrderId before mapping.
                var items = itemService.Get(i => i.CompanyId == companyModel.Id).OrderBy(i => i.OrderId)?.ToArray();
                ((ObservableCollection<CompanyItemModel>)companyModel.Content).AddRange(Mapper.Map<DbProjectComanyItem[], CompanyItemModel[]>(items));
            }
            // Companies are returned sorted by OrderId, whatever order the store returned them in.
            return companies.OrderBy(i => i.OrderId)?.ToList();
        }

        #endregion
        #endregion
    }
}
