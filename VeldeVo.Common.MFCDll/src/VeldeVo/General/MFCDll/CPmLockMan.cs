/*
 * Answers module-privilege and login questions by forwarding each call to the manager that
 * getKRMan returns. Every HasModulePrivilege overload funnels into the five-argument
 * HasModulePrivilegeCommon, differing only in the isOldNet flag, with bFlag always true.
 * CheckHasRockey and DoShowRockeyInfo reach the same manager through Module1 pointer calls
 * instead. Release, Dtor and Dispose(true) each call the same Module1 release routine.
 */
namespace VeldeVo.General.MFCDll
{
    using ATL;
    using System;
    using System.Runtime.CompilerServices;

    public partial class CPmLockMan : IDisposable
    {
        private static CPmLockMan kInstance;
        private int m_iReadCount;

        public CPmLockMan()
        {
            this.m_iReadCount = 0;
        }

        private void Dtor()
        {
            Module1.void__cdecl_CPmLockMan__Release_void_();
        }

        public static CPmLockMan Instance()
        {
            if (CPmLockMan.kInstance == null)
            {
                CPmLockMan.kInstance = new CPmLockMan();
            }
            return CPmLockMan.kInstance;
        }

        /// <summary>
        /// Runs the native release routine and then drops the static reference, so the next
        /// Instance call builds a new object; objects already handed out are not disposed.
        /// </summary>
        public static void Release()
        {
            Module1.void__cdecl_CPmLockMan__Release_void_();
            CPmLockMan.kInstance = null;
        }

        public bool HasModulePrivilege(int softId, int moduleId, int areaId)
        {
            return this.HasModulePrivilegeCommon(softId, moduleId, areaId, false, true);
        }

        public bool HasModulePrivilegeOldNetDog(int softId, int moduleId, int areaId)
        {
            return this.HasModulePrivilegeCommon(softId, moduleId, areaId, true, true);
        }

        public bool HasModulePrivilegeCommon(int softId, int moduleId, int areaId, bool isOldNet)
        {
            return this.HasModulePrivilegeCommon(softId, moduleId, areaId, isOldNet, true);
        }

        /// <summary>
        /// This and the members below ask the key reader (getKRMan).
        /// </summary>
        public bool HasModulePrivilegeCommon(int softId, int moduleId, int areaId, bool isOldNet, bool bFlag)
        {
            return PMKernelRockey.CPMKernelRockeyManager.getKRMan().HasModulePrivilege(softId, moduleId, areaId, isOldNet, bFlag);
        }

        //按软件标识信息里设置的每个标识询问加密锁
        public bool HasModulePrivilege(VeldeVoIdInfo info)
        {
            // Tries each stored {kind, softId, prmId} triple in the order the Set calls added them
            // and stops at the first one the manager accepts, always with area 0. For example,
            // {0,10,3} then {2,10,5} asks (10,3,0,false) and, only if that fails, (10,5,0,true).
            // An empty list returns false.
            foreach (int[] id in info.m_vecRockeyId)
            {
                if (this.HasModulePrivilegeCommon(id[1], id[2], 0, id[0] == 2))
                    return true;
            }
            return false;
        }

        public bool CheckLoginRockey(string strUserId, string strToken, VeldeVoIdInfo info, string strUserName)
        {
            return PMKernelRockey.CPMKernelRockeyManager.getKRMan().CheckLoginRockey(strUserId, strToken, strUserName);
        }

        public bool CheckLoginComponentIdRockey(int softId, int moduleId, string strUserId, string strToken, string strCompanyId, ref string strResult)
        {
            // strResult goes by ref, so whatever the manager writes to it reaches the caller.
            return PMKernelRockey.CPMKernelRockeyManager.getKRMan().CheckLoginComponentIdRockey(softId, moduleId, strUserId, strToken, strCompanyId, ref strResult);
        }

        public bool TryUpdateLock()
        {
            return PMKernelRockey.CPMKernelRockeyManager.getKRMan().TryUpdateLock();
        }

        public int GetRockeyType()
        {
            return PMKernelRockey.CPMKernelRockeyManager.getKRMan().GetRockeyType();
        }

        public string GetRockeyName()
        {
            return PMKernelRockey.CPMKernelRockeyManager.getKRMan().GetRockeyName();
        }

        public unsafe int CheckHasRockey()
        {
            // Takes the manager as a raw pointer from Module1 and calls the native method on it,
            // returning its int unchanged.
            CPMKernelRockeyManager* t = Module1.CPMKernelRockeyManager_ptr__cdecl_getKRMan_void_();
            return Module1.int__thiscall_CPMKernelRockeyManager__CheckHasRockey_void_(t);
        }

        public unsafe int DoShowRockeyInfo()
        {
            CPMKernelRockeyManager* t = Module1.CPMKernelRockeyManager_ptr__cdecl_getKRMan_void_();
            return Module1.int__thiscall_CPMKernelRockeyManager__DoShowRockeyInfo_void_(t);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Disposing only runs the native release; unlike Release it leaves kInstance set, so
            // Instance keeps returning this object.
            if (disposing)
            {
                Module1.void__cdecl_CPmLockMan__Release_void_();
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
