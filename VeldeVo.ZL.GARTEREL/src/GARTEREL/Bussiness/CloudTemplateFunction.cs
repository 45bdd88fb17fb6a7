/*
 * Serves area, speciality and template lists from an in-memory cache, the cloud template service,
 * or local files, and fetches template releases and download info by pack id. Each list getter
 * checks the cache first when asked to. With a network and a logged-in user it calls the service,
 * throws a ModuleException on failure, and saves non-empty results to a file. Otherwise it reads
 * that file back, so the files act as an offline copy. Whatever list results is put back into the
 * cache under the same key, and one shared instance is reached through Current.
 */
using VeldeVo.SecDev.Cache;
using VeldeVo.ZL.Bussiness;
using VeldeVo.ZL.Core.Log;
using VeldeVo.ZL.Entity.Constant;
using VeldeVo.ZL.IModule;
using VeldeVo.ZL.IModule.SDK.Model;
using VeldeVo.ZL.IModule.SDK.Request;
using System;
using System.Collections.Generic;
using VeldeVo.ZL.IModule.SDK;

namespace VeldeVo.ZL.GARTEREL.Bussiness
{
    public class CloudTemplateFunction
    {
        /// <summary>
        /// Created on the first read of Current; the constructor is public, so other instances with
        /// their own cache helper can still exist.
        /// </summary>
        private static CloudTemplateFunction _instance = null;

        public static CloudTemplateFunction Current
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new CloudTemplateFunction();
                }

                return _instance;
            }
        }
        /// <summary>
        /// Taken from ModuleService.Current at construction; every remote call in this class goes
        /// through it.
        /// </summary>
        public ICloudTemplateService _cloudTemplateService;

        private PmCacheHelper _cache = null;

        /// <summary>
        /// Area and speciality use these fixed keys, while template lists append the area and spec
        /// codes to Template_CacheKey so each pair is cached apart.
        /// </summary>
        private readonly string Area_CacheKey = "Area_CacheKey";
        private readonly string Speciality_CacheKey = "Speciality_CacheKey";
        private readonly string Template_CacheKey = "Template_CacheKey";

        public string SpecialityFilePath
        {
            get
            {
                return Variable.UserCloudSpecCacheFilePath;
            }
        }

        public string AreaFilePath
        {
            get
            {
                return Variable.UserCloudAreaCacheFilePath;
            }
        }

        public string TemplateInfoFilePath
        {
            get
            {
                return Variable.UserCloudTemplateCacheFilePath;
            }
        }

        /// <summary>
        /// Compared with the trimmed response.ErrorCode when a call fails: on a match the exception
        /// carries the code itself, otherwise the service's error message.
        /// </summary>
        public string ErrorCode_IsOtherUserLogin
        {
            get
            {
                return Variable.ErrorCode_IsOtherUserLogin.ToString();
            }
        }

        public CloudTemplateFunction()
        {
            _cache = new PmCacheHelper();
            _cloudTemplateService = ModuleService.Current.CloudTemplateService;
        }

        /// <summary>
        /// With isGetByCache true, a cache hit returns at once. A miss, or false, goes to the
        /// service or the area file, and the result refreshes the cache.
        /// </summary>
        public List<AreaInfo> GetAreaList(bool isGetByCache = true)
        {
            if (isGetByCache)
            {
                object cacheObj = _cache.Get(Area_CacheKey);
                if (cacheObj != null)
                {
                    return cacheObj as List<AreaInfo>;
                }
            }

            List<AreaInfo> list = null;
            // Both a network and a login are needed for the remote call; if either is missing the
            // method falls back to the file saved by an earlier online call.
            if (ModuleService.Current.CloudService.HasNet && ModuleService.Current.CloudService.IsLogined)
            {
                GetAreaListRequest request = new GetAreaListRequest();
                var response = _cloudTemplateService.GetAreaList(request);
                if (!response.IsSuccess)
                {
                    PmLogFactory.Instance.Error(string.Format("调用模板接口异常,参数如下：{0}，异常信息：{1}", request.GetRequestDescription(), response.ErrorMeg));
                    // Logs the request description and error first, so the log keeps the request
                    // details that the exception does not carry.
                    throw new ModuleException(
                        ErrorCode_IsOtherUserLogin.Equals(response.ErrorCode.Trim()) ? response.ErrorCode : response.ErrorMeg);
                }

                list = response.IsSuccess ? response.AreaInfoList : new List<AreaInfo>();
                // An empty answer is not written, so an earlier non-empty file stays available
                // offline.
                if (list.Count > 0)
                { AsynSaveFile(list, AreaFilePath); }

            }
            else
            {
                // May give null, for instance when no file exists yet. The null check below then
                // skips caching and the caller receives null.
                list = ReadFile<List<AreaInfo>>(AreaFilePath);
            }

            // An empty list from the service is cached too, so later cached reads return it
            // without calling the service.
            if (list != null)
            { _cache.AddInstanceCacheItem(list, Area_CacheKey); }

            return list;

        }

        /// <summary>
        /// Follows the same cache, service and file steps as GetAreaList, with the speciality key
        /// and file path.
        /// </summary>
        public List<SpecialityInfo> GetSpecialityList(bool isGetByCache = true)
        {
            if (isGetByCache)
            {
                object cacheObj = _cache.Get(Speciality_CacheKey);
                if (cacheObj != null)
                { return cacheObj as List<SpecialityInfo>; }
            }

            List<SpecialityInfo> list = null;
            if (ModuleService.Current.CloudService.HasNet && ModuleService.Current.CloudService.IsLogined)
            {
                GetSpecialityListRequest request = new GetSpecialityListRequest();
                var response = _cloudTemplateService.GetSpecialityList(request);
                if (!response.IsSuccess)
                {
                    PmLogFactory.Instance.Error(string.Format("调用模板接口异常,参数如下：{0}，异常信息：{1}", request.GetRequestDescription(), response.ErrorMeg));
                    throw new ModuleException(
                        ErrorCode_IsOtherUserLogin.Equals(response.ErrorCode.Trim()) ? response.ErrorCode : response.ErrorMeg);
                }
                list = response.IsSuccess ? response.SpecialityList : new List<SpecialityInfo>();
                if (list.Count > 0)
                { AsynSaveFile(list, SpecialityFilePath); }
            }
            else
            {
                list = ReadFile<List<SpecialityInfo>>(SpecialityFilePath);
            }


            if (list != null)
            { _cache.AddInstanceCacheItem(list, Speciality_CacheKey); }

            return list;

        }

        /// <summary>
        /// Cache is off by default. The cache key and file path are kept per areaCode and specCode.
        /// </summary>
        public List<TemplateInfo> GetTemplateList(string areaCode, string specCode, bool isGetByCache = false)
        {
            // For areaCode "11" and specCode "03" the key is "Template_CacheKey_11_03", and the
            // file path is TemplateInfoFilePath followed by "_11_03".
            string cacheKey = Template_CacheKey + "_" + areaCode + "_" + specCode;
            string filePath = TemplateInfoFilePath + "_" + areaCode + "_" + specCode;
            if (isGetByCache)
            {
                object cacheObj = _cache.Get(cacheKey);
                if (cacheObj != null)
                { return cacheObj as List<TemplateInfo>; }
            }

            List<TemplateInfo> list = null;
            if (ModuleService.Current.CloudService.HasNet && ModuleService.Current.CloudService.IsLogined)
            {
                GetTemplateListRequest request = new GetTemplateListRequest
                {
                    areaCode = areaCode,
                    specCode = specCode
                };

                var response = _cloudTemplateService.GetTemplateList(request);
                if (!response.IsSuccess)
                {
                    PmLogFactory.Instance.Error(string.Format("调用模板接口异常,参数如下：{0}，异常信息：{1}", request.GetRequestDescription(), response.ErrorMeg));
                    throw new ModuleException(
    ErrorCode_IsOtherUserLogin.Equals(response.ErrorCode.Trim()) ? response.ErrorCode : response.ErrorMeg);
                }

                list = response.IsSuccess ? response.TemplateList : new List<TemplateInfo>();
                if (list.Count > 0)
                { AsynSaveFile(list, filePath); }
            }
            else
            {
                list = ReadFile<List<TemplateInfo>>(filePath);
            }


            if (list != null)
            { _cache.AddInstanceCacheItem(list, cacheKey); }

            // Unlike the area and speciality getters, this one never returns null and yields an
            // empty list when nothing is found.
            return list ?? new List<TemplateInfo>();

        }

        /// <summary>
        /// Not cached or saved to a file, and it needs no network or login check. On failure it
        /// only logs and returns an empty list, without throwing.
        /// </summary>
        public List<TemplateReleaseInfo> GetTemplateReleaseList(string packId)
        {
            GetTemplateReleaseListRequest request = new GetTemplateReleaseListRequest
            {
                packId = packId
            };

            var response = _cloudTemplateService.GetTemplateReleaseList(request);

            if (!response.IsSuccess)
            {
                PmLogFactory.Instance.Error(string.Format("调用模板接口异常,参数如下：{0}，异常信息：{1}", request.GetRequestDescription(), response.ErrorMeg));

            }
            if (!response.IsSuccess) { return new List<TemplateReleaseInfo>(); }

            return response.TemplateReleaseList;

        }

        /// <summary>
        /// A failed call logs and throws as the list getters do, so callers must handle
        /// ModuleException. A successful call returns the service's DownloadInfo.
        /// </summary>
        public TemplateDownloadInfo GetTemplatePath(string packId)
        {
            GetTemplatePathRequest request = new GetTemplatePathRequest
            {
                packId = packId
            };

            var response = _cloudTemplateService.GetTemplatePath(request);
            if (!response.IsSuccess)
            {
                PmLogFactory.Instance.Error(string.Format("调用模板接口异常,参数如下：{0}，异常信息：{1}", request.GetRequestDescription(), response.ErrorMeg));
                throw new ModuleException(
ErrorCode_IsOtherUserLogin.Equals(response.ErrorCode.Trim()) ? response.ErrorCode : response.ErrorMeg);
            }

            if (!response.IsSuccess) { return null; }

            return response.DownloadInfo;

        }

        /// <summary>
        /// Both file helpers pass straight through to Functions, which holds the saving and reading
        /// logic.
        /// </summary>
        private void AsynSaveFile(object obj, string filePath)
        {
            Functions.AsynSaveFile(obj, filePath);
        }

        private T ReadFile<T>(string filePath) where T : new()
        {
            return Functions.ReadFile<T>(filePath);

        }

    }
}
