/*
 * Holds the signed-in cloud user's id, keys and name in one process-wide instance reached through
 * Instance. Reset clears the user fields, and SetIsOtherUserLogined is the only way to change the
 * flag that says another user has logged in.
 */
#region

using System;

#endregion

namespace VeldeVo.ZL.CloudService.Services
{
    /// <summary>
    ///     云端登录类
    /// </summary>
	public class LoginStatus
    {
        private static LoginStatus _instance;

        /// <summary>
        /// 获取登录类实例-单例模式
        /// </summary>
        public static LoginStatus Instance
        {
            get
            {
                if (_instance == null)
                {
                    // Created lazily on first access, and the same instance is returned
                    // afterwards.
                    _instance = new LoginStatus();
                }
                return _instance;
            }
        }

        /// <summary>
        /// 默认构造方法
        /// </summary>
        protected LoginStatus()
        {

        }

        public string UserId { get; set; }

        public string Key { get; set; }

        public string EncryptKey { get; set; }

        public string AppKey { get; set; }

        public string UserName { get; set; }

        /// <summary>
        /// The setter is private, so this flag can only change through SetIsOtherUserLogined.
        /// </summary>
        public bool IsOtherUserLogined { get; private set; }


        /// <summary>
        /// 重置登录信息
        /// </summary>
        public void Reset()
        {
            // AppKey and IsOtherUserLogined are left as they were, so they survive a reset.
            UserId = String.Empty;
            Key = String.Empty;
            EncryptKey = String.Empty;
            UserName = String.Empty;
        }

        public void SetIsOtherUserLogined(bool isOtherUserLogined)
        {
            IsOtherUserLogined = isOtherUserLogined;
        }
    }
}
