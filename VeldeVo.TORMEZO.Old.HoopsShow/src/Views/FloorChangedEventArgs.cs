/*
 * Routed-event arguments carrying one integer FloorID, which is zero unless the raiser assigns it.
 */
using System.Windows;

namespace VeldeVo.TORMEZO.Old.HoopsShow.Views
{
    public class FloorChangedEventArgs : RoutedEventArgs
    {
        public int FloorID { get; set; }

        public FloorChangedEventArgs(RoutedEvent routedEvent, object source) : base(routedEvent, source) { }
    }
}
