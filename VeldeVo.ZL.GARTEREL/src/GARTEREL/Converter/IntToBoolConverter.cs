using System;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Windows.Data;

namespace VeldeVo.ZL.GARTEREL.Converter
{
    /// <summary>
    /// Maps an int to a check state against the parameter: "Stakeout" means 0, "Scope" means 1, "2"
    /// and "3" mean themselves.
    /// </summary>
    public class IntToBoolConverter : IValueConverter
    {
        #region public methord

        [MethodImpl(MethodImplOptions.NoInlining)]
        public object Convert(
            object value,
            Type targetType,
            object parameter,
            CultureInfo culture)
        {
            int i = (int)value;
            string p = parameter.ToString();
            switch (p)
            {
                case "Stakeout":
                    return i == 0;
                case "Scope":
                    return i == 1;
                case "2":
                    return i == 2;
                case "3":
                    return i == 3;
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
            // Back-conversion parses the parameter as a number, so "Stakeout" or "Scope" throw
            // here; unchecking gives -1.
            if ((bool)value)
            {
                return System.Convert.ToInt32(parameter);
            }
            return -1;
        }
        #endregion
    }
}
