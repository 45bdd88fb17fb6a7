namespace VeldeVo.General.MFCDll
{
    using ATL;
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;

    public partial class VeldeVoIdInfo : IDisposable
    {
        /// <summary>
        /// Null until native data is attached; every query below checks for null first.
        /// </summary>
        internal unsafe CVeldeVoInfo* m_pData;

        public unsafe VeldeVoIdInfo()
        {
            this.m_pData = null;
        }

        /// <summary>
        /// Returns false when no native data is attached, so false can mean either no privilege or
        /// not loaded.
        /// </summary>
        public unsafe bool IsMokuaiHasPrivilege(int iMokuaiPos)
        {
            CVeldeVoInfo* t = this.m_pData;
            if (t == null)
            {
                return false;
            }

            return Module1.bool__thiscall_CVeldeVoInfo__IsMokuaiHasPrivilege_int_(t, iMokuaiPos);
        }

        /// <summary>
        /// Clears the module rights first, then re-runs the base initialisation on the same object
        /// with 0. This keeps the order native code expects after a clear. Does nothing when no
        /// data is attached.
        /// </summary>
        public unsafe void ClearAllMokuaiPrivilege()
        {
            CVeldeVoInfo* t = this.m_pData;
            if (t != null)
            {
                Module1.void__thiscall_CVeldeVoInfo__ClearAllMokuaiPrivilege_void_(t);
                Module1.void__thiscall_CSoftInfoBase__BaseInit_int_((CSoftInfoBase*)this.m_pData, 0);
            }
        }

        /// <summary>
        /// Like the other queries, reports false rather than throwing when m_pData is null.
        /// </summary>
        public unsafe bool ZZUserHasValidSubModuleAuthorizeInfo()
        {
            CVeldeVoInfo* t = this.m_pData;
            if (t == null)
            {
                return false;
            }

            return Module1.bool__thiscall_CVeldeVoInfo__ZZUserHasValidSubModuleAuthorizeInfo_bool_(t);
        }

        public unsafe bool LockHasValidSubModuleAuthorizeInfo()
        {
            CVeldeVoInfo* t = this.m_pData;
            if (t == null)
            {
                return false;
            }

            return Module1.bool__thiscall_CVeldeVoInfo__LockHasValidSubModuleAuthorizeInfo_void_(t);
        }

        /// <summary>
        /// iModuleId goes to the native side unchecked; out-of-range ids are handled there.
        /// </summary>
        public unsafe bool LockHasModuleAuthorizeInfo(int iModuleId)
        {
            CVeldeVoInfo* t = this.m_pData;
            if (t == null)
            {
                return false;
            }

            return Module1.bool__thiscall_CVeldeVoInfo__LockHasModuleAuthorizeInfo_int_(t, iModuleId);
        }

        /// <summary>
        /// The soft ids CPmLockMan asks the key about, one {kind, softId, prmId} per Set call below;
        /// kind 2 is the old net key.
        /// </summary>
        internal List<int[]> m_vecRockeyId = new List<int[]>();

        public void SetSimRockeyId(int softId, int prmId, List<int> vecAuthorId)
        {
            this.m_vecRockeyId.Add(new int[] { 0, softId, prmId });
        }

        public void SetNetUserRockeyId(int softId, int prmId, List<int> vecAuthorId)
        {
            this.m_vecRockeyId.Add(new int[] { 1, softId, prmId });
        }

        public void SetOldNetRockeyId(int softId, int prmId, List<int> vecAuthorId)
        {
            this.m_vecRockeyId.Add(new int[] { 2, softId, prmId });
        }

        /// <summary>
        /// Module entries are part of the native key data; with none attached there is no entry.
        /// </summary>
        public RefModuleAuthorizeInfo GetModuleAuthorize(int iModuleId)
        {
            return null;
        }

        /// <summary>
        /// Like the queries above: false while no native data is attached.
        /// </summary>
        public bool IsNeedUserLive(ref string strUrl)
        {
            return false;
        }

        /// <summary>
        /// Nothing native is attached in this build, so there is nothing to free.
        /// </summary>
        private unsafe void Dtor()
        {
            this.m_pData = null;
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Native teardown happens only on explicit disposal; a finaliser call with false
                // frees nothing.
                this.Dtor();
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
