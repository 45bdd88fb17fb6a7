/*
 * Plays a half-second sweep on the label whenever its bound content is updated, sliding both
 * gradient stops of the mask brush from offset 0 to 1 together.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace VeldeVo.TORMEZO.HoopsShow.View
{
    /// <summary>
    /// HoopsAnmViewToolBar.xaml 的交互逻辑
    /// </summary>
    public partial class HoopsAnmViewToolBar : Window
    {
        public HoopsAnmViewToolBar()
        {
            InitializeComponent();
        }

        private void Label_TargetUpdated(object sender, DataTransferEventArgs e)
        {
            // Null content ends the handler early, so clearing the label starts no sweep.
            if ((sender as Label).Content == null)
            {
                return;
            }

            DoubleAnimation blackStopAnimation = new DoubleAnimation();
            DoubleAnimation transparentStopAnimation = new DoubleAnimation();
            blackStopAnimation.From = 0;
            transparentStopAnimation.From = 0;
            blackStopAnimation.To = 1;
            transparentStopAnimation.To = 1;
            Duration d = new Duration(TimeSpan.FromMilliseconds(500));
            blackStopAnimation.Duration = d;
            transparentStopAnimation.Duration = d;

            // BeginAnimation replaces any animation already running on each stop, so a fresh
            // update restarts the sweep from offset 0.
            mask.GradientStops[0].BeginAnimation(GradientStop.OffsetProperty, blackStopAnimation);
            mask.GradientStops[1].BeginAnimation(GradientStop.OffsetProperty, transparentStopAnimation);
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
        }

    }
}
