/*
 * Event data giving the object ID and floor ID of a double-clicked component.
 */
using System;

namespace VeldeVo.TORMEZO.Old.HoopsShow.Common
{
    /// <summary>
    /// 双击构件后的信息发送出去给界面的参数类
    /// </summary>
    public class HoopsDoubleClickEventArgs:EventArgs
    {
        public int ObjID { get; set; }
        public int FloorID { get; set; }
    }
}
