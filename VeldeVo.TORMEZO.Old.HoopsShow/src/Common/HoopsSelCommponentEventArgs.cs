/*
 * Event data for a component selection: string lists of object and floor IDs plus an enumerable of
 * entity info strings.
 */
using System;
using System.Collections.Generic;

namespace VeldeVo.TORMEZO.Old.HoopsShow.Common
{
    /// <summary>
    /// HOOPS控件中选定构件时信息发送给对话框的的参数类
    /// </summary>
    public class HoopsSelCommponentEventArgs:EventArgs
    {
        public List<string> ComObjIDs { get; set; }
        public List<string> FloorIDs { get; set; }

        public IEnumerable<string> EntInfos { get; set; }
    }
}
