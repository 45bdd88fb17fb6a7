/*
 * Holds the current user's login details in one lazily created, process-wide instance whose
 * properties any caller can read or overwrite.
 */
using System;
using System.Runtime.CompilerServices;

namespace VeldeVo.ZL.Authority
{
    public class UserInfomation
    {
        private static UserInfomation _instance;
        private static readonly object Lock = new object();
        private UserInfomation()
        {
            // Everything starts unset: null strings, and default(DateTime) for LoginTime, so that
            // value means no login time has been assigned.
            UserId = null;
            PassWord = null;
            AccessToken = null;
            LoginTime = new DateTime();
        }

        public String UserId { get; set; }

        public String PassWord { get; set; }

        /// <summary>
        /// 即Access_Token
        /// </summary>
        public String AccessToken { get; set; }

        /// <summary>
        /// 登录的时间.
        /// </summary>
        public DateTime LoginTime { get; set; }

        public static UserInfomation Instance
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Only creation is locked; reads and writes of the properties are not
                // synchronised.
                if (_instance == null)
                {
                    lock (Lock)
                    {
                        if (_instance == null)
                        {
                            _instance = new UserInfomation();
                        }
                    }
                }
                return _instance;
            }
        }
    }
}
