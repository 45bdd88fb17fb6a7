/*
 * Shows a numeric download state as text: the bound int is cast to DownloadStateType and passed to
 * Functions.GetEnumDescription, whose result is displayed.
 */
using VeldeVo.ZL.Bussiness;
using VeldeVo.ZL.Entity.Enum;
using System;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Windows.Data;

namespace VeldeVo.ZL.GARTEREL.Converter
{
    public class BoolToDownloadStateConverter : IValueConverter
    {
        #region public methord

        [MethodImpl(MethodImplOptions.NoInlining)]
        public object Convert(
            object value,
            Type targetType,
            object parameter,
            CultureInfo culture)
        {
            // Requires a boxed int; null throws NullReferenceException and other boxed types, bool
            // included, throw InvalidCastException.
            return ZL.Bussiness.Functions.GetEnumDescription(
                (DownloadStateType)(int)value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public object ConvertBack(
            object value,
            Type targetType,
            object parameter,
            CultureInfo culture)
        {
            // Only source-to-target binding is supported.
            throw new NotImplementedException();
        }

        #endregion
    }
}
