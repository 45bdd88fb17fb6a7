/*
 * Maps a bool binding value to visibility: true shows the element, and false collapses it so it
 * takes no layout space. Converting back is not supported.
 */
using System;
using System.Windows;

namespace VeldeVo.ZL.GARTEREL.ViewModels
{
    public class BoolToShowImageConverter : System.Windows.Data.IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Unboxing needs a boxed bool, so null or any other type throws here.
            var val = (bool)value;
            if (val) return Visibility.Visible;
            return Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
