/*
 * Wraps OrgApiAgency calls that list, add, update and delete organization units for a company.
 * Each method catches any exception, logs it through PmLog and returns an empty list or a result
 * whose Msg holds the exception text, so nothing is thrown to callers. Callers reach it through
 * the static Instance.
 */
using System;
using System.Collections.Generic;
using VeldeVo.Common.Extension;
using System.Linq;
using VeldeVo.CloudClient.Model;
using VeldeVo.CloudCommon.Model;
using VeldeVo.Log;

namespace VeldeVo.CloudClient.BLL
{
    public sealed class OrzBll
    {
        public static readonly OrzBll Instance = new OrzBll();

        /// <summary>
        /// 通过 当前 用户公司 查找 租户的 组织机构 列表
        /// </summary>
        /// <param name="u">当前用户所属公司</param>
        public List<ManagementOrz> GetOrzList(mUserCompany u)
        {
            try
            {
                mOrgExt model = new mOrgExt();
                // Only one GetList call is made, with a page size of 1000, and no further pages
                // are requested.
                model.PageSize = 1000;
                model.coid = u.coid;
                model.cono = u.cono;
                // Keeps only units whose status is Normal, converts each to ManagementOrz and
                // sorts ascending by orderNum.
                return (from x in OrgApiAgency.GetList(model).Items
                    where x.status == ZZDepartmentStatus.Normal
                    select x.Cast<ManagementOrz>()).OrderBy(x => x.orderNum).ToList();
            }
            catch (Exception e)
            {
                PmLog.Instance.Error(GetType(), e);
                // On failure callers get an empty list, which looks the same as a company with no
                // units.
                return new List<ManagementOrz>();
            }
        }

        public mResult<mOrg> AddEntity(ManagementOrz model)
        {
            try
            {
                mOrg mod = model;
                mod.orderNum = model.orderNum;
                return OrgApiAgency.AddEntity(mod);
            }
            catch(Exception ex)
            {
                PmLog.Instance.Error(GetType(),ex);
                // Only Msg is set here; the other result fields keep their defaults.
                return new mResult<mOrg>() { Msg = ex.Message };
            }
        }

        public mResult<mOrg> UpdateEntity(ManagementOrz model)
        {
            try
            {
                mOrg mod =model;
                mod.orderNum = model.orderNum;
                // Unlike AddEntity, the update also sets coid and cono on the converted model.
                mod.coid=model.coid;
                mod.cono=model.cono;
                return OrgApiAgency.UpdateEntity(mod);
            }
            catch(Exception e)
            {
                PmLog.Instance.Error(GetType(), e);
                return new mResult<mOrg>() { Msg = e.Message };
            }
        }

        public mResult<string> DeleteEntity(ManagementOrz model)
        {
            try
            {
                // The model is passed to the agency unchanged.
                return OrgApiAgency.DeleteEntity(model);
            }
            catch(Exception e)
            {
                PmLog.Instance.Error(GetType(), e);
                 return new mResult<string>() { Msg = e.Message };
            }
        }
    }
}
