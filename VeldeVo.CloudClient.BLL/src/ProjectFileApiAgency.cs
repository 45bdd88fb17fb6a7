/*
 * Wraps the project file endpoints under "projectfile" by building relative URLs and passing them
 * with an HTTP verb to the inherited GetRemoteSource helper. Two members are static and two are
 * instance methods, so the latter need an object of this class to be called.
 */
using VeldeVo.CloudClient.Model;
using VeldeVo.CloudCommon;
using VeldeVo.CloudCommon.Model;
using System;
using System.Net.Http;
using System.Web;

namespace VeldeVo.CloudClient.BLL
{
    public class ProjectFileApiAgency : WebApiAgencyBase
    {
        private const string Api = "projectfile";

        internal static mResult<mClientProjectExt> GetList(mClientProjectExt model)
        {
            // Called as a plain static method rather than as an extension, with the same result:
            // the model's properties as query pairs.
            string urlParam = VeldeVo.Common.Extension.Serizlize.SerToUrlParam(model);
            return GetRemoteSource<mResult<mClientProjectExt>, string>(
               string.Format("{0}?{1}", Api, urlParam),
               HttpMethod.Get);
        }

        /// <summary>
        /// The file path is URL-encoded because it can hold slashes and spaces that would otherwise
        /// break the query value; no body is sent with the PUT.
        /// </summary>
        protected internal mResult<mProjectFileExt> ModifyFilePath(Guid fileid, string filepath)
        {
            return GetRemoteSource<mResult<mProjectFileExt>, string>(
               string.Format("{0}/{1}/changefilepath?filepath={2}", Api, fileid,HttpUtility.UrlEncode( filepath)),
               HttpMethod.Put);
        }

        /// <summary>
        /// 指定文件里是否有转换文件释放
        /// </summary>
        /// <param name="fileid"></param>
        /// <returns></returns>
        protected internal mResult<mProjectFileExt> GetConvertedModelFile(Guid fileid)
        {
            return GetRemoteSource<mResult<mProjectFileExt>, string>(
               string.Format("{0}/{1}/GetConvertedModelFile", Api, fileid),
               HttpMethod.Get);
        }

        /// <summary>
        /// string.Format renders a null filesize as empty text, so a missing size yields
        /// "filesize=" with no value.
        /// </summary>
        protected internal static mResult<mProjectFileExt> CheckFileIsExist(string filemd5, long? filesize)
        {
            return GetRemoteSource<mResult<mProjectFileExt>, string>(
                 string.Format("{0}/CheckFileIsExist?filemd5={1}&filesize={2}", Api, filemd5, filesize),
               HttpMethod.Get);
        }
    }
}
