/*
 * Converts between a float font size and the matching entry of FontSizesModalFactory.DefaultList,
 * so a list selection can bind to a numeric size.
 */
using System;
using System.Windows.Data;
using VeldeVo.ZL.Entity;
using VeldeVo.ZL.Entity.Models;
using VeldeVo.ZL.Cell.WinCell.Base;

namespace VeldeVo.ZL.GARTEREL.ViewModels
{
    public class FontSizeToFontSizeModelConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            foreach (var item in FontSizesModalFactory.DefaultList)
            {
                // Uses exact float equality, so a size that is not in the list gives null.
                if (item.Value == (float)value)
                {
                    return item;
                }
            }
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return (value as FontSizesModal).Value;
        }
    }
}
