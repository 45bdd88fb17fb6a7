/*
 * Wraps one message body and converts it to and from a byte array. The array's first field is the
 * message type as Int32, followed by the body's own fields. The type number picks the concrete
 * body class through BuildMessage, used both when reading and by SetMessageType. messageBody is
 * null until one of them succeeds.
 */
using System;

using VeldeVo.Common.MFCDll;

namespace PMProcessCommLib
{
    public class MessageBobyInfo
    {
        protected MessageBobyBase m_Message;
        public MessageBobyBase messageBody { get {return m_Message; } }
        /// <summary>
        /// An unknown type number leaves messageBody null yet still returns true, so callers must
        /// check messageBody before use.
        /// </summary>
        public bool SerializeFrom(byte[] pData)
        {
            CPmArchiveBase archive = new CPmArchiveBase();
            archive.AddData(pData, pData.Length);
            archive.SeekToStart();
            Int32 iMessageType = 0;
            archive.ReadData(ref iMessageType);
            m_Message = BuildMessage(iMessageType);
            if (m_Message != null)
            {
                if (!m_Message.SerializeFrom(archive))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Returns false when no body is set; otherwise pData is replaced by a new array sized to
        /// the archive's data length.
        /// </summary>
        public bool SerializeTo(ref byte[] pData)
        {
            if (m_Message == null)
            {
                return false;
            }

            CPmArchiveBase archive = new CPmArchiveBase();
            int iMessageType = (int)(m_Message.MessageType);
            archive.AddData(iMessageType);
            if (!m_Message.SerializeTo(ref archive))
            {
                return false;
            }
            pData = new byte[archive.GetDataLen()];
            archive.GetSafePtrData(ref pData);

            return true;
        }

        public bool SetMessageType(MessageBobyBase.eMessageType  eMessageType)
        {
            m_Message = BuildMessage((int)eMessageType);
            if (m_Message == null)
            {
                return false;
            }

            return true;
        }


        /// <summary>
        /// Types 1 to 3 map to the three body classes; 0 (eMSG_ID_NOUSE) and any other value give
        /// null.
        /// </summary>
        protected MessageBobyBase BuildMessage(int iMessageType)
        {
            MessageBobyBase messageBody = null;
            switch ((MessageBobyBase.eMessageType)iMessageType)
            {
                case MessageBobyBase.eMessageType.eMSG_ID_ShakeHand:
                    messageBody = new MessageBobyShakeHand();
                    break;
                case MessageBobyBase.eMessageType.eMSG_ID_ProcessId:
                    messageBody = new MessageBoby_Process();
                    break;
                case MessageBobyBase.eMessageType.eMSG_ID_WorkResult:
                    messageBody = new MessageBoby_WorkResult();
                    break;
                default:
                    return null;
            }

            return messageBody;
        } 

    }
}
