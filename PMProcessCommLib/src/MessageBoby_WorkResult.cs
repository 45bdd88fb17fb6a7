/*
 * Final-result body: after the work id it carries an integer result code and a GB2312 text, stored
 * as a byte count plus bytes.
 */
using System;

using VeldeVo.Common.MFCDll;

namespace PMProcessCommLib
{
    public class MessageBoby_WorkResult: MessageBobyBase
    {
        public int result { get; set; }
        public string resultInfo { get; set; }

        public MessageBoby_WorkResult()
        {
            m_MessageType = eMessageType.eMSG_ID_WorkResult;
        }


        /// <summary>
        /// The read order mirrors SerializeTo; a text length outside the valid range yields an
        /// empty resultInfo.
        /// </summary>
        public override bool SerializeFrom(CPmArchiveBase archive)
        {
            base.SerializeFrom(archive);
            int  iResult = -1;
            archive.ReadData(ref iResult);
            result = iResult;

            string sResultInfo = string.Empty;
            GetGb2312Data(archive, ref sResultInfo);
            resultInfo = sResultInfo;

            return true;
        }


        /// <summary>
        /// resultInfo must be non-null, because encoding a null string throws; SendResultInfo
        /// passes its string straight in.
        /// </summary>
        public override bool SerializeTo(ref CPmArchiveBase archive)
        {
            base.SerializeTo(ref archive);
            archive.AddData(result);
            SetGb2312Data(archive, resultInfo);
            return true;
        }

        public override string ToString()
        {
            String str = base.ToString();

            return String.Format("{0:s},完成情况:{1:d},完成信息:{2:s}",str, this.result, this.resultInfo);
        }
    }
}
