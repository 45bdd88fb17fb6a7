/*
 * Event data naming a clicked object by its object ID and floor ID.
 */
using System;

namespace VeldeVo.TORMEZO.Old.HoopsShow.Common
{
    public class HoopsClickLabelEventArgs : EventArgs
    {
        public int ObjID { get; set; }
        public int FloorID { get; set; }
    }
}
