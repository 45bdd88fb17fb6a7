/*
 * Turns a null check into a visibility value. A non-null value counts as true and null as false,
 * and that bool is then converted by BoolToVisibilityConverter.
 */
using System;
using System.Globalization;
using System.Text;using System.Runtime.CompilerServices;


namespace VeldeVo.ZL.Core.EventArgsConverter
{
    public class AntiObjectNullToVisibilityConverter : BoolToVisibilityConverter
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The same targetType, parameter and culture are forwarded, so any parameter the base
            // converter accepts works here too.
            return base.Convert(value != null, targetType, parameter, culture);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
public override object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
