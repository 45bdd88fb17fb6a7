/*
 * Turns a left double-click on a ListBoxEdit into the selected PositionModel for a command, or
 * null when the click does not qualify.
 */
using DevExpress.Xpf.Editors;
using VeldeVo.ZL.Core.EventArgsConverter;
using VeldeVo.ZL.Entity.Models;
using System.Runtime.CompilerServices;
using System.Windows.Input;

namespace VeldeVo.ZL.GARTEREL.Converter
{
    public class ListBoxEditPositionMouseDoubleClickArgsConverter :
        EventArgsConverterBase<MouseButtonEventArgs, PositionModel>
    {
        #region public methord

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override PositionModel GenericConvert(MouseButtonEventArgs value, object parameter)
        {
            if (value.ChangedButton == MouseButton.Left && value.Source != null)
            {
                ListBoxEdit sourceTextBox;
                // The DataContext check lets only clicks on an item's element count;
                // OriginalSource must be a FrameworkElement or the cast throws.
                if ((sourceTextBox = value.Source as ListBoxEdit) != null && 
                    ((System.Windows.FrameworkElement)value.OriginalSource).DataContext is PositionModel)
                {
                    PositionModel model;
                    // The result is the list's SelectedItem, not the clicked element's
                    // DataContext.
                    return model = sourceTextBox.SelectedItem as PositionModel;
                }
            }
            return null;
        }

        #endregion
    }
}
