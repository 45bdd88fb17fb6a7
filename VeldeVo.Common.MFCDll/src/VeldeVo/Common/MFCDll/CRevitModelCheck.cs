/*
 * Decides which licensed modules are available by asking CPmLockMan about two software-identity
 * records, a new one and an old one. Instance keeps one cached checker for Hi-BIM and one for the
 * standalone lock, and runs DoCheckPmRevit when each is created. That check sets the module flags
 * and which identity matched. Later queries try the new record first and fall back to the old one.
 * CheckNetUser stores a user name that DoSensorsLogin then reports to the analytics service.
 * Release drops both cached checkers and frees the lock manager and analytics.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using VeldeVo.General.MFCDll;
namespace VeldeVo.Common.MFCDll
{
    public partial class CRevitModelCheck : IDisposable
    {
        /// <summary>
        /// Cached checker for isHiBIM true; kHorseInstance below is the one for false.
        /// </summary>
        static private CRevitModelCheck kInstance = null;
        static private CRevitModelCheck kHorseInstance = null;
        /// <summary>
        /// Reset to 0 whenever either cached checker is created.
        /// </summary>
        static private int kCount = 0;

        private bool m_bHasModel;   //模型精细化模块
        private bool m_bHasOptimization; //铜杆线材排布和Excel排布
        private bool m_bHasMepCal;   //设备管道计算书
        private bool m_bIsHiBIM;     //是否是Hi-BIM算量/BIM审查
        private bool m_bIsNetTester;     //可以在线登录平台账号

        private bool m_bIsNewSoftId;     //VeldeVoIdInfo
        private bool m_bIsOldSoftId;     //Hi-BIM算量 有匹配信息
        private string m_strConfigIniFile;
        private int m_nRockeyMode;//CS运行模式，共享锁还是单机锁

        private VeldeVoIdInfo m_HiBimSoftInfo;//Hi-BIM算量信息(软识别证件信息),读加密锁
        private VeldeVoIdInfo m_HiBimSoftInfoNew;//新的PmSoftIdInfo 软件标识信息,读加密锁
        private string m_strVersion;//版本信息
        private string m_strSoftName;//Hi-BIM算量信息(软识别证件信息)
        private string m_strUserName;
        private bool m_bIsInitSensors;//是否初始化神策

        /// <summary>
        /// Native object freed in Dispose1 by destructing and then deleting it.
        /// </summary>
        private unsafe CCollectDWGInfo2Server* m_pDwgInfo = null;//收集CAD版本号信息

        /// <summary>
        /// 析构函数，所有对象在使用完毕前必须调用。
        /// </summary>
        private void  Dispose1()
        {
            unsafe
            {
                CCollectDWGInfo2Server* pwndelete  = m_pDwgInfo;
                if (pwndelete != null)
                {
                    CCollectDWGInfo2Server.op_Destruct(pwndelete);
	                CCollectDWGInfo2Server.op_Delete(pwndelete);
                }
            }
        }
        #region !构造函数
        private CRevitModelCheck(bool isHiBIM)
        {
            m_bIsHiBIM = isHiBIM;
            //DoCheckPmRevit和HasSoftModulePrivilege都要用到新旧两个软件标识信息
            m_HiBimSoftInfo = new VeldeVoIdInfo();
            m_HiBimSoftInfoNew = new VeldeVoIdInfo();
        }

        /// <summary>
        /// Creates the requested checker on first use and caches it even when its check fails.
        /// Later calls return the cached object without checking again.
        /// </summary>
        public static CRevitModelCheck Instance(bool isHiBIM)
        {
            if(isHiBIM) {
	            if(kInstance == null) {
		            if(kInstance!=null && kInstance.m_bHasModel && kInstance.m_bIsNetTester)
		            {
			            return kInstance;
		            }
		            kInstance = new CRevitModelCheck(isHiBIM);
                    kCount = 0;
                    kInstance.DoCheckPmRevit();
	            }
		
                return kInstance;
        	}
	        else
	        { 
		        //新增加一个单机锁的识别锁
		        if(kHorseInstance == null) {
			        if(kHorseInstance!=null && kHorseInstance.m_bHasModel && kHorseInstance.m_bIsNetTester)
			        {
				        return kHorseInstance;
			        }
			        kHorseInstance = new CRevitModelCheck(false);
                    kCount = 0;
			        kHorseInstance.DoCheckPmRevit();
		        }
                return kHorseInstance;
            }
        }
        /// <summary>
        /// 增加一个接口方便释放加密锁的函数
        /// </summary>
        public static void Release()
        {
            CPmLockMan.Release();
            kInstance = null;
            kHorseInstance = null;
            CSensorsAnalyticsExe.Release();
        }
        
        //设置为空
        public static void SetNull()
        {
            kInstance = null;
            kHorseInstance = null;
        }
        #endregion

        #region !手动添加函数
		//函数获取是否有Revit模块的权限(申请模块唯一索引)
        public bool HasLock()
        {
            //目前是没有加密锁都不回登陆Revit进程和CAD进程
	        if(m_bHasModel ==false)
		        DoCheckPmRevit();
            
	        bool bRet;
	        if(m_bHasModel)
		        bRet = true;
	        else
	        {
		        bRet = false;
	        }
            
	        if(bRet==true) {
		        m_bIsNetTester = false;
            }
	        return bRet;
        }

        /// <summary>
        /// Uses the new record when the last DoCheckPmRevit marked it valid, and the old record
        /// otherwise.
        /// </summary>
        public bool LockHasValidSubModuleAuthorizeInfo()
        {
            if (m_bIsNewSoftId)
                return m_HiBimSoftInfoNew.LockHasValidSubModuleAuthorizeInfo();
            else
                return m_HiBimSoftInfo.LockHasValidSubModuleAuthorizeInfo();
        }

        //Hi-BIM算量/BIM审计有匹配信息
        public bool LockHasModuleAuthorizeInfo(int iModuleId)
        {
            if (m_HiBimSoftInfoNew != null)
            {
                if (m_HiBimSoftInfoNew.LockHasModuleAuthorizeInfo(iModuleId))
                    return true;
            }
            return m_HiBimSoftInfo.LockHasModuleAuthorizeInfo(iModuleId);
        }

        /// <summary>
        /// Clears the three module flags without setting them again, then clears the privileges on
        /// both records. It then tries CheckLoginRockey on each record, falling back to
        /// ZZUserHasValidSubModuleAuthorizeInfo. The old record's login check always runs, even
        /// when the new record already matched. If any of these four succeeds, it stores the user
        /// name and returns true.
        /// </summary>
        public bool CheckNetUser(string strUserName, string strUserId, string strToken)
        {
            m_bHasModel = false;   //模型精细化模块
            m_bHasOptimization = false; //铜杆线材排布和Excel排布
            m_bHasMepCal = false;   //设备管道计算书
            bool bRet1 = false;
            //先匹配新信息,匹配不中再匹配旧信息

            if (m_HiBimSoftInfoNew != null)
            {
                m_HiBimSoftInfoNew.ClearAllMokuaiPrivilege();
                if (CPmLockMan.Instance().CheckLoginRockey(strUserId, strToken, m_HiBimSoftInfoNew, strUserName))
                    bRet1 = true;
                else if (m_HiBimSoftInfoNew.ZZUserHasValidSubModuleAuthorizeInfo())
                    bRet1 = true;
            }
            m_HiBimSoftInfo.ClearAllMokuaiPrivilege();
            if (!CPmLockMan.Instance().CheckLoginRockey(strUserId, strToken, m_HiBimSoftInfo, strUserName) && !m_HiBimSoftInfo.ZZUserHasValidSubModuleAuthorizeInfo() && !bRet1)
                return false;
	        else
	        {
		        m_strUserName = strUserName;

		        return true;
	        }
        }
        //检测账号是否有远程登录权限
        public bool CheckCompanyFamily(string strUserId, string strToken, string strCompanyId, ref string strResult)
        {
            return CPmLockMan.Instance().CheckLoginComponentIdRockey(339, 100, strUserId, strToken, strCompanyId, ref strResult);
        }
        //使用PmSoftIdInfo计算
        public bool HasModulePrivilege(int moduleId, ref int auType, ref string strMsg)
        {
            // Tries the new record first. If that is false, auType and strMsg come from the old
            // record's lookup when it finds the module.
            if (HasSoftModulePrivilege(m_HiBimSoftInfoNew, moduleId, ref auType, ref strMsg))
                return true;
            return HasSoftModulePrivilege(m_HiBimSoftInfo, moduleId, ref auType, ref strMsg);
        }
        
        //是否需要加载连续登录时间
        public bool IsNeedUserLive(ref string strUrl)
        {
            return m_HiBimSoftInfo.IsNeedUserLive(ref strUrl);
        }

        //try update permission from license
        public bool TryUpdateLock()
        {
	        bool bRet = CPmLockMan.Instance().TryUpdateLock();
            return bRet;
        }


        //Sensors 初始化，防止多次初始化
        public bool DoSensorsLogin()
        {
	        // After one success, later calls return true at once. A failure leaves the flag false,
	        // so the next call tries again. With a name stored by CheckNetUser it reports lock
	        // type 9 and that name; otherwise it reports the lock's own type and name.
	        if(m_bIsInitSensors)
		        return true;

            int nRockType;
            String strUserName;
            nRockType = CPmLockMan.Instance().GetRockeyType();
	        if(m_strUserName == null)//Revit进程不需要传入用户名称(主要为了方便用户使用数据)
                strUserName = CPmLockMan.Instance().GetRockeyName();
	        else
	        {
		        //CAD/CASS进程由输入用户名称没有加密锁
		        nRockType = 9;
		        strUserName = m_strUserName;
	        }
            
            bool bRet = CSensorsAnalyticsExe.DoSensorsLogin(nRockType, strUserName, m_strSoftName, m_strVersion);
	        m_bIsInitSensors = bRet;
	        return bRet;
        }

        //统计某个Command发送出去, 如 "Command", "Command2"
        public bool StatisticsCommand(String strCommand, String strParam)
        {
	        //这个地方先检测是否使能神策，保证有加密锁进程可以使用!
	        DoSensorsLogin();
	        // Logs in on demand. If login has never succeeded, nothing is sent.
	        if(!m_bIsInitSensors)
		        return false;
            return CSensorsAnalyticsExe.DoCommand(strCommand, strParam);
        }

        //弹出加密狗信息框
        public bool DoShowRockeyInfo()
        {
            // Any nonzero native result counts as true.
            return 0 != CPmLockMan.Instance().DoShowRockeyInfo();//观察加密狗,进程退出才释放
        }

        //函数获取是否有Revit模块的权限(申请模块唯一索引)
        public bool DoCheckPmRevit()
        {
	        //目前是没有加密锁都不回登陆Revit进程和CAD进程
	        m_bHasModel = false;   //模型精细化模块
	        m_bHasOptimization = false; //铜杆线材排布和Excel排布
	        m_bHasMepCal = false;   //设备管道计算书
	        //先检测软件标识信息,软件标识信息检测失败再检测旧信息
            m_HiBimSoftInfo.ClearAllMokuaiPrivilege();
	        m_bIsNewSoftId = false;//新
	        m_bIsOldSoftId = false;//老

            if (m_HiBimSoftInfoNew != null)
	        {
                m_HiBimSoftInfoNew.ClearAllMokuaiPrivilege();
                if (CPmLockMan.Instance().HasModulePrivilege(m_HiBimSoftInfoNew))
                    m_bIsNewSoftId = true;
                else
                    m_bIsNewSoftId = m_HiBimSoftInfoNew.LockHasValidSubModuleAuthorizeInfo();
	        }

            if (CPmLockMan.Instance().HasModulePrivilege(m_HiBimSoftInfo))
            {
                m_bIsOldSoftId = true;
            }
	        else
	        {
		        //检测共享的资源识别证
		        if (m_bIsHiBIM)
		        {
                    // A throwaway record filled with fixed ids; only the lock's answer for it is
                    // kept.
                    VeldeVoIdInfo m_ShareHiBimSoftInfo = new VeldeVoIdInfo();

                    int oldnetid = 122;
                    int iPRMId = 100;//参考Hi-BIM算量

                    List<int> vecAuthorId = new List<int>();
                    m_ShareHiBimSoftInfo.SetSimRockeyId(oldnetid, iPRMId, vecAuthorId);

                    List<int> vecnetAuthorId1 = new List<int>();
                    m_ShareHiBimSoftInfo.SetNetUserRockeyId(oldnetid, iPRMId,vecnetAuthorId1);

                    List<int> vecOldAuthorId = new List<int>();
                    m_ShareHiBimSoftInfo.SetOldNetRockeyId(29, 15,vecOldAuthorId);
                 
                    if (CPmLockMan.Instance().HasModulePrivilege(m_ShareHiBimSoftInfo))
                    {
                        m_bIsOldSoftId = true;
                    }
                    else if (!m_bIsNewSoftId)
                    {
                        return false;
                    }
		        }
		        else
		        {
                    if (!this.LockHasValidSubModuleAuthorizeInfo())
			        {
				        if(!m_bIsNewSoftId)
					        return false;
			        }
                    else
                        m_bIsOldSoftId = true;
		        }
	        }

	        // Both branches below set all three module flags to true, so any successful check
	        // grants every module.
	        m_bHasModel = true;
	        if(m_bIsNetTester)
	        {
                m_bHasOptimization = true;
                m_bHasMepCal = true;
	        }
	        else
	        {
		        m_bHasModel = true;
		        m_bHasOptimization = true;
		        m_bHasMepCal = true;
	        }
	        return true;
        }

        //另外一个模块是否具有权限，是否在用或者可用
        private bool HasSoftModulePrivilege(VeldeVoIdInfo pHiBimSoftInfo, int moduleId, ref int auType, ref string strMsg)
        {
            // Looks the module up in the given record, falling back to the new record. If neither
            // has it, the method returns false and leaves auType and strMsg untouched. Otherwise
            // auType receives the status even when that status does not allow use.
            RefModuleAuthorizeInfo pCodeMokuai = pHiBimSoftInfo.GetModuleAuthorize(moduleId);
            if (pCodeMokuai == null)
            {
                pCodeMokuai = m_HiBimSoftInfoNew.GetModuleAuthorize(moduleId);
                if (pCodeMokuai == null)
                    return false;
            }

            //状态为1、2、4时表示可以使用
            int auStatus;
            bool canUse = false;
            auStatus = pCodeMokuai.Authorize_status;
            auType = auStatus;
            switch (auStatus)
            {
                case 1:
                case 2:
                case 4:
                    canUse = true;
                    break;
                default:
                    break;
            }
            strMsg = pCodeMokuai.Message;

            return canUse;
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                Dispose1();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

		#endregion
    }
}
