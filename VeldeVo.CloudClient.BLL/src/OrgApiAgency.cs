using System.Net.Http;
using VeldeVo.Common.Extension;
using VeldeVo.CloudClient.Model;
using VeldeVo.CloudCommon.Model;

namespace VeldeVo.CloudClient.BLL
{
    /// <summary>
    /// <see cref="mOrg"/>组织机构服务类。
    /// </summary>
    public class OrgApiAgency : WebApiAgencyBase
    {
        /// <summary>
        /// 获取列表数据
        /// </summary>
        /// <param name="model">组织结构信息</param>
        /// <returns>结果集</returns>
        protected internal static mResult<mOrgExt> GetList(mOrgExt model)
        {
            var url = "Org?" + model.SerToUrlParam();
            return GetRemoteSource<mResult<mOrgExt>, mOrgExt>(url, HttpMethod.Get);
        }
        /// <summary>
        /// 删除信息。
        /// <example>
        /// 如：
        ///     mOrg mOrg = new mOrg { departmentId =178481, coid = 0, cono = 3 };
        /// </example>
        /// </summary>
        /// <param name="mOrg">组织结构信息</param>
        /// <returns>操作结果</returns>
        protected internal static mResult<string> DeleteEntity(mOrg mOrg)
        {
            // Identifies the unit by department id, coid and cono in the query string; the DELETE
            // has no body.
            return GetRemoteSource<mResult<string>, mOrgExt>(
                $"Org/?id={mOrg.departmentId}&coid={mOrg.coid}&cono={mOrg.cono}"
                , HttpMethod.Delete);
        }
        /// <summary>
        /// 修改信息
        /// </summary>
        /// <param name="mOrg">组织结构信息</param>
        /// <returns>操作结果</returns>
        protected internal static mResult<mOrg> UpdateEntity(mOrg mOrg)
        {
            // Updating sends the whole mOrg entity as the PUT body; adding POSTs it to the same
            // Org route.
            return GetRemoteSource<mResult<mOrg>, mOrg>("Org"
                , HttpMethod.Put,
                mOrg);

        }

        /// <summary>
        /// 添加数据
        /// </summary>
        /// <param name="model">组织结构信息</param>
        /// <returns>操作结果</returns>
        protected internal static mResult<mOrg> AddEntity(mOrg model)
        {
            return GetRemoteSource<mResult<mOrg>, mOrg>("Org", HttpMethod.Post, model);
        }


    }
}
