/*
 * Radio-button style converter: the binding parameter carries the integer value of one
 * PrintPageOrient, and the bool tells whether the bound value equals it.
 */
using System;
using System.Windows.Data;
using VeldeVo.ZL.Entity;
using VeldeVo.ZL.Cell.WinCell.Base;

namespace VeldeVo.ZL.GARTEREL.ViewModels
{
    public class PrintPageOrientToBoolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return (int)(PrintPageOrient)value == int.Parse(parameter.ToString());
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var opt = (bool)value;
            if (!opt)
            {
                // A false value gives null rather than an orientation, so only a true value
                // produces the parameter's enum value.
                return null;
            }


            return (PrintPageOrient)int.Parse(parameter.ToString());
        }
    }
}
