/*
 * Passes the row of a focused-row change to a command as a TemplateTreeNode, or null when the row
 * is of another type.
 */
using DevExpress.Xpf.Grid;
using VeldeVo.ZL.Core.EventArgsConverter;
using VeldeVo.ZL.Service.TreeListOper;
using System.Runtime.CompilerServices;

namespace VeldeVo.ZL.GARTEREL.Converter
{
    public class TreeListTemplateFocusedNodeChangedEventArgsConverter :
        EventArgsConverterBase<FocusedRowHandleChangedEventArgs, TemplateTreeNode>
    {
        #region public methord

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override TemplateTreeNode GenericConvert(
            FocusedRowHandleChangedEventArgs value,
            object parameter)
        {
            // The null check covers only the event argument; a null RowData still throws
            // NullReferenceException.
            return value?.RowData.Row as TemplateTreeNode;
        }

        #endregion
    }
}
