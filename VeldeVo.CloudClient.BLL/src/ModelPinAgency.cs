/*
 * Wraps the server's ModelPin, ModelPinInfo and ModelPinInfoPhoto routes as static calls. Each
 * call hands a route, an HTTP method and an optional body to the base class's GetRemoteSource and
 * returns its typed mResult. Ids go into the route path, not the body.
 */
using VeldeVo.CloudClient.Model;
using VeldeVo.CloudCommon.Model;
using System.Net.Http;



namespace VeldeVo.CloudClient.BLL
{
    public class ModelPinAgency : WebApiAgencyBase
    {
        #region 配置

        private const string Api = "ModelPin";
        private const string ApiInfo = "ModelPinInfo";
        private const string ApiInfoPhoto = "ModelPinInfoPhoto";

        #endregion



        /// <summary>
        /// 更新后端数据库
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        public static mResult<mClientModelPin> UpdateEntity(mClientModelPin entity)
        {
            // string.Format("{0}", Api) gives just "ModelPin". PUT updates and POST adds on that
            // same route, with the entity as the body.
            return GetRemoteSource<mResult<mClientModelPin>, mClientModelPin>(string.Format("{0}", Api), HttpMethod.Put, entity);
        }

        public static mResult<mClientModelPin> AddEntity(mClientModelPin entity)
        {
            return GetRemoteSource<mResult<mClientModelPin>, mClientModelPin>(string.Format("{0}", Api), HttpMethod.Post, entity);
        }


        public static mResult<mClientModelPin> DeleteEntity(string id)
        {
            // Deleting a pin sends POST, not DELETE, to ModelPin/{id} and passes no body.
            return GetRemoteSource<mResult<mClientModelPin>, mClientModelPin>(string.Format("{0}/{1}", Api, id), HttpMethod.Post);
        }

        public static mResult<mClientModelPin> Get(string id)
        {
            return GetRemoteSource<mResult<mClientModelPin>, string>(string.Format("{0}/{1}", Api, id), HttpMethod.Get);
        }

        public static mResult<mClientModelPin> GetList(string id)
        {
            // The route is the same id path as Get plus "/getlist", for example
            // ModelPin/7/getlist, and the result type is the same single-pin mResult.
            return GetRemoteSource<mResult<mClientModelPin>, string>(string.Format("{0}/{1}/getlist", Api, id), HttpMethod.Get);
        }


        /// <summary>
        /// 更新后端数据库
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        public static mResult<mClientModelPinInfo> UpdateModelPinInfoEntity(mClientModelPinInfo entity)
        {
            return GetRemoteSource<mResult<mClientModelPinInfo>, mClientModelPinInfo>(string.Format("{0}", ApiInfo), HttpMethod.Put, entity);
        }

        public static mResult<mClientModelPinInfo> AddModelPinInfoEntity(mClientModelPinInfo entity)
        {
            return GetRemoteSource<mResult<mClientModelPinInfo>, mClientModelPinInfo>(string.Format("{0}", ApiInfo), HttpMethod.Post, entity);
        }

        public static mResult<mClientModelPinInfo> DeleteModelPinInfoEntity(string id)
        {
            // Unlike pin deletion, info deletion uses HTTP DELETE on ModelPinInfo/{id}.
            return GetRemoteSource<mResult<mClientModelPinInfo>, mClientModelPinInfo>(string.Format("{0}/{1}", ApiInfo, id), HttpMethod.Delete);
        }

        public static mResult<mClientModelPinInfo> GetModelPinInfo(string mpid)
        {
            return GetRemoteSource<mResult<mClientModelPinInfo>, string>(string.Format("{0}/{1}", ApiInfo, mpid), HttpMethod.Get);
        }

        public static mResult<mClientModelPinInfo> AddModelPinInfoPhotoEntity(string id, string photoContent)
        {
            // The id and photo content go together in one ModelPinInfoAddModel body, POSTed to
            // ModelPinInfoPhoto.
            return GetRemoteSource<mResult<mClientModelPinInfo>, ModelPinInfoAddModel>(string.Format("{0}", ApiInfoPhoto), HttpMethod.Post, new ModelPinInfoAddModel()
            {
                Id = id,
                PhotoContent = photoContent
            });
        }

        public static mResult<mClientModelPinInfo> DeleteModelPinInfoPhotoEntity(string id, string fieldName)
        {
            // The field name is a third path segment, for example ModelPinInfoPhoto/a1/Photo1.
            return GetRemoteSource<mResult<mClientModelPinInfo>, mClientModelPinInfo>(string.Format("{0}/{1}/{2}", ApiInfoPhoto, id, fieldName), HttpMethod.Delete);
        }
    }
}
