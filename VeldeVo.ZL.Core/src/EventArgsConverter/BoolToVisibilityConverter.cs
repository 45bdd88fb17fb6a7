/*
 * WPF value converter that turns a bool into a Visibility: true and null become Visible, and false
 * becomes Collapsed or Hidden depending on CollapseWhenInvisible. ConvertBack returns true only
 * for Visible or null.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Runtime.CompilerServices;

namespace VeldeVo.ZL.Core.EventArgsConverter
{
    [ValueConversion(typeof(bool), typeof(Visibility))]
    public class BoolToVisibilityConverter:IValueConverter
    {
        private bool _collapseWhenInvisible;

        /// <summary>
        /// The parameterless constructor picks Collapsed for false, so hidden elements take up no
        /// layout space.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public BoolToVisibilityConverter():this(true)
        {
            
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public BoolToVisibilityConverter(bool collapsewhenInvisible)
        {
            CollapseWhenInvisible = collapsewhenInvisible;
        }

        public bool CollapseWhenInvisible
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return _collapseWhenInvisible;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set{
                _collapseWhenInvisible = value;
            }
        }

        /// <summary>
        /// Worked out on each read, so a change to CollapseWhenInvisible takes effect on the next
        /// conversion.
        /// </summary>
        public Visibility FalseVisible
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return CollapseWhenInvisible ? Visibility.Collapsed : Visibility.Hidden; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Any non-null value that is not a bool throws InvalidCastException at the cast below.
            if (value == null)
                return Visibility.Visible;
            return (bool)value ? Visibility.Visible : this.FalseVisible;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
                return true;
            // Hidden and Collapsed both map back to false.
            return (Visibility)value == Visibility.Visible;
        }
    }
}
