/*
 * Sends template, area and speciality lookups to the cloud service through a single lazily created
 * instance. Each call posts its request object to the URL the request supplies, deserializes the
 * JSON reply and copies it onto a matching response object. The four list calls share DoPost and
 * treat ret == 1 as success; any other reply, or none, fills ErrorMeg and ErrorCode and is logged.
 * Exceptions from posting or parsing are caught, logged with the request's description and
 * reported through ErrorMeg, so these methods return a response object instead of throwing.
 */
using System;

using VeldeVo.ZL.CloudService.Common;
using VeldeVo.ZL.CloudService.Model.RespEntity;
using VeldeVo.ZL.CloudService.Services.WebReq;
using VeldeVo.ZL.Core.Log;
using VeldeVo.ZL.IModule;
using VeldeVo.ZL.IModule.SDK.Model;
using VeldeVo.ZL.IModule.SDK.Request;
using VeldeVo.ZL.IModule.SDK.Response;

using resp = VeldeVo.ZL.CloudService.Model.RespEntity;

namespace VeldeVo.ZL.CloudService.Services
{
    /// <summary>
    /// 模板服务类
    /// </summary>
    public class CloudTemplateOper : ICloudTemplateService
    {
        #region 单例

        private static CloudTemplateOper _instance;

        /// <summary>
        /// 单例
        /// </summary>
        public static CloudTemplateOper Instance
        {
            // Created on first access with no locking, so concurrent first calls may each
            // construct an instance before one is stored.
            get { return _instance ?? (_instance = new CloudTemplateOper()); }
        }

        #endregion

        #region 方法

        /// <summary>
        /// 执行Post类请求
        /// </summary>
        public resp.ReqListResp<TE> DoPost<TE, TR>(TR request)
            where TR : IBaseRequest
        {
            // A new WebReqBehavior is made per call, so no request state is kept on this instance.
            var webReqBehavior = new WebReqBehavior();
            // TE is the element type of the reply's content list and TR any IBaseRequest; the
            // request provides its own URL and is passed as the post body. A reply that
            // deserializes to null is handled by the callers' null check.
            return JsonHelper.DeserializeObject<resp.ReqListResp<TE>>(webReqBehavior.Post(request.GetRequestUrl(), request));
        }

        /// <summary>
        /// 获取行政区域数据
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public GetAreaListResponse GetAreaList(GetAreaListRequest request)
        {
            var response = new GetAreaListResponse();
            try
            {
                var resp = DoPost<AreaInfo, GetAreaListRequest>(request);
                // Only ret == 1 counts as success; e.g. a reply with ret 0 and msg "x" yields
                // ErrorMeg "x" and ErrorCode "0", while a null reply leaves both null and logs an
                // empty message.
                if (resp != null && resp.ret == 1)
                {
                    response.AreaInfoList = resp.content;
                }
                else
                {
                    response.ErrorMeg = resp?.msg;
                    response.ErrorCode = resp?.ret.ToString();
                    PmLogFactory.Instance.Error(string.Format("[{0}] 调用接口失败，message： {1}", request.GetRequestDescription(), response.ErrorMeg));
                }
            }
            catch (Exception ex)
            {
                // ErrorCode is not set on this path, so it stays as the response object was
                // constructed.
                PmLogFactory.Instance.Error(string.Format("[{0}] 调用接口失败", request.GetRequestDescription()), ex);
                response.ErrorMeg = ex.Message;
            }

            return response;
        }

        /// <summary>
        /// 获取专业列表
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public GetSpecialityListResponse GetSpecialityList(GetSpecialityListRequest request)
        {
            var response = new GetSpecialityListResponse();
            try
            {
                var resp = DoPost<SpecialityInfo, GetSpecialityListRequest>(request);
                // Same success rule as GetAreaList: the speciality list is copied only when ret is
                // 1.
                if (resp != null && resp.ret == 1)
                {
                    response.SpecialityList = resp.content;
                }
                else
                {
                    response.ErrorMeg = resp?.msg;
                    response.ErrorCode = resp?.ret.ToString();
                    PmLogFactory.Instance.Error(string.Format("[{0}] 调用接口失败，message： {1}", request.GetRequestDescription(), response.ErrorMeg));
                }
            }
            catch (Exception ex)
            {
                PmLogFactory.Instance.Error(string.Format("[{0}] 调用接口失败", request.GetRequestDescription()), ex);
                response.ErrorMeg = ex.Message;
            }

            return response;
        }

        /// <summary>
        /// 获取招标书范本列表
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public GetTemplateListResponse GetTemplateList(GetTemplateListRequest request)
        {
            var response = new GetTemplateListResponse();
            try
            {
                // Template list replies follow the same ret == 1 rule and error mapping as the
                // other list calls.
                var resp = DoPost<TemplateInfo, GetTemplateListRequest>(request);
                if (resp != null && resp.ret == 1)
                {
                    response.TemplateList = resp.content;
                }
                else
                {
                    response.ErrorMeg = resp?.msg;
                    response.ErrorCode = resp?.ret.ToString();
                    PmLogFactory.Instance.Error(string.Format("[{0}] 调用接口失败，message： {1}", request.GetRequestDescription(), response.ErrorMeg));
                }
            }
            catch (Exception ex)
            {
                PmLogFactory.Instance.Error(string.Format("[{0}] 调用接口失败", request.GetRequestDescription()), ex);
                response.ErrorMeg = ex.Message;
            }

            return response;
        }

        /// <summary>
        /// 获取发布的招标书范本列表
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public GetTemplateReleaseListResponse GetTemplateReleaseList(GetTemplateReleaseListRequest request)
        {
            var response = new GetTemplateReleaseListResponse();
            try
            {
                // Released templates use the same pattern, with TemplateReleaseInfo as the list
                // element type.
                var resp = DoPost<TemplateReleaseInfo, GetTemplateReleaseListRequest>(request);
                if (resp != null && resp.ret == 1)
                {
                    response.TemplateReleaseList = resp.content;
                }
                else
                {
                    response.ErrorMeg = resp?.msg;
                    response.ErrorCode = resp?.ret.ToString();
                    PmLogFactory.Instance.Error(string.Format("[{0}] 调用接口失败，message： {1}", request.GetRequestDescription(), response.ErrorMeg));
                }
            }
            catch (Exception ex)
            {
                PmLogFactory.Instance.Error(string.Format("[{0}] 调用接口失败", request.GetRequestDescription()), ex);
                response.ErrorMeg = ex.Message;
            }

            return response;
        }

        /// <summary>
        /// 获取模板下载路径
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public GetTemplatePathResponse GetTemplatePath(GetTemplatePathRequest request)
        {
            var response = new GetTemplatePathResponse();
            try
            {
                // Posts directly rather than through DoPost because the reply is deserialized as a
                // single ReqRespData object, read through Content, instead of a list response.
                var webReqBehavior = new WebReqBehavior();
                var resp = JsonHelper.DeserializeObject<ReqRespData<TemplateDownloadInfo>>
                    (webReqBehavior.Post(request.GetRequestUrl(), request));

                if (resp != null && resp.ret == 1)
                {
                    response.DownloadInfo = resp.Content;
                }
                else
                {
                    // Failure here reports a fixed message instead of the server's text, while
                    // ErrorCode still carries ret when a reply exists.
                    response.ErrorMeg = "接口返回数据有误";
                    response.ErrorCode = resp?.ret.ToString();
                    PmLogFactory.Instance.Error(string.Format("[{0}] 调用接口失败，message：接口返回数据有误", request.GetRequestDescription()));
                }
            }
            catch (Exception ex)
            {
                PmLogFactory.Instance.Error(string.Format("[{0}] 调用接口失败", request.GetRequestDescription()), ex);
                // As in the list calls, the exception message becomes ErrorMeg and ErrorCode is
                // left unset.
                response.ErrorMeg = ex.Message;
            }

            return response;
        }
        #endregion
    }
}
