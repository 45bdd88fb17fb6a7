/*
 * Static wrappers over the server's Node endpoint: listing nodes, fetching ancestors and children,
 * deleting one or many nodes, setting a node's current revision, saving a 5D alias path, and
 * listing a project's DWG, model and document files. Most methods build a URL from the Api
 * constant or a literal route and pass it to the inherited GetRemoteSource. MuliNodeDeletes
 * instead builds its own HttpRequestMessage and hands GetRemoteSource a delegate that sends it.
 * Results are returned as mResult objects without further checks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Formatting;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using VeldeVo.CloudClient.Model;
using VeldeVo.CloudCommon.Model;
using VeldeVo.Common;
using VeldeVo.Common.Extension;
using VeldeVo.Log;

namespace VeldeVo.CloudClient.BLL
{
    /// <summary>
    /// 基础节点服务
    /// </summary>
    public class NodeApiAgency : WebApiAgencyBase
    {
        /// <summary>
        /// Base route for most requests here; SetCurrentVersion, RenameAliasFor5D and the
        /// GetProject methods write "Node" literally instead.
        /// </summary>
        private const string Api = "Node";

        /// <summary>
        /// 获取节点列表
        /// </summary>
        /// <returns>返回节点列表</returns>
        protected internal static mResult<mNodeExt> GetList(mNodeExt model)
        {
            var url = Api + "?" + model.SerToUrlParam();
            return GetRemoteSource<mResult<mNodeExt>, mOrg>(url, HttpMethod.Get);
        }

        /// <summary>
        /// 获取节点的祖先节点数据（包括根节点）
        /// </summary>
        /// <returns>返回节点列表</returns>
        protected internal static mResult<mNodeExt> GetNodeAncestors(string nodeId)
        {
            // nodeId is appended as a path segment as given; the ancestors come back in the
            // result's items.
            var url = Api + "/" + nodeId;
            return GetRemoteSource<mResult<mNodeExt>, object>(url, HttpMethod.Get);
        }

        /// <summary>
        /// 获取节点的下一级子节点列表，可以设置OrderBy参数，比如OrderBy=2表示按照节点名称排序
        /// </summary>
        /// <returns>返回节点列表</returns>
        protected internal static mResult<mNodeExt> GetNodeDescendants(mNodeExt node)
        {
            // Same URL shape as GetList, so sorting such as OrderBy=2 must be set on node before
            // the call.
            var url = Api + "?" + node.SerToUrlParam();
            return GetRemoteSource<mResult<mNodeExt>, object>(url, HttpMethod.Get);
        }

        /// <summary>
        /// 单节点删除
        /// </summary>
        /// <returns>返回操作结果</returns>
        protected internal static mResult<string> DeleteEntity(string nodeId)
        {
            string url = Api + "/" + nodeId;
            return GetRemoteSource<mResult<string>, object>(url, HttpMethod.Delete);
        }

        /// <summary>
        /// 多节点删除
        /// </summary>
        /// <returns>返回操作结果</returns>
        internal static mResult<string> MuliNodeDeletes(IEnumerable<string> nodeIds)
        {
            // A DELETE that carries a body can't be expressed through a URL and method alone, so
            // the request message is built here with the IDs as its content.
            HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Delete, Api + "/deletes");
            // The IDs are materialized into a string array and serialized as XML by
            // XmlMediaTypeFormatter.
            request.Content = new ObjectContent(nodeIds.ToArray().GetType(), nodeIds.ToArray(), new XmlMediaTypeFormatter());

            // The client is disposed when the using block exits, which happens after
            // GetRemoteSource returns.
            using (HttpClient client = Client("api"))
            {
                // The delegate replaces the URL, method and body, which are all passed as null, so
                // GetRemoteSource runs this prebuilt request.
                Func<Task<HttpResponseMessage>> act = () => client.SendAsync(request);
                return GetRemoteSource<mResult<string>, object>(null, null, null, act);
            }


        }


        /// <summary>
        /// 设置节点的版本号
        /// </summary>
        internal static mResult<string> SetCurrentVersion(string nodeId, string revisionId)
        {
            // nodeId and revisionId fill the route segments as given; the PUT sends no body.
            var url = string.Format("Node/{0}/SetCurrentVersion/{1}", nodeId, revisionId);
            return GetRemoteSource<mResult<string>, object>(url, HttpMethod.Put);
        }


        /// <summary>
        /// 保存已经下载的4D/5D文件的组织机构路径（文件别名）
        /// </summary>
        /// <param name="subProjectId">子工程节点Id</param>
        /// <param name="nodeAlias">子工程节点别名</param>
        /// <param name="filePath">文件本地路径</param>
        /// <returns></returns>
        internal static mResult<string> RenameAliasFor5D(Guid subProjectId, string nodeAlias, string filePath)
        {
            // nodeAlias and filePath are URL-encoded so that characters such as & or # in them
            // do not break the query string.
            var url = string.Format("Node/{0}/renamealiasfor5d?nodeAlias={1}&filePath={2}", subProjectId,
                Uri.EscapeDataString(nodeAlias ?? string.Empty), Uri.EscapeDataString(filePath ?? string.Empty));
            // The PUT carries no body; both values travel in the query string, and a null value is
            // sent as empty.
            return GetRemoteSource<mResult<string>, object>(url, HttpMethod.Put);
        }

        /// <summary>
        /// 获取项目目录下的sodispubDWGFig.dwg文件列表
        /// </summary>
        /// <param name="model">参数实体</param>
        /// <returns>项目目录下的sodispubDWGFig.dwg文件列表</returns>
        internal static mResult<MNodeResultExt> GetProjectDWGs(mNodeExt model)
        {
            // GetProjectDWGs, GetProjectModels and GetProjectDocs differ only in their route
            // segment. Each appends the model's query parameters and reads the result as
            // MNodeResultExt.
            return GetRemoteSource<mResult<MNodeResultExt>, object>("Node/GetProjectDWGs?"
                + model.SerToUrlParam(), HttpMethod.Get);
        }

        /// <summary>
        /// 获取项目目录下的.cmp文件列表
        /// </summary>
        /// <param name="model">参数实体</param>
        /// <returns>项目目录下的.cmp文件列表</returns>
        internal static mResult<MNodeResultExt> GetProjectModels(mNodeExt model)
        {
            return GetRemoteSource<mResult<MNodeResultExt>, object>("Node/GetProjectModels?"
                + model.SerToUrlParam(), HttpMethod.Get);
        }

        /// <summary>
        /// 获取项目目录下的sodispubDocFig.pdf文件列表
        /// </summary>
        /// <param name="model">参数实体</param>
        /// <returns>项目目录下的sodispubDocFig.pdf文件列表</returns>
        internal static mResult<MNodeResultExt> GetProjectDocs(mNodeExt model)
        {
            return GetRemoteSource<mResult<MNodeResultExt>, object>("Node/GetProjectDocs?"
                + model.SerToUrlParam(), HttpMethod.Get);
        }
    }
}
