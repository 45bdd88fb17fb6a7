/*
 * Worker side of the link. It finds the settings file and reads the host's window handle, process
 * id and work id from its ProcessInfo section. It then sends a handshake carrying this process's
 * id and the given window handle. DoClientProcess must run before SendWinMessage or
 * SendResultInfo, because both use the CalProcessInfo it builds. Each message is serialized by
 * ProcessStructOpr into unmanaged memory, sent to the host window with WM_COPYDATA, and freed
 * afterwards.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;

namespace PMProcessCommLib
{
    public class ClientProcessCtrl
    {
        protected CalProcessInfo m_CalProcessInfo;
        protected int m_iClientHWnd;

        private const int WM_COPYDATA = 0x004A;
        [DllImport("User32.dll")]
        static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, ref CopyData lParam);

        /// <summary>
        /// Takes the first argument containing "/PMStart:", removes only that marker and every
        /// double quote, and keeps the rest. For example, /PMStart:"C:\w\c.ini" gives C:\w\c.ini.
        /// Without such an argument it falls back to Comm.ini in sWorkDir. It always returns true.
        /// </summary>
        public bool GetCommIniPath(string sWorkDir, ref string sComIniPath)
        {
            foreach (var strParam in Environment.GetCommandLineArgs())
            {
                int i = strParam.IndexOf("/PMStart:");
                if (i >= 0)
                {
                    sComIniPath = strParam.Remove(i, "/PMStart:".Length);
                    sComIniPath = sComIniPath.Replace("\"", "");
                    return true;
                }
            }
            sComIniPath = System.IO.Path.Combine(sWorkDir, "Comm.ini");

            return true;
        }
        public bool DoClientProcess(string sWorkDir, int iClientHWnd)
        {

            m_iClientHWnd = iClientHWnd;
            string sIniPath = "";
            if (!GetCommIniPath(sWorkDir, ref sIniPath))
            {
                return false;
            }

            StringBuilder sHWnd = new StringBuilder(100);
            StringBuilder sProcessId = new StringBuilder(100);
            StringBuilder sWorkDirTmp = new StringBuilder(1000);
            StringBuilder sWorkId = new StringBuilder(100);

            //读取配置文件
            Common.GetPrivateProfileString("ProcessInfo", "HWND", "error", sHWnd, 100, sIniPath);
            Common.GetPrivateProfileString("ProcessInfo", "ProcessId", "error", sProcessId, 100, sIniPath);
            Common.GetPrivateProfileString("ProcessInfo", "WorkDir", "error", sWorkDirTmp, 1000, sIniPath);
            Common.GetPrivateProfileString("ProcessInfo", "WorkId", "error", sWorkId, 100, sIniPath);

            // A missing file or key yields the default "error", which TryParse rejects, leaving
            // the value at 0.
            int iProcessId = 0;
            int.TryParse(sProcessId.ToString(), out iProcessId);
            int iProcessHWnd = 0;
            int.TryParse(sHWnd.ToString(), out iProcessHWnd);
            int iWorkId = 0;
            int.TryParse(sWorkId.ToString(), out iWorkId);


            m_CalProcessInfo = new CalProcessInfo();
            m_CalProcessInfo.ProcessId = iProcessId;
            m_CalProcessInfo.ProcessHWnd = iProcessHWnd;
            m_CalProcessInfo.WorkId = iWorkId;


            // The result depends only on building the handshake message; whether the host accepted
            // the message is not checked.
            return DoShakeHand();
        }

        public void SendWinMessage(ProcessStructOpr processStructOpr)
        {
            //赋值工作号
            processStructOpr.messageBodyInfo.messageBody.SimWorkId = m_CalProcessInfo.WorkId;
            //发送
            CopyData copyData = new CopyData();
            processStructOpr.ParseBuffer(ref copyData);
            // SendMessage does not return until the target window has handled WM_COPYDATA, so the
            // buffer can be freed right after.
            SendMessage(new IntPtr(m_CalProcessInfo.ProcessHWnd), WM_COPYDATA, 0, ref copyData);
            // lpData stays zero when ParseBuffer fails, so only a buffer that was actually
            // allocated is freed.
            if (copyData.lpData != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(copyData.lpData);
            }

        }
        private bool DoShakeHand()
        {
            ProcessStructOpr processStructOpr = new ProcessStructOpr();
            if (!processStructOpr.SetMessageType(MessageBobyBase.eMessageType.eMSG_ID_ShakeHand))
            {
                return false;
            }
            // The cast holds because SetMessageType built a MessageBobyShakeHand for this type.
            MessageBobyShakeHand messageBoby = (MessageBobyShakeHand)processStructOpr.messageBodyInfo.messageBody;

            messageBoby.ProcessId = System.Diagnostics.Process.GetCurrentProcess().Id;
            messageBoby.HWnd = m_iClientHWnd;

            SendWinMessage(processStructOpr);
            return true;
        }

        /// <summary>
        /// Sends the final result code and text; it returns false only if the message body cannot
        /// be built.
        /// </summary>
        public bool SendResultInfo(int iResult, string sResult)
        {
            ProcessStructOpr processStructOpr = new ProcessStructOpr();
            if (!processStructOpr.SetMessageType(MessageBobyBase.eMessageType.eMSG_ID_WorkResult))
            {
                return false;
            }
            MessageBoby_WorkResult messageBoby = (MessageBoby_WorkResult)processStructOpr.messageBodyInfo.messageBody;

            messageBoby.result = iResult;
            messageBoby.resultInfo = sResult;

            SendWinMessage(processStructOpr);
            return true;
        }
    }
}
