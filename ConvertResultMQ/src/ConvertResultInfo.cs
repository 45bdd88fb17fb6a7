/*
 * Holds one file's conversion result, carried between processes as string properties of a topic
 * text message.
 */
using System;

namespace ConvertResultMQ
{
    public class ConvertResultInfo
    {
        public Guid FileID { get; set; }
        public Int32 ConvertStatus { get; set; } //MassConvertState枚举值
        public string ConvertReusltDesc { get; set; }
    }
}
