/*
 * Adds, deletes and updates project space reservations through TempFileAgency. Each method returns
 * the agency's result when the call completes. When the call throws, two error entries are logged,
 * a fixed message and then the exception. A result is then returned with Success false, a code
 * taken from PMException.TempFile_AddFailed and a fixed message.
 */
using System;
using VeldeVo.CloudCommon.Model;
using VeldeVo.TorroRel;
using VeldeVo.Log;

namespace VeldeVo.CloudClient.BLL
{
    public sealed class TempFileBLL
    {
        /// <summary>
        /// The constructor is public, so instances beyond the shared Instance field can be created.
        /// </summary>
        public TempFileBLL()
        {
        }
        /// <summary>
        /// 添加项目占用空间
        /// </summary>
        /// <param name="mTempFile"></param>
        /// <returns></returns>
        public mResult<mTempFileExt> AddTempFile(mTempFileExt mTempFile)
        {
            try
            {
                return TempFileAgency.AddTempFile(mTempFile);
            }
            catch (Exception e)
            {
                PmLog.Instance.Error(GetType(), "预占用项目空间失败!");
                PmLog.Instance.Error(GetType(), e);
            }
            // Reached only when the call above threw. The PMException value is cast directly to
            // eResultCode.
            return new mResult<mTempFileExt>
            {
                Success = false,
                Code = (eResultCode) PMException.TempFile_AddFailed,
                Msg = "预占用项目空间失败"
            };

        }
        /// <summary>
        /// 删除项目占用空间
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public mResult<string> DelTempFile(string id)
        {
            try
            {
                // Deletion is by reservation id and yields a string result.
                return TempFileAgency.DeleteTempFile(id);
            }
            catch (Exception e)
            {
                PmLog.Instance.Error(GetType(), "删除指定项目空间占用失败!");
                PmLog.Instance.Error(GetType(), e);
            }
            return new mResult<string>()
            {
                Success = false,
                Code = (eResultCode)PMException.TempFile_AddFailed,
                Msg = "删除指定项目空间占用失败"
            };
        }
        /// <summary>
        /// 修改项目利用空间
        /// </summary>
        /// <param name="mTempFile"></param>
        /// <returns></returns>
        public mResult<mTempFileExt> UpdateTempFile(mTempFileExt mTempFile)
        {
            try
            {
                return TempFileAgency.UpdateTempFile(mTempFile);
            }
            catch (Exception e)
            {
                PmLog.Instance.Error(GetType(), "修改预占用项目空间信息失败!");
                PmLog.Instance.Error(GetType(), e);
            }
            return new mResult<mTempFileExt>()
            {
                Success = false,
                Code = (eResultCode)PMException.TempFile_AddFailed,
                Msg = "修改预占用项目空间信息失败"
            };
        }
        /// <summary>
        /// Shared instance; callers may also create their own through the public constructor.
        /// </summary>
        public static readonly TempFileBLL Instance = new TempFileBLL();
    }
}
