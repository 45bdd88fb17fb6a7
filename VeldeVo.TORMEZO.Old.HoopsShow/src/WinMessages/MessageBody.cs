/*
 * Message body types form a hierarchy of plain property holders with no behavior. Every body
 * inherits a ProtocelId and a length from MessageBodyBase, and command bodies add a CommandID
 * through MessageBodyCommandBase. The segment result nests a list of items, and each item holds
 * its own list of segment and percent pairs. Nothing here sets or checks any value.
 */
using System;
using System.Collections.Generic;

namespace VeldeVo.TORMEZO.Old.HoopsShow.WinMessages
{
    public class MessageBodyBase
    {
        public ProtocelId MsgId { get; set; }
        public int MsgLength { get; set; }
    }

    public class MessageBodyCalcSegmentResult : MessageBodyBase
    {
        public int RecNum { get; set; }
        /// <summary>
        /// RecNum is kept separately from this list, and nothing here keeps the two equal; the list
        /// stays null until assigned.
        /// </summary>
        public List<MessageBodyCalcSegmentResultItem> RecList { get; set; }
    }

    public class MessageBodyCalcSegmentResultItem
    {
        public int FloorId { get; set; }
        public int ComType { get; set; }
        public int ComId { get; set; }
        public string ObjId { get; set; }
        public int CalcCount { get; set; }
        public List<MessageBodyCalcSegmentResultValue> ValueList { get; set; }
    }

    public class MessageBodyCalcSegmentResultValue
    {
        public string Segment { get; set; }
        public double Percent { get; set; }
    }

    /// <summary>
    /// It can derive from MessageBodyCommandBase even though that class is declared further down,
    /// because declaration order within a namespace does not matter in C#.
    /// </summary>
    public class MessageBodyCaturePlay : MessageBodyCommandBase
    {
        public string CurTime { get; set; }
    }

    public class MessageBodyCommandBase : MessageBodyBase
    {
        public int CommandID { get; set; }
    }

    public class MessageBodyMenuCommad : MessageBodyCommandBase
    {
        public MenuType Menu { get; set; }
        public int ObjID { get; set; }
        public int FloorID { get; set; }
    }

    public class MessageBodyProgress : MessageBodyBase
    {
        public int TotalProgress { get; set; }
        public int CurrProgress { get; set; }
        public string Info { get; set; }
    }

    public class MessageBodySelectEnt : MessageBodyCommandBase
    {
        public string ComObjs { get; set; }
    }

    public class MessageBodyShake : MessageBodyBase
    {
        /// <summary>
        /// An IntPtr's width follows the process bitness: 4 bytes in a 32-bit process and 8 in a
        /// 64-bit one.
        /// </summary>
        public IntPtr HoopsHandle { get; set; }
        public int ProcessId { get; set; }
    }

    public class MessageBodyShowEntAttribute : MessageBodyCommandBase
    {
        public int ObjID { get; set; }
        public int FloorID { get; set; }
    }

    public class MessageBodyShowEntLabel : MessageBodyCommandBase
    {
        public int ObjID { get; set; }
        public int FloorID { get; set; }
    }

    public class MessageBodySynOrbitCommand : MessageBodyCommandBase
    {
        public string CommandLine { get; set; }
    }


}
