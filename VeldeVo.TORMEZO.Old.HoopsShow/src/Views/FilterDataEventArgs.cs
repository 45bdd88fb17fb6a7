/*
 * Routed-event arguments carrying two integer sequences, Components and FloorIds; both stay null
 * until the code raising the event assigns them.
 */
using System.Collections.Generic;
using System.Windows;

namespace VeldeVo.TORMEZO.Old.HoopsShow.Views
{
    public class FilterDataEventArgs : RoutedEventArgs
    {
        public FilterDataEventArgs(RoutedEvent routedEvent, object source) : base(routedEvent, source) { }

        public IEnumerable<int> Components { get; set; }

        public IEnumerable<int> FloorIds { get; set; }
    }
}
