/*
 * Handshake body carrying the sender's process id and window handle after the base work id.
 * Reading and writing keep the same order: work id, process id, handle.
 */
using System;

using VeldeVo.Common.MFCDll;

namespace PMProcessCommLib
{
    public class MessageBobyShakeHand : MessageBobyBase
    {
        public int ProcessId { get; set; }
        public int HWnd { get; set; }

        public MessageBobyShakeHand()
        {
            m_MessageType = eMessageType.eMSG_ID_ShakeHand;
        }


        /// <summary>
        /// The field order must mirror SerializeTo exactly, since the archive has no field tags.
        /// </summary>
        public override bool SerializeFrom(CPmArchiveBase archive)
        {
            base.SerializeFrom(archive);
            int iPos = -1;
            archive.ReadData(ref iPos);
            ProcessId = iPos;

            int iPort = -1;
            archive.ReadData(ref iPort);
            HWnd = iPort;

            return true;
        }


        /// <summary>
        /// The base call writes the work id first; the reader expects it there.
        /// </summary>
        public override bool SerializeTo(ref CPmArchiveBase archive)
        {
            base.SerializeTo(ref archive);
            archive.AddData(ProcessId);
            archive.AddData(HWnd);
            return true;
        }

        public override string ToString()
        {
            String  str = base.ToString();

            return string.Format("{0:s},进程ID:{1:d},窗口句柄:{2:d}",str, this.ProcessId,this.HWnd);
        }
    }
}
