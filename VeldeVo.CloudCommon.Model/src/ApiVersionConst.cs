/*
 * A const, so compiled callers embed the value; rebuild them after changing it.
 */
namespace VeldeVo.CloudCommon.Model
{
    public class ApiVersionConst
    {
        /// <summary>
        /// 当前计算服务器内核版本
        /// </summary>
        public const int CurrentVersion = 2;
    }
}
