/*
 * Turns a left double-click on a TreeListView into the focused node's AreaModel for a command;
 * other buttons, other sources or no focused node give null.
 */
using DevExpress.Xpf.Grid;
using VeldeVo.ZL.Core.EventArgsConverter;
using VeldeVo.ZL.Entity.Models;
using System.Runtime.CompilerServices;
using System.Windows.Input;

namespace VeldeVo.ZL.GARTEREL.Converter
{
    public class TreeListAreaMouseDoubleClickArgsConverter :
        EventArgsConverterBase<MouseButtonEventArgs, AreaModel>
    {
        #region public methord

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override AreaModel GenericConvert(MouseButtonEventArgs value, object parameter)
        {
            // A null event argument throws at ChangedButton.
            if (value.ChangedButton == MouseButton.Left && value.Source != null)
            {
                TreeListView sourceTextBox;
                // Content is cast with as, so a focused node holding another type also yields
                // null.
                if ((sourceTextBox = value.Source as TreeListView) != null && sourceTextBox.FocusedNode != null)
                {
                    // Reached only when a node has focus.
                    return sourceTextBox.FocusedNode.Content as AreaModel;
                }
            }
            return null;
        }

        #endregion
    }
}
