/*
 * Event data for a menu command: the chosen MenuType entry and the object and floor IDs it
 * targets.
 */
using VeldeVo.TORMEZO.Old.HoopsShow.WinMessages;
using System;

namespace VeldeVo.TORMEZO.Old.HoopsShow.Common
{
    /// <summary>
    /// 菜单事件时携带参数的类
    /// </summary>
    public class HoopsMenuCommandEventArgs:EventArgs
    {
        public MenuType Menu { get; set; }
        public int ObjID { get; set; }
        public int FloorID { get; set; }
    }
}
