/*
 * Maps an int property to a set of check options: Convert compares the value with the number named
 * by the parameter, "Stakeout" as 0, "Scope" as 1, "2" and "3" as themselves, and ConvertBack
 * writes that number when an option is checked.
 */
using System;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Windows.Data;

namespace VeldeVo.ZL.GARTEREL.Converter
{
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
            // The value must be a boxed int and the parameter non-null, or the cast and ToString
            // throw.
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
                // Any other parameter, such as "4", gives false.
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
            // A checked box gives the parameter's number, named as in Convert; an unchecked one
            // leaves the source to the box of the group that is checked.
            if ((bool)value)
            {
                switch (parameter.ToString())
                {
                    case "Stakeout":
                        return 0;
                    case "Scope":
                        return 1;
                }
                // Remaining parameters are parsed as numbers, so "2" gives 2; a non-numeric one
                // throws FormatException.
                return System.Convert.ToInt32(parameter);
            }
            return Binding.DoNothing;
        }
        #endregion
    }
}
