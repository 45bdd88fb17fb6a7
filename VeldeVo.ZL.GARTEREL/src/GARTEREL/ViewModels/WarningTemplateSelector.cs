/*
 * Chooses between two warning templates when the bound item is a bool.
 */
using System.Windows;
using System.Windows.Controls;

namespace VeldeVo.ZL.GARTEREL.ViewModels
{
    internal class WarningTemplateSelector : DataTemplateSelector
    {
        public DataTemplate NoLockWarningTemplate { get; set; }

        public DataTemplate NoModuleWarningTemplate { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            if (item is bool)
            {
                bool b = (bool)item;

                // False selects the no-lock template and true the no-module template; a non-bool
                // item, including null, falls through to the base selector.
                return b == false ? NoLockWarningTemplate : NoModuleWarningTemplate;
            }

            return base.SelectTemplate(item, container);
        }
    }
}
