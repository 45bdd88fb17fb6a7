/*
 * Queries project file data. One method loads a file's version history with a generic GET call,
 * and the other asks ProjectFileApiAgency whether a file with a given MD5 and size exists.
 * Exceptions become results with Success false and the message set.
 */
using System;
using VeldeVo.Log;
using VeldeVo.CloudClient.Model;
using System.Net.Http;
using VeldeVo.Common.Extension;
using VeldeVo.CloudCommon.Model;

namespace VeldeVo.CloudClient.BLL
{
    public class ProjectFileBLL
    {
        private ProjectFileBLL()
        {

        }

        public static readonly ProjectFileBLL Instance = new ProjectFileBLL();

        /// <summary>
        /// 获得项目文件历史版本列表
        /// </summary>
        /// <param name="mprojectfile"></param>
        /// <returns></returns>
        public mResult<mProjectFileExt> LoadHistoryVersionList(mProjectFileExt mprojectfile)
        {
            try
            {
                // The request path is "ProjectFile?" followed by the object serialized as URL
                // parameters by SerToUrlParam. It is sent as a GET through WebApiAgencyBase rather
                // than through a dedicated agency.
                return WebApiAgencyBase.GetRemoteSource<mResult<mProjectFileExt>, mProjectFileExt>("ProjectFile?" + mprojectfile.SerToUrlParam(), HttpMethod.Get);
            }
            catch (Exception exception)
            {
                PmLog.Instance.Error(typeof(ProjectFileBLL), exception);
                return new mResult<mProjectFileExt>() { Success = false, Msg = exception.Message };
            }
        }

        /// <summary>
        /// 检测指定文件是否存在
        /// </summary>
        /// <param name="filemd5"></param>
        /// <returns></returns>
        public mResult<mProjectFileExt> CheckFileIsExist(string filemd5,long? filesize)
        {
            try
            {
                // filesize may be null, and both values go to the agency unchanged.
                return ProjectFileApiAgency.CheckFileIsExist(filemd5, filesize);
            }
            catch (Exception exception)
            {
                PmLog.Instance.Error(typeof(ProjectFileBLL), exception);
                return new mResult<mProjectFileExt>() { Success = false, Msg = exception.Message };
            }
        }
    }
}
