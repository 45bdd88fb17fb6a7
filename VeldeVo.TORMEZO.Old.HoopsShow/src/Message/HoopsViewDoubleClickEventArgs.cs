/*
 * Event data for a double-click, holding object and floor IDs and a list of string pairs that
 * stays null until assigned.
 */
using System;
using System.Collections.Generic;

namespace VeldeVo.TORMEZO.Old.HoopsShow.Message
{
    public class HoopsViewDoubleClickEventArgs : EventArgs
    {
        public int ObjID { get; set; }

        public int FloorID { get; set; }

        public List<Tuple<string, string>> ComEntParams { get; set; }
    }
}
