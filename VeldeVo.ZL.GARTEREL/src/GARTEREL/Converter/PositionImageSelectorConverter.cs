/*
 * Supplies tree-list node icons: each row's PositionModel.TypeId is passed to
 * Functions.GetNodeImgeByTypeId and the image it returns is shown.
 */
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.TreeList;
using VeldeVo.ZL.Entity.Enum;
using VeldeVo.ZL.Entity.Models;
using VeldeVo.ZL.GARTEREL.Pack.TreeListOper;
using System;
using System.Runtime.CompilerServices;
using System.Windows.Media;

namespace VeldeVo.ZL.GARTEREL.Converter
{
    public class PositionImageSelectorConverter:TreeListNodeImageSelector
    {
        #region public methord

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override ImageSource Select(TreeListRowData rowData)
        {
            PositionModel nodeModel = rowData.Row as PositionModel;
            if (nodeModel == null)
            {
                // Rows of any other type, or null rows, get no image.
                return null;
            }
            return Functions.GetNodeImgeByTypeId(nodeModel.TypeId);            
        }
        #endregion
    }
}
