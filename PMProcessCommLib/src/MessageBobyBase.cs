/*
 * Base of every message body. It holds the work id and message type and writes the work id as the
 * first body field after the type. It also offers helpers that store a string as an int byte count
 * followed by GB2312 bytes. Subclasses call the base serialization first and then handle their own
 * fields in the same order on both sides.
 */
using System;
using System.Text;

using VeldeVo.Common.MFCDll;

namespace PMProcessCommLib
{
    public class MessageBobyBase
    {
        /// <summary>
        /// Stays -1 until SendWinMessage stamps it.
        /// </summary>
        protected int m_iSimWorkId = -1;
        public int SimWorkId { get { return m_iSimWorkId; } set { m_iSimWorkId = value; } }



        /// <summary>
        /// The numeric values (1 to 3 for the used types) are what goes on the wire, so reordering
        /// members changes the protocol.
        /// </summary>
        public enum eMessageType
        {
            eMSG_ID_NOUSE = 0,
            eMSG_ID_ShakeHand, //握手
            eMSG_ID_ProcessId, //进度条
            eMSG_ID_WorkResult,//最后工作的结果
        }

        protected MessageBobyBase.eMessageType m_MessageType;
        public MessageBobyBase.eMessageType MessageType
        {
            get { return m_MessageType; }
            set { m_MessageType = value; }
        }

        public virtual bool SerializeFrom(CPmArchiveBase archive)
        {
            archive.ReadData(ref m_iSimWorkId);
            return true;
        }

        public virtual bool SerializeTo(ref CPmArchiveBase archive)
        {
            archive.AddData(m_iSimWorkId);
            return true;
        }

        public override string ToString()
        {
            return string.Format("工作编号:{0:d},类型:{1:s}", this.SimWorkId, this.MessageType.ToString());
        }


        /// <summary>
        /// content must be non-null on entry even though it is overwritten.
        /// </summary>
        public void GetGb2312Data(CPmArchiveBase archive, ref string content)
        {
            if (content == null)
            {
                throw new ArgumentNullException("字符串为空");
            }
            int Count = 0;
            archive.ReadData(ref Count);

            // A negative count or one above the archive's data length yields an empty string and
            // reads no bytes.
            if (Count < 0 || Count > archive.GetDataLen())
            {
                content = string.Empty;
                return;
            }

            byte[] data = new byte[Count];
            archive.ReadData(data, (uint)Count);

            Encoding coding = Encoding.GetEncoding("gb2312");

            content = coding.GetString(data);
        }

        /// <summary>
        /// The prefix is the byte count, not the character count, and GetSafe data matches what
        /// GetGb2312Data expects to read.
        /// </summary>
        public void SetGb2312Data(CPmArchiveBase outArchive, string content)
        {
            byte[] outStr = Encoding.GetEncoding("gb2312").GetBytes(content);
            outArchive.AddData(outStr.Length);
            outArchive.AddData(outStr, outStr.Length);
        }

    }
}
