/*
 * Static wrappers over JavaApiAgencyBase that send task-flow requests to task/ and other/
 * endpoints. Each method takes one pre-serialized query string, puts it under the single key "s",
 * and calls GetRemoteSource with a relative path and the mResult type to deserialize into. Most
 * calls turn the pair into query text with BuildParam and append it after "?" in a GET. AddTask,
 * UpdateTask and upLoad post it as a form body instead. AddTask, UpdateTask and ApprovalTask pass
 * the string through Zip first, so those endpoints receive the Zip output rather than the raw
 * query.
 */
using VeldeVo.CloudCommon.Model;
using System.Collections.Generic;
using System.Net.Http;

namespace VeldeVo.CloudClient.BLL {
    /// <summary>
    /// 任务代理
    /// </summary>
    public class TaskApiAgency : JavaApiAgencyBase {
        /// <summary>
        /// 任务列表
        /// </summary>
        /// <param name="Query"></param>
        /// <returns></returns>
        protected internal static mResult<TaskInfo> GetTaskList(string Query) {

            // The whole request travels in the one parameter "s", so the caller must already have
            // serialized every criterion into Query.
            List<KeyValuePair<string, string>> QueryList = new List<KeyValuePair<string, string>>();
            QueryList.Add(new KeyValuePair<string, string>("s", Query));
            // BuildParam produces the text placed after "?". No body is passed, so StringContent
            // only fills the content type parameter of GetRemoteSource.
            string Parameter = BuildParam(QueryList);
            return GetRemoteSource<mResult<TaskInfo>, StringContent>("task/taskList.htm?" + Parameter, HttpMethod.Get);
        }

        /// <summary>
        /// Same request shape as GetTaskList but against taskListSimple.htm. Both deserialize into
        /// mResult&lt;TaskInfo&gt;, so callers read the same fields from either one.
        /// </summary>
        protected internal static mResult<TaskInfo> GetTaskListSimple(string Query) {
            List<KeyValuePair<string, string>> QueryList = new List<KeyValuePair<string, string>>();
            QueryList.Add(new KeyValuePair<string, string>("s", Query));
            string Parameter = BuildParam(QueryList);
            return GetRemoteSource<mResult<TaskInfo>, StringContent>("task/taskListSimple.htm?" + Parameter, HttpMethod.Get);
        }
        /// <summary>
        /// 保存任务
        /// </summary>
        /// <param name="Query"></param>
        /// <returns></returns>
        protected internal static mResult<string> AddTask(string Query) {
            List<KeyValuePair<string, string>> QueryList = new List<KeyValuePair<string, string>>();
            // Zip replaces Query before it is added, so the form field carries the Zip output.
            // UpdateTask and ApprovalTask do the same, while upLoad posts its query unchanged.
            Query = Zip(Query);
            QueryList.Add(new KeyValuePair<string, string>("s", Query));
            // FormUrlEncodedContent sends the pair as an application/x-www-form-urlencoded body,
            // so the payload travels in the body rather than the URL.
            FormUrlEncodedContent Content = new FormUrlEncodedContent(QueryList);
            return GetRemoteSource<mResult<string>, FormUrlEncodedContent>("task/addTask.htm", HttpMethod.Post, Content);
        }
        /// <summary>
        /// 修改任务
        /// </summary>
        /// <param name="Query"></param>
        /// <returns></returns>
        protected internal static mResult<string> UpdateTask(string Query) {
            List<KeyValuePair<string, string>> QueryList = new List<KeyValuePair<string, string>>();
            // Zip runs before the field is added, as in AddTask, so upTask.htm also receives the
            // Zip output.
            Query = Zip(Query);
            QueryList.Add(new KeyValuePair<string, string>("s", Query));
            FormUrlEncodedContent Content = new FormUrlEncodedContent(QueryList);
            return GetRemoteSource<mResult<string>, FormUrlEncodedContent>("task/upTask.htm", HttpMethod.Post, Content);
        }
        /// <summary>
        /// 任务详情
        /// </summary>
        /// <param name="Query"></param>
        /// <returns></returns>
        protected internal static mResult<TaskInfo> GetTaskInfo(string Query) {
            List<KeyValuePair<string, string>> QueryList = new List<KeyValuePair<string, string>>();
            QueryList.Add(new KeyValuePair<string, string>("s", Query));
            string Parameter = BuildParam(QueryList);
            // Uses the same single-"s" GET as the list calls and deserializes into
            // mResult<TaskInfo>.
            return GetRemoteSource<mResult<TaskInfo>, StringContent>("task/taskDetail.htm?" + Parameter, HttpMethod.Get);


        }
        /// <summary>
        /// 删除任务
        /// </summary>
        /// <param name="Query"></param>
        /// <returns></returns>
        protected internal static mResult<string> DeleteTask(string Query) {
            List<KeyValuePair<string, string>> QueryList = new List<KeyValuePair<string, string>>();
            QueryList.Add(new KeyValuePair<string, string>("s", Query));
            string Parameter = BuildParam(QueryList);
            // Sent as a GET with the query in the URL. The endpoint path deleteFlowTask.htm
            // differs from the method name.
            return GetRemoteSource<mResult<string>, StringContent>("task/deleteFlowTask.htm?" + Parameter, HttpMethod.Get);

        }

        /// <summary>
        /// 活动记录
        /// </summary>
        /// <param name="Query"></param>
        /// <returns></returns>
        protected internal static mResult<Dictionary<int, List<flowNode>>> GetHistoryMembers(string Query) {
            List<KeyValuePair<string, string>> QueryList = new List<KeyValuePair<string, string>>();

            QueryList.Add(new KeyValuePair<string, string>("s", Query));
            string Parameter = BuildParam(QueryList);
            // The response is deserialized as a map from int keys to lists of flowNode, from
            // other/ rather than task/. The meaning of the keys comes from the server.
            return GetRemoteSource<mResult<Dictionary<int, List<flowNode>>>, StringContent>("other/findHistoryNodes.htm?" + Parameter, HttpMethod.Get);
        }
        /// <summary>
        /// 项目人员
        /// </summary>
        /// <param name="Query"></param>
        /// <returns></returns>
        protected internal static mResult<ProjectMember> GetMembers(string Query) {
            List<KeyValuePair<string, string>> QueryList = new List<KeyValuePair<string, string>>();
            QueryList.Add(new KeyValuePair<string, string>("s", Query));
            string Parameter = BuildParam(QueryList);
            return GetRemoteSource<mResult<ProjectMember>, StringContent>("other/projectContact.htm?" + Parameter, HttpMethod.Get);
        }

        /// <summary>
        /// 同意或者拒绝任务
        /// </summary>
        /// <param name="Query"></param>
        /// <returns></returns>
        protected internal static mResult<string> ApprovalTask(string Query) {
            List<KeyValuePair<string, string>> QueryList = new List<KeyValuePair<string, string>>();
            // Unlike AddTask and UpdateTask, the Zip output here goes through BuildParam into the
            // URL of a GET rather than into a form body.
            Query = Zip(Query);
            QueryList.Add(new KeyValuePair<string, string>("s", Query));
            string Parameter = BuildParam(QueryList);
            return GetRemoteSource<mResult<string>, StringContent>("task/approvalTask.htm?" + Parameter, HttpMethod.Get);
        }
        /// <summary>
        /// 变更记录
        /// </summary>
        /// <param name="Query"></param>
        /// <returns></returns>
        protected internal static mResult<flowApplyNode> GetFlowApplyDetailList(string Query) {
            List<KeyValuePair<string, string>> QueryList = new List<KeyValuePair<string, string>>();
            QueryList.Add(new KeyValuePair<string, string>("s", Query));
            string Parameter = BuildParam(QueryList);
            return GetRemoteSource<mResult<flowApplyNode>, StringContent>("task/flowApplyDetailList.htm?" + Parameter, HttpMethod.Get);
        }

        /// <summary>
        /// BIM模型
        /// </summary>
        /// <param name="Query"></param>
        /// <returns></returns>
        protected internal static mResult<NodeVo> GetModelList(string Query) {
            List<KeyValuePair<string, string>> QueryList = new List<KeyValuePair<string, string>>();
            QueryList.Add(new KeyValuePair<string, string>("s", Query));
            string Parameter = BuildParam(QueryList);
            return GetRemoteSource<mResult<NodeVo>, StringContent>("task/modelList.htm?" + Parameter, HttpMethod.Get);
        }
        /// <summary>
        /// 相关文档
        /// </summary>
        /// <param name="Query"></param>
        /// <returns></returns>
        protected internal static mResult<NodeVo> projectFileList(string Query) {
            List<KeyValuePair<string, string>> QueryList = new List<KeyValuePair<string, string>>();
            QueryList.Add(new KeyValuePair<string, string>("s", Query));
            string Parameter = BuildParam(QueryList);
            return GetRemoteSource<mResult<NodeVo>, StringContent>("task/projectFileList.htm?" + Parameter, HttpMethod.Get);
        }
        /// <summary>
        /// 模型挂接
        /// </summary>
        /// <param name="Query"></param>
        /// <returns></returns>
        protected internal static mResult<string> SaveModelPin(string Query) {
            // Uses a GET with the query in the URL, like every other call in this class apart from
            // the three form posts.
            List<KeyValuePair<string, string>> QueryList = new List<KeyValuePair<string, string>>();
            QueryList.Add(new KeyValuePair<string, string>("s", Query));
            string Parameter = BuildParam(QueryList);

            return GetRemoteSource<mResult<string>, StringContent>("task/saveModelPin.htm?" + Parameter, HttpMethod.Get);
        }
        /// <summary>
        /// 从pc上传
        /// </summary>
        /// <param name="Query"></param>
        /// <returns></returns>
        protected internal static mResult<string> upLoad(string Query) {
            List<KeyValuePair<string, string>> QueryList = new List<KeyValuePair<string, string>>();

            QueryList.Add(new KeyValuePair<string, string>("s", Query));
            // Posted as a form body like AddTask, but without Zip, so uploadFromPc.htm receives
            // Query exactly as the caller built it.
            FormUrlEncodedContent Content = new FormUrlEncodedContent(QueryList);
            return GetRemoteSource<mResult<string>, FormUrlEncodedContent>("task/uploadFromPc.htm", HttpMethod.Post, Content);
        }
        /// <summary>
        /// The response is typed as mResult&lt;string&gt;, unlike the list calls that deserialize
        /// into model types.
        /// </summary>
        protected internal static mResult<string> GetDeleteTaskList(string Query) {
            List<KeyValuePair<string, string>> QueryList = new List<KeyValuePair<string, string>>();
            QueryList.Add(new KeyValuePair<string, string>("s", Query));
            string Parameter = BuildParam(QueryList);

            return GetRemoteSource<mResult<string>, StringContent>("task/getDeleteFlowTask.htm?" + Parameter, HttpMethod.Get);
        }
    }
}
