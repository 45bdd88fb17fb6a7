/*
 * Converts a font name string into a WPF FontFamily built from it, and converts a FontFamily back
 * by reading its Source string.
 */
using System;
using System.Windows.Data;
using VeldeVo.ZL.Entity;
using VeldeVo.ZL.Cell.WinCell.Base;
using System.Windows.Media;

namespace VeldeVo.ZL.GARTEREL.ViewModels
{
    public class FontNameToFontFamilyConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return new FontFamily((string)value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Source holds the name the family was built from, so a round trip gives back the
            // original string.
            return ((FontFamily)value).Source;
        }
    }
}
