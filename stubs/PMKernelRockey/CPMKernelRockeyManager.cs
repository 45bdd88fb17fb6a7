// Stand-in for the USB key (dongle) reader: no key is ever present, so every check answers no key / no privilege.
namespace PMKernelRockey
{
    /// <summary>
    /// The key manager CPmLockMan asks; one per process, as getKRMan gives it.
    /// </summary>
    public class CPMKernelRockeyManager
    {
        private static readonly CPMKernelRockeyManager kMan = new CPMKernelRockeyManager();

        public static CPMKernelRockeyManager getKRMan()
        {
            return kMan;
        }

        //0: no key plugged in
        public int CheckHasRockey()
        {
            return 0;
        }

        //no key, so no key information to show
        public int DoShowRockeyInfo()
        {
            return 0;
        }

        public bool HasModulePrivilege(int softId, int moduleId, int areaId, bool isOldNet, bool bFlag)
        {
            return false;
        }

        public bool CheckLoginRockey(string strUserId, string strToken, string strUserName)
        {
            return false;
        }

        public bool CheckLoginComponentIdRockey(int softId, int moduleId, string strUserId, string strToken, string strCompanyId, ref string strResult)
        {
            strResult = "no key";
            return false;
        }

        public bool TryUpdateLock()
        {
            return false;
        }

        //0: no key type
        public int GetRockeyType()
        {
            return 0;
        }

        public string GetRockeyName()
        {
            return string.Empty;
        }

        public void Release()
        {
        }
    }
}
