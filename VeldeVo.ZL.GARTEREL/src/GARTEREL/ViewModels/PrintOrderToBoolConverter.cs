/*
 * Converts a PrintOrder to a checkbox-style bool that is true only for Free, and converts a bool
 * back to Free or ExistPage.
 */
using System;
using System.Windows.Data;
using VeldeVo.ZL.Entity;
using VeldeVo.ZL.Cell.WinCell.Base;

namespace VeldeVo.ZL.GARTEREL.ViewModels
{
    public class PrintOrderToBoolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is PrintOrder)
            {

                var val = (PrintOrder)value;
                return val == PrintOrder.Free;
            }
            // Anything that is not a PrintOrder, including null, reads as false.
            return false;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is bool)
            {
                return (bool)value ? PrintOrder.Free : PrintOrder.ExistPage;
            }
            // Input that is not a bool falls back to ExistPage, the same value that false gives.
            return PrintOrder.ExistPage;
        }
    }
}
