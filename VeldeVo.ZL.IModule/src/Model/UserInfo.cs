/*
 * Data holder carrying only a user name string.
 */
namespace VeldeVo.ZL.IModule.Model
{
    public class UserInfo
    {
        public string UserName { get; set; }
    }
}
