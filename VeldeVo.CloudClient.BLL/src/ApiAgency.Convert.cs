/*
 * Client-side calls to the conversion service. Each static method packs its arguments into a
 * form-urlencoded body and passes it to GetConvertRemoteSource from the base class, together with
 * an endpoint name, the optional serverAddress and an HTTP method; it returns the deserialized
 * mResult. There are two body styles: flat methods add one key-value pair per ConvertParams field,
 * while methods that take a whole model serialize it with Json.NET into a single param field.
 * modelConstructInfoCors instead goes through GethttpSource to a path and returns a
 * ComponentResult. No state is kept, so the methods can be called in any order.
 */
using Newtonsoft.Json;
using VeldeVo.CloudCommon.Model;
using System.Collections.Generic;
using System.Net.Http;

namespace VeldeVo.CloudClient.BLL
{
    /// <summary>
    /// 代理类：向服务器端发送请求
    /// 文件操作相关
    /// </summary>
    public class ConvertApiAgency: JavaApiAgencyBase
    {
        #region -- 转换信息表操作 --

        /// <summary>
        /// Reports a file's conversion status, result text and time with a POST to
        /// updateConvertStatusOfProjectFile. An empty serverAddress is passed on unchanged.
        /// </summary>
        protected internal static mResult<string> updateConvertStatusOfProjectFile(ConvertParams Query, string serverAddress = "")
        {
            List<KeyValuePair<string, string>> parameters = new List<KeyValuePair<string, string>>();

            // Keys are sent exactly as spelled. This method reads Query.fileid under the key
            // fileid, while others read the separate fileID or fileId properties, so changing one
            // key or property here leaves the other methods untouched.
            parameters.Add(new KeyValuePair<string, string>("fileid", Query.fileid));
            // A nullable field becomes its ToString text when set and null otherwise. The pair is
            // added either way, so the key is present in the body even without a value.
            parameters.Add(new KeyValuePair<string, string>("convertstatus", Query.convertstatus.HasValue ? Query.convertstatus.ToString() : null));
            parameters.Add(new KeyValuePair<string, string>("convertresultdesc", Query.convertresultdesc));
            // convertTime is turned to text by a plain ToString with no HasValue check, so its
            // text follows its type's default formatting.
            parameters.Add(new KeyValuePair<string, string>("convertTime", Query.convertTime.ToString()));

            var content = new FormUrlEncodedContent(parameters);
            return GetConvertRemoteSource<mResult<string>, FormUrlEncodedContent>(@"updateConvertStatusOfProjectFile", serverAddress, HttpMethod.Post, content);
        }

        /// <summary>
        /// Enables or disables conversion for one file, keyed by fileID. A missing taskEnable is
        /// still sent as a key with a null value.
        /// </summary>
        protected internal static mResult<string> updateTaskEnabledOfProjectFile(ConvertParams Query, string serverAddress = "")
        {
            List<KeyValuePair<string, string>> parameters = new List<KeyValuePair<string, string>>();
            parameters.Add(new KeyValuePair<string, string>("fileID", Query.fileID));
            parameters.Add(new KeyValuePair<string, string>("taskEnable", Query.taskEnable.HasValue ? Query.taskEnable.ToString() : null));

            var content = new FormUrlEncodedContent(parameters);
            return GetConvertRemoteSource<mResult<string>, FormUrlEncodedContent>(@"updateTaskEnabledOfProjectFile", serverAddress, HttpMethod.Post, content);
        }
        /// <summary>
        /// Fetches the files waiting for conversion with a GET and no content.
        /// FormUrlEncodedContent appears only as the generic body type, since nothing is passed.
        /// </summary>
        protected internal static mResult<CloudProjectfile> getUnConvertFileList(string serverAddress = "")
        {
            return  GetConvertRemoteSource<mResult<CloudProjectfile>, FormUrlEncodedContent>(@"getUnConvertFileList", serverAddress, HttpMethod.Get);
        }

        /// <summary>
        /// Records one converted floor of a conversion task. resultId and orderId become text only
        /// when set, while floorName and fileId are sent as given.
        /// </summary>
        protected internal static mResult<string> addConvertFloorsResultOfConvertTask(ConvertParams Query, string serverAddress = "")
        {
            List<KeyValuePair<string, string>> parameters = new List<KeyValuePair<string, string>>();

            parameters.Add(new KeyValuePair<string, string>("floorName", Query.floorName));
            parameters.Add(new KeyValuePair<string, string>("resultId", Query.resultId.HasValue ? Query.resultId.ToString() : null));
            parameters.Add(new KeyValuePair<string, string>("orderId", Query.orderId.HasValue ? Query.orderId.ToString() : null));
            parameters.Add(new KeyValuePair<string, string>("fileId", Query.fileId));
            var content = new FormUrlEncodedContent(parameters);
            return GetConvertRemoteSource<mResult<string>, FormUrlEncodedContent>(@"addConvertFloorsResultOfConvertTask", serverAddress, HttpMethod.Post, content);
        }

        /// <summary>
        /// 添加转换日志信息
        /// </summary>
        protected internal static mResult<string> addConvertLog(ConvertParams Query, string serverAddress = "")
        {
            List<KeyValuePair<string, string>> parameters = new List<KeyValuePair<string, string>>();

            // A log entry names its file by fileID, fileName and fileKey. The nullable taskID and
            // logType follow the same set-or-null rule as the other nullable fields.
            parameters.Add(new KeyValuePair<string, string>("fileID", Query.fileID));
            parameters.Add(new KeyValuePair<string, string>("fileName", Query.fileName));
            parameters.Add(new KeyValuePair<string, string>("fileKey", Query.fileKey));
            parameters.Add(new KeyValuePair<string, string>("taskID", Query.taskID.HasValue ? Query.taskID.ToString() : null));
            parameters.Add(new KeyValuePair<string, string>("logType", Query.logType.HasValue ? Query.logType.ToString() : null));
            parameters.Add(new KeyValuePair<string, string>("logContent", Query.logContent));
            // logTime, like convertTime, uses ToString without a HasValue check.
            parameters.Add(new KeyValuePair<string, string>("logTime", Query.logTime.ToString()));
            var content = new FormUrlEncodedContent(parameters);
            return GetConvertRemoteSource<mResult<string>, FormUrlEncodedContent>("addConvertLog", serverAddress, HttpMethod.Post, content);
        }

        /// <summary>
        /// 添加转换结果
        /// </summary>
        protected internal static mResult<FileConvertResult> addConvertResultOfFile(FileConvertResult Query, string serverAddress = "")
        {
            // The whole FileConvertResult is serialized to JSON and sent as one form field named
            // param. Its field names therefore follow Json.NET's serialization of the model, not
            // the flat keys used by the other methods.
            string param = JsonConvert.SerializeObject(Query);
            List<KeyValuePair<string, string>> parameters = new List<KeyValuePair<string, string>>();

            parameters.Add(new KeyValuePair<string, string>("param", param));
            var content = new FormUrlEncodedContent(parameters);
            return GetConvertRemoteSource<mResult<FileConvertResult>, FormUrlEncodedContent>(@"addConvertResultOfFile", serverAddress, HttpMethod.Post, content);
        }

        /// <summary>
        /// 将文件信息放入回收站(状态置为2)
        /// </summary>
        protected internal static mResult<string> updateRecycleStatusOfFile(ConvertParams Query, string serverAddress = "")
        {
            List<KeyValuePair<string, string>> parameters = new List<KeyValuePair<string, string>>();

            parameters.Add(new KeyValuePair<string, string>("fileId", Query.fileId));
            // The status value comes straight from the caller's Query.status; nothing here sets
            // it, so the caller decides which state the file moves to.
            parameters.Add(new KeyValuePair<string, string>("status", Query.status.HasValue ? Query.status.ToString() : null));

            var content = new FormUrlEncodedContent(parameters);
            return GetConvertRemoteSource<mResult<string>, FormUrlEncodedContent>(@"updateRecycleStatusOfFile", serverAddress, HttpMethod.Post, content);
        }


        #endregion -- 转换信息表操作 --

        #region -- 转换任务相关 --

        /// <summary>
        /// 获取待转换的任务
        /// </summary>
        protected internal static mResult<CloudFileConvertTask> getUnConvertTaskList(FileConvertTaskQuery Query, string serverAddress = "")
        {
            // The query object is sent as JSON in the param field, and the reply is deserialized
            // as mResult<CloudFileConvertTask>.
            var param = JsonConvert.SerializeObject(Query);
            List<KeyValuePair<string, string>> parameters = new List<KeyValuePair<string, string>>();
            parameters.Add(new KeyValuePair<string, string>("param", param));
           
            var content = new FormUrlEncodedContent(parameters);
            return GetConvertRemoteSource<mResult<CloudFileConvertTask>, FormUrlEncodedContent>(@"getUnConvertTaskList", serverAddress, HttpMethod.Post, content);
        }

        /// <summary>
        /// 新增任务相关信息
        /// </summary>
        protected internal static mResult<string> insertToConvertTask(CloudFileConvertTask Query, string serverAddress = "")
        {
            // Same JSON-in-param shape as addConvertResultOfFile. insertToConvertTask and
            // updateConvertResultOfConvertTask differ only in the endpoint name; both send a full
            // CloudFileConvertTask.
            string param = JsonConvert.SerializeObject(Query);
            List<KeyValuePair<string, string>> parameters = new List<KeyValuePair<string, string>>();

            parameters.Add(new KeyValuePair<string, string>("param", param));
            var content = new FormUrlEncodedContent(parameters);
            return GetConvertRemoteSource<mResult<string>, FormUrlEncodedContent>(@"insertToConvertTask", serverAddress,  HttpMethod.Post, content);
        }

        /// <summary>
        /// 更新转换结果
        /// </summary>
        protected internal static mResult<string> updateConvertResultOfConvertTask(CloudFileConvertTask Query, string serverAddress = "")
        {
            string param = JsonConvert.SerializeObject(Query);
            List<KeyValuePair<string, string>> parameters = new List<KeyValuePair<string, string>>();

            parameters.Add(new KeyValuePair<string, string>("param", param));
            var content = new FormUrlEncodedContent(parameters);
            return GetConvertRemoteSource<mResult<string>, FormUrlEncodedContent>(@"updateConvertResultOfConvertTask", serverAddress, HttpMethod.Post, content);
        }

        /// <summary>
        /// 更新任务状态
        /// </summary>
        protected internal static mResult<string> updateTaskEnabledOfConvertTask(ConvertParams Query, string serverAddress = "")
        {
            List<KeyValuePair<string, string>> parameters = new List<KeyValuePair<string, string>>();

            // Unlike updateTaskEnabledOfProjectFile, which targets a file by fileID, this method
            // keys the change on the nullable taskId of a conversion task.
            parameters.Add(new KeyValuePair<string, string>("taskId", Query.taskId.HasValue ? Query.taskId.ToString() : null));
            parameters.Add(new KeyValuePair<string, string>("taskEnable", Query.taskEnable.HasValue ? Query.taskEnable.ToString() : null));

            var content = new FormUrlEncodedContent(parameters);
            return GetConvertRemoteSource<mResult<string>, FormUrlEncodedContent>(@"updateTaskEnabledOfConvertTask", serverAddress, HttpMethod.Post, content);
        }

        #endregion -- 转换任务相关 --



        #region -- 接口关系操作 --

        /// <summary>
        /// 添加模型与接口关系
        /// </summary>
        protected internal static mResult<string> addModelRelationship(ModelRelationShip Query, string serverAddress = "")
        {
            // The relationship model goes out as JSON in the single param field.
            string param = JsonConvert.SerializeObject(Query);

            List<KeyValuePair<string, string>> parameters = new List<KeyValuePair<string, string>>();
            parameters.Add(new KeyValuePair<string, string>("param", param));
            var content = new FormUrlEncodedContent(parameters);
            return GetConvertRemoteSource<mResult<string>, FormUrlEncodedContent>(@"addModelRelationship", serverAddress, HttpMethod.Post, content);
        }

        /// <summary>
        /// 根据fileid删除模型接口关系
        /// </summary>
        protected internal static mResult<string> deleteModelRelationship(ConvertParams Query, string serverAddress = "")
        {
            List<KeyValuePair<string, string>> parameters = new List<KeyValuePair<string, string>>();

            // fileId is passed through when non-null and null otherwise, so the key is in the body
            // either way.
            parameters.Add(new KeyValuePair<string, string>("fileId", Query.fileId != null ? Query.fileId.ToString() : null));

            var content = new FormUrlEncodedContent(parameters);
            return GetConvertRemoteSource<mResult<string>, FormUrlEncodedContent>(@"deleteModelRelationship", serverAddress, HttpMethod.Post, content);
        }

        #endregion -- 接口关系操作 --

        #region -- 识别任务相关 -- 

        /// <summary>
        /// 根据任务ID获取识别任务相关信息
        /// </summary>
        protected internal static mResult<FileDetectionTask> getDetectionTask(ConvertParams Query, string serverAddress = "")
        {
            List<KeyValuePair<string, string>> parameters = new List<KeyValuePair<string, string>>();

            // Looks up a detection task by taskId with a POST; the reply is read as
            // mResult<FileDetectionTask>.
            parameters.Add(new KeyValuePair<string, string>("taskId", Query.taskId.HasValue ? Query.taskId.ToString() : null));
            var content = new FormUrlEncodedContent(parameters);
            return GetConvertRemoteSource<mResult<FileDetectionTask>, FormUrlEncodedContent>(@"getDetectionTask", serverAddress,  HttpMethod.Post, content);
        }
        #endregion -- 识别任务相关 -- 


        /// <summary>
        /// 根据文件ID 获取识别结果(转换后数据)
        /// </summary>
        protected internal static mResult<FileConvertResult> doGetConvertResultById(ConvertParams Query, string serverAddress = "")
        {
            List<KeyValuePair<string, string>> parameters = new List<KeyValuePair<string, string>>();

            // Same fileId-only body as deleteModelRelationship, but the reply is read back as
            // mResult<FileConvertResult>.
            parameters.Add(new KeyValuePair<string, string>("fileId", Query.fileId != null ? Query.fileId.ToString() : null));
            var content = new FormUrlEncodedContent(parameters);
            return GetConvertRemoteSource<mResult<FileConvertResult>, FormUrlEncodedContent>(@"doGetConvertResultById", serverAddress, HttpMethod.Post, content);
        }

        /// <summary>
        /// 根据文件ID 获取文件数据
        /// </summary>
        protected internal static mResult<CloudProjectfile> findLinkFileById(ConvertParams Query, string serverAddress = "")
        {
            List<KeyValuePair<string, string>> parameters = new List<KeyValuePair<string, string>>();
            // Reuses the fileId-only body; the reply is read as mResult<CloudProjectfile>.
            parameters.Add(new KeyValuePair<string, string>("fileId", Query.fileId != null ? Query.fileId.ToString() : null));
            var content = new FormUrlEncodedContent(parameters);
            return GetConvertRemoteSource<mResult<CloudProjectfile>, FormUrlEncodedContent>(@"findLinkFileById",serverAddress,  HttpMethod.Post, content);
        }




        /// <summary>
        /// 接口CORS（跨域请求）
        /// </summary>
        /// <param name="versionId"></param>
        /// <returns></returns>
        protected internal static ComponentResult<FileConvertResult> modelConstructInfoCors(string versionId, string serverAddress = "")
        {
            List<KeyValuePair<string, string>> parameters = new List<KeyValuePair<string, string>>();

            // versionId is sent unchanged, even when it is null or empty.
            parameters.Add(new KeyValuePair<string, string>("versionId", versionId));

            var content = new FormUrlEncodedContent(parameters);
            // Only this call uses GethttpSource, with a path that starts with a slash. Its reply
            // is deserialized into ComponentResult rather than mResult.
            return GethttpSource<ComponentResult<FileConvertResult>, FormUrlEncodedContent>(@"/front/bimfile/mobileModelConstructInfoCors", serverAddress, HttpMethod.Post, content);
        }
    }

}
