/*
 * Supplies node icons for two DevExpress tree lists through TreeListNodeImageSelector subclasses
 * that differ only in the row type they accept, ArchitectureCatalogModel or CatalogTreeModel. Each
 * one casts the bound row and checks its TypeId against seven TreeNodeType values. For those seven
 * it asks Functions.GetNodeImgeByTypeId for the image, and for every other row it returns null.
 */
using DevExpress.Xpf.Grid;
using VeldeVo.ZL.Architecture.Model;
using VeldeVo.ZL.GARTEREL.Pack.TreeListOper;
using System;
using System.Windows.Media;

namespace VeldeVo.ZL.Architecture.Converter
{
    /// <summary>
    /// 根据节点类型选择树节点图标
    /// </summary>
    public class ImageSelectorConverter : TreeListNodeImageSelector
    {
        public override ImageSource Select(DevExpress.Xpf.Grid.TreeList.TreeListRowData rowData)
        {
            // The as cast yields null for rows of any other class, so such rows fall into the null
            // return below instead of throwing.
            ArchitectureCatalogModel model = rowData.Row as ArchitectureCatalogModel;
            if (model == null)
            {
                return null;
            }

            // Only these seven node types get an icon and any other TypeId returns null, so a new
            // node type needs a case here and in the matching check of
            // SelectImageSelectorConverter.
            if (model.TypeId == (int)TreeNodeType.Project
                                || model.TypeId == (int)TreeNodeType.UnitProject
                                || model.TypeId == (int)TreeNodeType.SubUnitProject
                                || model.TypeId == (int)TreeNodeType.Section
                                || model.TypeId == (int)TreeNodeType.SubSection
                                || model.TypeId == (int)TreeNodeType.Subentry
                                || model.TypeId == (int)TreeNodeType.InspectionLot)
            {
                return VeldeVo.ZL.GARTEREL.Pack.TreeListOper.Functions.GetNodeImgeByTypeId(model.TypeId);
            }

            return null;
        }
    }

    /// <summary>
    /// 根据节点类型选择树节点图标
    /// </summary>
    public class SelectImageSelectorConverter : TreeListNodeImageSelector
    {
        public override ImageSource Select(DevExpress.Xpf.Grid.TreeList.TreeListRowData rowData)
        {
            // Same logic as ImageSelectorConverter.Select, applied to CatalogTreeModel rows.
            CatalogTreeModel model = rowData.Row as CatalogTreeModel;
            if (model == null)
            {
                return null;
            }

            if (model.TypeId == (int)TreeNodeType.Project
                                || model.TypeId == (int)TreeNodeType.UnitProject
                                || model.TypeId == (int)TreeNodeType.SubUnitProject
                                || model.TypeId == (int)TreeNodeType.Section
                                || model.TypeId == (int)TreeNodeType.SubSection
                                || model.TypeId == (int)TreeNodeType.Subentry
                                || model.TypeId == (int)TreeNodeType.InspectionLot)
            {
                return VeldeVo.ZL.GARTEREL.Pack.TreeListOper.Functions.GetNodeImgeByTypeId(model.TypeId);
            }

            return null;
        }
    }
}
