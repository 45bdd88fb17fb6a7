/*
 * Handles the info-store part of the project editor. Store lists are loaded from and saved to XML
 * through one XmlHandle field that is created lazily and shared by both calls. New store entries
 * are built by copying node metadata from a template entry, and entries are converted both ways
 * between the InfoStoreModel view type and the InfoStoreModelInfo XML type. Helpers renumber
 * lists, replace typed Content collections with strings, and compare entry ids with
 * CurrentInfoStoreId.
 */
using System;
using System.Collections.ObjectModel;
using System.Data.Entity.Migrations;
using DevExpress.XtraPrinting.Native;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using VeldeVo.ZL.Authority;
using VeldeVo.ZL.DBSqlite;
using VeldeVo.ZL.Entity.Entities.Project;
using VeldeVo.ZL.Entity.Enum;
using VeldeVo.ZL.Entity.Models;
using VeldeVo.ZL.Entity.Models.Xml;
using VeldeVo.ZL.Service;
using VeldeVo.ZL.GARTEREL.Pack;
using VeldeVo.ZL.Library.XML;

namespace VeldeVo.ZL.GARTEREL.ViewModels
{
    /// <summary>
    /// 项目总体编辑实体
    /// </summary>
    public partial class ProjectGeneralEditorViewModel : ViewModelBase
    {
        //读取信息仓库属性
        private InfoStoreModelList GetInfoStoreModeByXml(string filePath)
        {
            // The handle is built only on the first load or save, using that call's path. Later
            // calls keep it and pass their own path to Parse or Save directly.
            if(xmlHandle==null)
                xmlHandle = new XmlHandle(filePath);
            return xmlHandle.Parse<InfoStoreModelList>(filePath, false);
        }

        private void SaveInfoStoreModeXml(string filePath, InfoStoreModelList storeModelInfo)
        {
            if (xmlHandle == null)
                xmlHandle = new XmlHandle(filePath);
            xmlHandle.Save<InfoStoreModelList>( filePath, storeModelInfo);
        }

        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="infoStoreModels"></param>
        /// <returns></returns>
        public ObservableCollection<InfoStoreModel> SortList(ObservableCollection<InfoStoreModel> infoStoreModels)
        {
            // Each item's OrderId becomes its 1-based position, so three items get 1, 2 and 3. The
            // collection is changed in place and the same instance is returned; an empty list
            // comes back unchanged.
            for (var i = 0; i < infoStoreModels.Count; i++)
            {
                infoStoreModels[i].OrderId = i + 1;
            }
            return infoStoreModels;
        }

        /// <summary>
        /// 创建信息仓库模板
        /// </summary>
        /// <param name="curContent"></param>
        /// <param name="content"></param>
        /// <param name="parentId"></param>
        /// <returns></returns>
        public InfoStoreModel CreateInfoStore(InfoStoreModel curContent, String content,
                                              string parentId)
        {
            // Id and NodeId are fresh GUIDs, so the new entry never shares identity with the
            // template. Content and ParentId come from the arguments, EditMode is Add, and
            // ItemName and OrderId are left at their defaults.
            var infoStoreModel = new InfoStoreModel
                                     {
                                         Id = Guid.NewGuid().ToString(),
                                         Content = content,
                                         NType = curContent.NType,
                                         NodeName = curContent.NodeName,
                                         NLevel = curContent.NLevel,
                                         NodeId = Guid.NewGuid().ToString(),
                                         ParentId = parentId,
                                         ProjectId = curContent.ProjectId,
                                         GridStyle = curContent.GridStyle,
                                         EditMode = EditMode.Add
                                     };
            return infoStoreModel;
        }

        /// <summary>
        /// 实体转Xml类型
        /// </summary>
        /// <param name="curContent"></param>
        /// <returns></returns>
        public InfoStoreModelInfo ConvertTo(InfoStoreModel curContent)
        {
            // The enums are stored as ints for XML. Content is not copied, so only node metadata
            // reaches the XML type.
            var infoStoreModelInfo = new InfoStoreModelInfo
            {
                Id = curContent.Id,
                NType = curContent.NType,
                NodeName = curContent.NodeName,
                NLevel = (int)curContent.NLevel,
                NodeId = curContent.NodeId,
                ParentId = curContent.ParentId,
                ProjectId = curContent.ProjectId,
                GridStyle = (int)curContent.GridStyle,
                EditMode = (int)curContent.EditMode,
                ItemName = curContent.ItemName,
                OrderId = curContent.OrderId
            };

            return infoStoreModelInfo;
        }

        public InfoStoreModel ConvertTo(InfoStoreModelInfo curContent)
        {
            InfoStoreLevel nLevel;
            // The int is turned into a numeric string, and TryParse accepts any such value, even
            // one that matches no named member. The bool result is ignored; on a failed parse the
            // variable would hold the enum's default.
            Enum.TryParse(curContent.NLevel.ToString(), out nLevel);
            GridStyle gridStyle;
            Enum.TryParse(curContent.GridStyle.ToString(), out gridStyle);
            EditMode editMode;
            Enum.TryParse(curContent.EditMode.ToString(), out editMode);

            // This mirrors the XML conversion above. Content is still not set, so a round trip
            // keeps only metadata.
            var infoStoreModel = new InfoStoreModel
                                     {
                                         Id = curContent.Id,
                                         NType = curContent.NType,
                                         NodeName = curContent.NodeName,
                                         NLevel =nLevel,
                                         NodeId = curContent.NodeId,
                                         ParentId = curContent.ParentId,
                                         ProjectId = curContent.ProjectId,
                                         GridStyle = gridStyle,
                                         EditMode = editMode,
                                         ItemName = curContent.ItemName,
                                         OrderId = curContent.OrderId
                                     };

            return infoStoreModel;
        }

        // 转换选中类别
        void ConvertSelectedProjectType(InfoStoreModel n)
        {
            // The direct cast throws InvalidCastException if Content holds any other type. Content
            // is then replaced by the string that the matching ToString helper produces.
            var content = (ObservableCollection<ProjectTypeModel>)n.Content;
            n.Content = ConvertSelectedProjectTypeToString(content);
        }
        // 转换结构类别
        void ConvertStructProjectType(InfoStoreModel n)
        {
            // Same pattern as above, for a collection of StructTypeModel.
            var content = (ObservableCollection<StructTypeModel>)n.Content;
            n.Content = ConvertStructProjectTypeToString(content);
        }
        // 转换信息仓库列表
        void ConvertInfoStoreModel(InfoStoreModel n)
        {
            // Same pattern, for a nested collection of InfoStoreModel.
            var content = (ObservableCollection<InfoStoreModel>)n.Content;
            n.Content = ConvertInfoStoreModelToString(content);
        }

        bool IsEqualInfoStoreId(InfoStoreModel i)
        {
            // Matches by Id against CurrentInfoStoreId, in a form that can be passed as a
            // predicate.
            return i.Id == CurrentInfoStoreId;
        }
        bool IsEqualCompanyInfoStoreId(InfoStoreModel i)
        {
            // Same Id test against CurrentInfoStoreId as IsEqualInfoStoreId.
            return i.Id == CurrentInfoStoreId;
        }
    }
}
