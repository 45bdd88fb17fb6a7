/*
 * Picks an icon for a numeric download state: 1 maps to Variable.Resources.DownloadImage, 0 to
 * UndownloadImage, and every other value to UnUpdatedImage.
 */
using VeldeVo.ZL.Entity.Constant;
using System;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Windows.Data;

namespace VeldeVo.ZL.GARTEREL.Converter
{
    public class BoolToDownloadStateImageConverter : IValueConverter
    {
        #region public methord

        [MethodImpl(MethodImplOptions.NoInlining)]
        public object Convert(
            object value,
            Type targetType,
            object parameter,
            CultureInfo culture)
        {
            // The bound value must be a boxed int; null or any other boxed type throws here.
            int downloadState = (int)value;            
            if (downloadState == 1)
            {
                return Variable.Resources.DownloadImage;
            }
            if (downloadState == 0)
            {
                return Variable.Resources.UndownloadImage;
            }
            // Any state other than 0 or 1, such as 2 or -1, falls through to this image.
            return Variable.Resources.UnUpdatedImage;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public object ConvertBack(
            object value,
            Type targetType,
            object parameter,
            CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
