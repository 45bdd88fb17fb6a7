/*
 * Lets a group of options share one DataSourceType property: Convert returns true for the option
 * whose parameter equals the bound value, and ConvertBack writes that parameter back.
 */
using VeldeVo.ZL.Entity.Enum;
using System;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Windows.Data;

namespace VeldeVo.ZL.GARTEREL.Converter
{
    public class DataSourceTypeToBoolConverter : IValueConverter
    {
        #region public methord

        [MethodImpl(MethodImplOptions.NoInlining)]
        public object Convert(
            object value,
            Type targetType,
            object parameter,
            CultureInfo culture)
        {            
            // A null value or parameter yields false; otherwise both must be boxed DataSourceType
            // values, so a plain string parameter throws InvalidCastException.
            if (value != null && parameter != null)
            {
                return ((DataSourceType)value == (DataSourceType)parameter); 
            }
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public object ConvertBack(
            object value,
            Type targetType,
            object parameter,
            CultureInfo culture)
        {
            // Checking an option stores its parameter as the source value.
            if (value != null && (bool)value)
            {
                return parameter;
            }
            // An unchecked option leaves the source to the option of the group that is checked.
            return Binding.DoNothing;
        }

        #endregion
    }
}
