/*
 * Bridges message bodies and the WM_COPYDATA payload. ParseMessage copies cbData bytes from the
 * received pointer and decodes them. ParseBuffer encodes the current message into newly allocated
 * unmanaged memory. SetMessageType must run before ParseBuffer, because it creates the message
 * that gets encoded.
 */
using System.Runtime.InteropServices;

using VeldeVo.Common.MFCDll;


namespace PMProcessCommLib
{
    public class ProcessStructOpr
    {
        //CopyData :
        //FROM  需要调用解析过程
        //TO 需要调用序列化过程
        protected MessageBobyInfo  m_MessageInfo;
        public MessageBobyInfo messageBodyInfo { get { return m_MessageInfo; } }

        /// <summary>
        /// Returns null when decoding fails. The copy must happen while the message is being
        /// handled, because the sender frees the buffer once SendMessage returns.
        /// </summary>
        public MessageBobyInfo ParseMessage(CopyData copyData)
        {
            byte[] pData = new byte[copyData.cbData];
            Marshal.Copy(copyData.lpData, pData, 0, pData.Length);
            m_MessageInfo = new MessageBobyInfo();
            if (!m_MessageInfo.SerializeFrom(pData))
            {
                return null;
            }

            return m_MessageInfo;
        }

        /// <summary>
        /// The caller owns the AllocHGlobal buffer and must release it with FreeHGlobal, as
        /// SendWinMessage does.
        /// </summary>
        public bool ParseBuffer(ref CopyData copyData)
        {
            if (m_MessageInfo == null)
            {
                return false;
            }
            byte[] pData = null;
            if (!m_MessageInfo.SerializeTo(ref pData))
            {
                return false;
            }
            copyData.lpData = Marshal.AllocHGlobal(pData.Length);
            Marshal.Copy(pData, 0, copyData.lpData, pData.Length);
            copyData.cbData = pData.Length;
            return true;
        }

        public bool SetMessageType(MessageBobyBase.eMessageType messageType)
        {
            m_MessageInfo = new MessageBobyInfo();
            if (!m_MessageInfo.SetMessageType(messageType))
            {
                return false;
            }

            return true;
        }

    }
}
