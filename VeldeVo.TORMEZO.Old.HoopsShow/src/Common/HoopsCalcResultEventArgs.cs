/*
 * Event data carrying a list of calculated segment result items from the message layer.
 */
using VeldeVo.TORMEZO.Old.HoopsShow.WinMessages;
using System;
using System.Collections.Generic;

namespace VeldeVo.TORMEZO.Old.HoopsShow.Common
{
    public class HoopsCalcResultEventArgs:EventArgs
    {
        public List<MessageBodyCalcSegmentResultItem> RecList { get; set; }
    }
}
