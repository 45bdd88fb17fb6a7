/*
 * Event data holding an integer play state and the time it applied.
 */
using System;

namespace VeldeVo.TORMEZO.Old.HoopsShow.Common
{
    public class HoopsAnmPlayStateChangedEventArgs : EventArgs
    {
        public int PlayState { get; set; }

        public DateTime PlayDate { get; set; }
    }
}
