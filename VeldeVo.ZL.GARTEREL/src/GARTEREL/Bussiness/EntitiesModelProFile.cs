/*
 * Registers the AutoMapper conversions among the SQLite entity classes for the system, project and
 * template databases, the view and tree models, and the ini-backed configuration classes. All
 * registration happens in the constructor, which AutoMapper runs when the profile is loaded. Maps
 * marked with ReverseMap also work in the opposite direction, matching members by name. Several
 * maps copy template records into project records: node ids pass through ToString, and the source
 * Id is kept as TemplateId, so the new project row can be traced back to its template.
 */
using AutoMapper;
using VeldeVo.ZL.DBSqlite.DbContexts.Project;
using VeldeVo.ZL.DBSqlite.DbContexts.Template;
using VeldeVo.ZL.Entity.Entities.System;
using VeldeVo.ZL.Entity.Entities.Project;
using VeldeVo.ZL.Entity.Enum;
using VeldeVo.ZL.Entity.Models;
using VeldeVo.ZL.GARTEREL.Bussiness;
using System;
using VeldeVo.ZL.Service.TreeListOper;
using VeldeVo.ZL.Entity.Entities.Template;
using VeldeVo.ZL.Service.Configuration.UserConfiguration;
using VeldeVo.ZL.Service.Configuration.ConfigModel;

namespace VeldeVo.ZL.GARTEREL.Bussiness
{
    /// <summary>
    /// 模型配置
    /// </summary>
    public class EntitiesModelProFile : Profile
    {
        /// <summary>
        /// Each CreateMap call adds one source-to-destination pair. Ignore excludes a destination
        /// member from mapping, so that member is not filled from the source.
        /// </summary>
        public EntitiesModelProFile()
        {
            #region Area
            CreateMap<DbSystemArea, AreaModel>().ReverseMap();
            #endregion

            #region Spec
            CreateMap<DbSystemSpec, SpecModel>().ReverseMap();
            #endregion

            #region ProjectType
            CreateMap<DbSystemProjectType, ProjectTypeModel>().ReverseMap();
            #endregion

            #region StructType
            CreateMap<DbSystemStructType, StructTypeModel>().ReverseMap();
            #endregion

            #region 应用信息库
            // NodeId and ParentId pass through ToString, and ItemName takes the source's Id.
            // EditMode is excluded because it is view state with no stored counterpart.
            CreateMap<DbSystemInfoStore, InfoStoreModel>()
                .ForMember(m => m.EditMode, e => e.Ignore())
                .ForMember(m => m.NodeId, e => e.MapFrom(s => s.NodeId.ToString()))
                .ForMember(m => m.ParentId, e => e.MapFrom(s => s.ParentId.ToString()))
                .ForMember(m => m.ItemName, e => e.MapFrom(s => s.Id))
                .ReverseMap();

            // Uses the same conversions as the map above, so a system store row can be copied
            // directly into a project store row.
            CreateMap<DbSystemInfoStore, DbProjectInfoStore>()
                .ForMember(m => m.NodeId, e => e.MapFrom(s => s.NodeId.ToString()))
                .ForMember(m => m.ParentId, e => e.MapFrom(s => s.ParentId.ToString()))
                .ForMember(m => m.ItemName, e => e.MapFrom(s => s.Id))
                .ReverseMap();
            #endregion

            #region 系统公司库
            CreateMap<DbSystemCompanyItem, CompanyItemModel>()
                .ForMember(m => m.EditMode, e => e.Ignore())
                .ReverseMap();

            // This is one-way only. Id and CompanyId are left unset, so the caller must assign
            // them to the new company item. Name comes from NodeName, and Content is stored as the
            // text produced by ToString.
            CreateMap<InfoStoreModel, CompanyItemModel>()
                .ForMember(m => m.Id, e => e.Ignore())
                .ForMember(m => m.CompanyId, e => e.Ignore())
                .ForMember(m=>m.Name,e=>e.MapFrom(s=>s.NodeName))
                .ForMember(m=>m.Content,e=>e.MapFrom(s=>s.Content.ToString()));
            #endregion

            #region 项目信息库
            CreateMap<DbProjectInfoStore, InfoStoreModel>()
                .ForMember(m => m.EditMode, e => e.Ignore())
                .ReverseMap();
            #endregion

            #region TreeModel
            CreateMap<DbProjectProjectTree, ProjectTreeModel>()
                .ForMember(m => m.EditMode, e => e.Ignore())
                .ReverseMap();
            #endregion

            #region 公司库
            // The company's display name comes from the Content column. Other members are matched
            // by name.
            CreateMap<DbProjectCompanies, CompanyModel>()
                .ForMember(m => m.EditMode, e => e.Ignore())
                .ForMember(m => m.CompanyName, e => e.MapFrom(s => s.Content))
                .ReverseMap();
            #endregion

            #region Node
            // CellPath, DataId and DataType are not filled from the node row.
            CreateMap<DbProjectNodes, ProjectTreeNode>()
                .ForMember(m => m.CellPath, e => e.Ignore())
                .ForMember(m => m.DataId, e => e.Ignore())
                .ForMember(m => m.DataType, e => e.Ignore())
                .ReverseMap();
            #endregion

            #region NodeInfo
            // This is one-way, with no ReverseMap. Tag and ProjectMge are excluded, so a mapped
            // node has no owning manager or tag until the caller sets them.
            CreateMap<DbProjectTreeNode, ProjectTreeNode>()
                .ForMember(m => m.Tag, e => e.Ignore())
                .ForMember(m => m.ProjectMge, e => e.Ignore());
            #endregion

            #region NodeInfo
            // The template-side counterpart of the map above. TemplateMge and Tag stay unset.
            CreateMap<DbTemplateTreeNode, TemplateTreeNode>()
                .ForMember(m => m.TemplateMge, e => e.Ignore())
                .ForMember(m => m.Tag, e => e.Ignore());
            #endregion

            #region commpany model
            CreateMap<DbProjectComanyItem, CompanyItemModel>()
                .ForMember(m => m.EditMode, e => e.Ignore())
                .ReverseMap();
            #endregion

            #region TemplateTreeNode ProjectTreeNode
            // Copies a template tree node into a project tree node. The ids become strings, and
            // TemplateId records the template row's Id.
            CreateMap<DbTemplateTreeNode, DbProjectTreeNode>()
                .ForMember(m => m.NodeId, e => e.MapFrom(s => s.NodeId.ToString()))
                .ForMember(m => m.ParentId, e => e.MapFrom(s => s.ParentId.ToString()))
                .ForMember(m => m.TemplateId, e => e.MapFrom(s => s.Id));

            // A DataType of 2 becomes 0, and any other value is copied unchanged. For example, 2
            // maps to 0 and 1 maps to 1.
            CreateMap<DbTemplateDatas, DbProjectDatas>()
                .ForMember(m => m.DataType, e => e.MapFrom(s => s.DataType == 2 ? 0 : s.DataType));

            // ProjectId, Print and Recycle are excluded, so these project-only fields are not
            // supplied by the template row.
            CreateMap<DbTemplateNodes, DbProjectNodes>()
                .ForMember(m => m.ProjectId, e => e.Ignore())
                .ForMember(m => m.NodeId, e => e.MapFrom(s => s.NodeId.ToString()))
                .ForMember(m => m.ParentId, e => e.MapFrom(s => s.ParentId.ToString()))
                .ForMember(m => m.Print, e => e.Ignore())
                .ForMember(m => m.Recycle, e => e.Ignore())
                .ForMember(m => m.TemplateId, e => e.MapFrom(s => s.Id));


            // Applies the same template-to-project conversion to the in-memory tree nodes.
            // ProjectId and ProjectMge are left for the caller.
            CreateMap<TemplateTreeNode, ProjectTreeNode>()
                .ForMember(m => m.ProjectId, e => e.Ignore())
                .ForMember(m => m.ProjectMge, e => e.Ignore())
                .ForMember(m => m.NodeId, e => e.MapFrom(s => s.NodeId.ToString()))
                .ForMember(m => m.ParentId, e => e.MapFrom(s => s.ParentId.ToString()))
                .ForMember(m => m.TemplateId, e => e.MapFrom(s => s.Id));
            #endregion

            #region 打印
            // A null or empty CreatedDate gives a null AddTime. Any other value goes through
            // DateTime.Parse, which throws a FormatException on text it cannot parse. Selected is
            // the inverse of IsPrint, so nodes not yet printed start out selected. MainCell,
            // OrignCell and ExplainCell all start at 1.
            CreateMap<DbProjectTreeNode, ProjectPrintModel>()
                .ForMember(m => m.AddTime, e => e.MapFrom(s => (string.IsNullOrEmpty(s.CreatedDate)) ? (DateTime?)null : DateTime.Parse(s.CreatedDate)))
                .ForMember(m => m.IsPrinted, e => e.MapFrom(s => s.IsPrint))
                .ForMember(m => m.ProjectName, e => e.MapFrom(s => s.NodeName))
                .ForMember(m => m.Selected, e => e.MapFrom(s => !s.IsPrint))
                .ForMember(m => m.MainCell, e => e.MapFrom(s => 1))
                .ForMember(m => m.OrignCell, e => e.MapFrom(s => 1))
                .ForMember(m => m.ExplainCell, e => e.MapFrom(s => 1));
            // Maps in both directions by member name, with no custom rules.
            CreateMap<DbProjectNodes, NodeAttributeModel>().ReverseMap();
            #endregion

            #region 建筑面积
            // Id is excluded, so the project row does not take the template row's Id. That Id is
            // kept in TemplateId instead. StatesTypeId is always set to 0, and PackGuid is left
            // unset.
            CreateMap<DbTemplateBuildingStruct, DbProjectBuildingStruct>()
                .ForMember(m => m.Id, e => e.Ignore())
                .ForMember(m => m.TemplateId, e => e.MapFrom(s => s.Id))
                .ForMember(m => m.StatesTypeId, e => e.MapFrom(s => 0))
                .ForMember(m => m.PackGuid, e => e.Ignore());
            #endregion

            #region IniConfig

            //其他
            CreateMap<IniBackUpZipConfig, BackUpZipConfig>().ReverseMap();
            // Each ini configuration class maps both ways to its config model, matching members by
            // name, so settings can be loaded into the model and written back.
            CreateMap<IniEvaluateSummaryConfig, EvaluateSummaryConfig>().ReverseMap();
            CreateMap<IniFunctionLimitConfig, FunctionLimitConfig>().ReverseMap();
            CreateMap<IniLearnDataConfig, LearnDataConfig>().ReverseMap();
            CreateMap<IniTableConfig, TableConfig>().ReverseMap();
            CreateMap<IniLoginConfig, LoginConfig>().ReverseMap();
            CreateMap<IniGraphicSignetConfig, GraphicSignetConfig>().ReverseMap();
            //CAD相关
            CreateMap<IniCADSetConfig, CADSetConfig>().ReverseMap();
            #endregion
        }
    }
}
