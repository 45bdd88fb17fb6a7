/*
 * Routed-event arguments carrying a string sequence, EntObjs, which stays null until the raiser
 * assigns it.
 */
using System.Collections.Generic;
using System.Windows;

namespace VeldeVo.TORMEZO.Old.HoopsShow.Views
{
    public class SelectDataEventArgs : RoutedEventArgs
    {
        public SelectDataEventArgs(RoutedEvent routedEvent, object source) : base(routedEvent, source) { }

        public IEnumerable<string> EntObjs { get; set; }
    }
}
