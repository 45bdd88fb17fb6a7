/*
 * Tells whether an option matches the bound setting by comparing the value's text with the name
 * given as parameter; it only works source to target.
 */
using System;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Windows.Data;

namespace VeldeVo.ZL.GARTEREL.Converter
{
    public class TableConfigConverter : IValueConverter
    {
        #region public methord

        [MethodImpl(MethodImplOptions.NoInlining)]
        public object Convert(
            object value,
            Type targetType,
            object parameter,
            CultureInfo culture)
        {
            // Both parameter and value must be non-null, or ToString throws; an unlisted parameter
            // gives false. Example: parameter "Yes" with value "Yes" gives true, with value "No"
            // false.
            switch (parameter.ToString())
            {
                case "BindSite":
                    return value.ToString() == "BindSite";
                case "BindTeam":
                    return value.ToString() == "BindTeam";
                case "Yes":
                    return value.ToString() == "Yes";
                case "No":
                    return value.ToString() == "No";
                case "YJT":
                    return value.ToString() == "YJT";
                case "NOT":
                    return value.ToString() == "NOT";
                case "Construct":
                    return value.ToString() == "Construct";
                case "His":
                    return value.ToString() == "His";
                case "Transaction":
                    return value.ToString() == "Transaction";
                case "Foundation":
                    return value.ToString() == "Foundation";
                case "Floating":
                    return value.ToString() == "Floating";
                case "Abnormality":
                    return value.ToString() == "Abnormality";
                // These three compare against the name with "Value" appended: parameter "Remarks"
                // is true for value "RemarksValue" but false for "Remarks"; the cases above
                // compare against the parameter text itself.
                case "Remarks":
                    return value.ToString() == "RemarksValue";
                case "OtherFirst":
                    return value.ToString() == "OtherFirstValue";
                case "OtherSecond":
                    return value.ToString() == "OtherSecondValue";
                default:
                    return false;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public object ConvertBack(
            object value,
            Type targetType,
            object parameter,
            CultureInfo culture)
        {
            // Binding back is not supported, so these options can only display the setting.
            throw new NotImplementedException();
        }

        #endregion
    }
}
