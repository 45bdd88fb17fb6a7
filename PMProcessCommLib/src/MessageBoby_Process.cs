/*
 * Progress body: after the work id it carries an integer progress value and a text stored as a
 * GB2312 byte count plus bytes.
 */
using System;
using VeldeVo.Common.MFCDll;
namespace PMProcessCommLib
{
    public class MessageBoby_Process : MessageBobyBase
    {
        public int posId { get; set; }
        public string PosInfo { get; set; }

        public MessageBoby_Process()
        {
            m_MessageType = eMessageType.eMSG_ID_ProcessId;
        }


        /// <summary>
        /// The read order mirrors SerializeTo; a text length outside the valid range yields an
        /// empty PosInfo rather than a failure.
        /// </summary>
        public override bool SerializeFrom(CPmArchiveBase archive)
        {
            base.SerializeFrom(archive);
            int pos = -1;
            archive.ReadData(ref pos);
            posId = pos;

            string sPosInfo = string.Empty;
            GetGb2312Data(archive, ref sPosInfo);
            PosInfo = sPosInfo;

            return true;
        }


        /// <summary>
        /// PosInfo must be set before sending, because encoding a null string throws.
        /// </summary>
        public override bool SerializeTo(ref CPmArchiveBase archive)
        {
            base.SerializeTo(ref archive);
            archive.AddData(posId);
            SetGb2312Data(archive, PosInfo);

            return true;
        }

        public override string ToString()
        {
            String str = base.ToString();

            return String.Format("{0:s},进度情况:{1:d},进度信息:{2:s}",str, this.posId, this.PosInfo);
        }
    }
}
