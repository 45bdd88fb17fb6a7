/*
 * Holds the soft id and user name of a login session. The parameterless constructor leaves SoftId
 * at 0 and UserName null, and the other constructor sets both.
 */
namespace VeldeVo.CloudCommon.Model
{
    /// <summary>
    /// 用户登录会话信息
    /// </summary>
    public class UserLogInSession
    {
        /// <summary>
        /// 软件Id（OEM号）
        /// </summary>
        public int SoftId{get;set;}
        /// <summary>
        /// 登录用户名（用于查找企业）
        /// </summary>
        public string UserName { get; set; }

        /// <summary>
        /// Declaring the two-argument constructor removes the implicit parameterless one, so this
        /// restores it.
        /// </summary>
        public UserLogInSession(
        )
        {
        }

        public UserLogInSession(
            int softId,
            string userName
        )
        {
            this.SoftId = softId;
            this.UserName = userName;
        }

    }
}
