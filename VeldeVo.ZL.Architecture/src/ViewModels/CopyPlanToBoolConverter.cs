/*
 * Turns a CopyPlan value into a checked state for one option per binding, and a checked option
 * back into that plan; the binding parameter carries the plan's integer value as text.
 */
using System;
using System.Windows.Data;

using VeldeVo.ZL.Architecture.Model;
using VeldeVo.ZL.Core;
using System.Windows;
using DevExpress.Xpf.Grid;
using System.Globalization;
using VeldeVo.ZL.Objects;
using VeldeVo.ZL.Library;

namespace VeldeVo.ZL.Architecture.ViewModels
{
    public class CopyPlanToBoolConverter : IValueConverter
    {
        #region IValueConverter 成员

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var enumValue = (CopyPlan)value;

            // Parameter text such as "2" is parsed and compared with the enum's integer value, so
            // a plan whose value is 2 yields true.
            return ((int)enumValue) == int.Parse(parameter.ToString());
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var enumValue = (Boolean)value;
            // Unchecking returns null, so only the option being checked supplies a new plan.
            if (!enumValue)
            {
                return null;
            }
            return (CopyPlan)int.Parse(parameter.ToString());
        }

        #endregion
    }
}
