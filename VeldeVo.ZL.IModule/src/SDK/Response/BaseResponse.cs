/*
 * Base response: IsSuccess is true whenever ErrorMeg is null or empty. ErrorCode never affects it.
 */
namespace VeldeVo.ZL.IModule.SDK.Response
{
    public class BaseResponse
    {
        public bool IsSuccess
        {
            get
            {
                return string.IsNullOrEmpty(this.ErrorMeg);
            }
        }

        public string ErrorMeg { get; set; }

        public string ErrorCode { get; set; }
    }
}
