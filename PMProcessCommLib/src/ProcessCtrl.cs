/*
 * Host side of the link. It writes its window handle, process id, work directory and work id to
 * the ProcessInfo section, starts the worker, and blocks on a semaphore until SetClientInfo
 * records the handshake or the timeout passes. CheckProcessIsOK counts polls and fails once the
 * worker has exited or after enough checks. KillMainProcess ends the worker. CopyData is the
 * WM_COPYDATA payload shared with the worker side.
 */
using System;

namespace PMProcessCommLib
{
    public class ProcessCtrl
    {
        protected System.Diagnostics.Process Process;
        protected int HasCheckCount;
        /// <summary>
        /// The semaphore starts at 0 with a maximum of 1, so WaitOne blocks until SetClientInfo
        /// releases it.
        /// </summary>
        protected System.Threading.Semaphore Sem = new System.Threading.Semaphore(0, 1);

        protected bool  HasShakeHand;
        protected string LastError = "";
         
        protected int ClientProcessId=-1;
        protected int ClientHwnd = -1;

        /// <summary>
        /// The settings are written before the worker starts so they exist when it reads them. The
        /// worker looks for a "/PMStart:" argument, otherwise Comm.ini in its work directory. The
        /// method returns false if no handshake arrived within iShakeTimeOut milliseconds.
        /// </summary>
        public bool StartProcess(long iWorkId ,int iHWnd, string sExePath,string sWorkDir,string sStartParam,string sIniPath, int iShakeTimeOut = 10000)
        {
           System.Diagnostics.ProcessStartInfo startInfo = new System.Diagnostics.ProcessStartInfo();

           Common.WritePrivateProfileString("ProcessInfo", "HWND", iHWnd.ToString(), sIniPath);
           Common.WritePrivateProfileString("ProcessInfo", "ProcessId", System.Diagnostics.Process.GetCurrentProcess().Id.ToString(), sIniPath);
           Common.WritePrivateProfileString("ProcessInfo", "WorkDir", sWorkDir, sIniPath);
           Common.WritePrivateProfileString("ProcessInfo", "WorkId", iWorkId.ToString(), sIniPath);


           startInfo.FileName = sExePath;
           startInfo.Arguments = sStartParam;
           Process = System.Diagnostics.Process.Start(startInfo);
           
           //WaitForShackHand	
           Sem.WaitOne(iShakeTimeOut);
           // The WaitOne result is ignored; HasShakeHand alone decides.
           return HasShakeHand;
        }

        public bool KillMainProcess()
        {
            try
            {
                if (Process != null)
                {
                    if (!Process.HasExited)
                    {
                        Process.Kill();
                    }
                }
            }
            catch (Exception e)
            {
                VeldeVo.Log.PmLog.Instance.Error(this.GetType(), "Exception in KillMainProcess,Message:{0}", e);
            }
            

            return true;
        }


        /// <summary>
        /// Requires StartProcess first, since Process is dereferenced. The counter only grows here:
        /// calls 1 to 21 return true while the count runs 0 to 20, and the 22nd returns false.
        /// </summary>
        public bool CheckProcessIsOK()
        {
            if (Process.HasExited)
            {
                LastError = "握手超时！";
                return false;
            }

            if (HasCheckCount > 20)
            {
                LastError = "对方服务进程未响应20次";
                return false;
            }
            HasCheckCount += 1;
            
            return true;
        }

        /// <summary>
        /// The flag is set before Release so StartProcess sees true when it wakes. With a maximum
        /// count of 1, a second Release before any wait throws SemaphoreFullException.
        /// </summary>
        public bool SetClientInfo(int iClientProcessId, int iClientHWnd)
        {
            ClientProcessId = iClientProcessId;
            ClientHwnd = iClientHWnd;
            HasShakeHand = true;
            Sem.Release();
            
            return true;
        }

    }

    /// <summary>
    /// Laid out like the COPYDATASTRUCT that WM_COPYDATA expects: a pointer-sized first field, the
    /// byte count, then the data pointer. The sender here leaves the first field zero.
    /// </summary>
    public struct CopyData
    {
        public IntPtr hwnd;
        public int cbData;
        public IntPtr lpData;
    }
}
