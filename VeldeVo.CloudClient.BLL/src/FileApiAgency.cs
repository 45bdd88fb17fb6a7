/*
 * Wraps the server's Node endpoint for project file management: querying node lists, building a
 * local folder path from a chain of nodes, and creating, renaming, moving and deleting file and
 * directory nodes. Every method sends its request through the inherited GetRemoteSource and either
 * returns the mResult as is or reduces it to its Success flag, a node ID, a list or a path. The
 * instance holds no state of its own. GetPathOfNodeName is the only method that catches
 * exceptions; it logs them and returns whatever path it had built.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using VeldeVo.CloudClient.Model;
using VeldeVo.CloudCommon.Model;
using VeldeVo.Log;
using VeldeVo.Common.Extension;

namespace VeldeVo.CloudClient.BLL
{
    /// <summary>
    /// 文件服务类
    /// </summary>
    public class FileApiAgency : WebApiAgencyBase
    {
        /// <summary>
        /// Requests the nodes listed in nodeidpath for the project, sorted with OrderBy=2, and
        /// joins their names into a relative path. Returns an empty string when the request reports
        /// failure.
        /// </summary>
        protected internal string GetPathOfNodeName(string nodeidpath, string projectid, bool isDocumentCache)
        {
            string path = "";
            try
            {
                StringBuilder sbNodeList = new StringBuilder();
                // nodeidpath and projectid are appended to the query exactly as given.
                sbNodeList.Append("?NodeIDs=" + nodeidpath);
                sbNodeList.Append("&ProjectID=" + projectid);
                sbNodeList.Append("&OrderBy=2");
                mResult<mNodeExt> nodeResult = GetRemoteSource<mResult<mNodeExt>, object>("Node" + sbNodeList.ToString(), HttpMethod.Get);

                if (!nodeResult.Success)
                    return path;

                // The loop stops at Count - 1, so the name of the last returned node is left out.
                // For nodes A, B, C the result is Path.Combine(A, B). With zero or one item the
                // path stays empty.
                for (int i = 0; i < nodeResult.Items.ToList().Count - 1; i++)
                {
                    path = Path.Combine(path, nodeResult.Items.ToList()[i].NodeName);
                    // When isDocumentCache is true, the fixed folder 文档资料 is inserted right after
                    // the first node's name. For nodes A, B, C this gives A, 文档资料, B.
                    if (i == 0 & isDocumentCache)
                    {
                        path = Path.Combine(path, "文档资料");
                    }
                }
                return path;
            }
            catch (Exception e)
            {
                PmLog.Instance.Error(GetType(), e);
                PmLog.Instance.Error(typeof(FileApiAgency), "Failed to InnerGetFiles with error info: {0}", e.Message);
                // On an exception the caller gets the partial path built so far, which may be
                // empty.
                return path;
            }
        }

        #region 项目文件管理目录树方法

        /// <summary>
        /// 项目文件管理文件名获取
        /// </summary>
        /// <returns>返回列表</returns>
        protected internal mResult<mNodeExt> GetFileFolder(mNodeExt model)
        {
            // Sends model.SerToUrlParam() as the query of a GET on Node. GetFiles and
            // GetSubProjectNodes send exactly the same request.
            return GetRemoteSource<mResult<mNodeExt>, object>("Node?" + model.SerToUrlParam(), HttpMethod.Get);
        }

        /// <summary>
        /// 项目文件管理文件名获取
        /// </summary>
        /// <returns>返回列表</returns>
        protected internal mResult<mNodeExt> GetFiles(mNodeExt model)
        {
            return GetRemoteSource<mResult<mNodeExt>, object>("Node?" + model.SerToUrlParam(), HttpMethod.Get);
        }

        /// <summary>
        /// 子工程根目录，因为子工程位置可能会修改，因此每次的根目录都从此处获取
        /// </summary>
        /// <returns>返回列表</returns>
        protected internal mResult<mNodeExt> GetSubProjectNodes(mNodeExt model)
        {
            return GetRemoteSource<mResult<mNodeExt>, object>("Node?" + model.SerToUrlParam(), HttpMethod.Get);
        }

        /// <summary>
        /// 获取所有 文件节点，为了判断 文件名、文件夹是否已经存在
        /// </summary>
        /// <param name="parentNodeId"></param>
        /// <param name="projectid"></param>
        /// <returns></returns>
        protected internal List<mNodeExt> GetAllFileNodeInfo(Guid? parentNodeId, Guid? projectid)
        {
            // A null parentNodeId or projectid gives an empty value in the query, because string
            // concatenation turns null into an empty string.
            var query = "?ParentID=" + parentNodeId + "&ProjectID=" + projectid;
            StringBuilder sbNodeList = new StringBuilder();
            sbNodeList.Append(query);
            // Limits the result to directory and file nodes, sent as their integer enum values
            // separated by a comma.
            sbNodeList.Append($"&NodeTypes={(int)eNodeType.DirectoryNode},{(int)eNodeType.FileNode}");
            // Asks for a single page of up to 10000 nodes, so the name check can see the siblings
            // in one call.
            sbNodeList.Append("&PageSize=10000");
            var result = GetRemoteSource<mResult<mNodeExt>, mNodeExt>("Node" + sbNodeList.ToString(), HttpMethod.Get);
            // Success is not checked here; whatever Items holds is copied into a new list.
            var list = result.Items;
            return list.ToList();
        }
 
        /// <summary>
        /// 创建 文件 
        /// </summary>
        /// <param name="mfile"></param>
        /// <returns></returns>
        protected internal mResult<MNodeResultExt> AddFile(mNodeExt mfile)
        {
            // Returns the full server result, read as MNodeResultExt, to the caller.
            return GetRemoteSource<mResult<MNodeResultExt>, mNodeExt>("Node", HttpMethod.Post,
                mfile);
        }

        /// <summary>
        /// 创建 文件 
        /// </summary>
        /// <param name="mfile"></param>
        /// <param name="nodeId"></param>
        /// <returns></returns>
        protected internal bool AddFile(mNodeExt mfile, out Guid nodeId)
        {
            // Unlike the other overload, the response is read as mResult<mNodeExt>, and only the
            // created node's ID and the Success flag are passed back.
            var result = GetRemoteSource<mResult<mNodeExt>, mNodeExt>("Node", HttpMethod.Post,
                mfile);

            // A result with no Item leaves nodeId as Guid.Empty, and Success is returned as is.
            nodeId = result.Item?.NodeID ?? Guid.Empty;
            return result.Success;
        }

        /// <summary>
        /// 修改目录名字
        /// 只需要改文件目录，文件只需要改文件别名即可
        /// </summary>
        /// <param name="nodeId"></param>
        /// <param name="fieldvalue"></param>
        /// <returns></returns>
        protected internal mResult<mNodeExt> ModifyNodeName(Guid nodeId, string fieldvalue)
        {
            // The new name is URL-encoded into the query, and the PUT body is an empty string. The
            // result is returned unchanged.
            return GetRemoteSource<mResult<mNodeExt>, string>($"Node/{nodeId}/rename?nodeName={System.Web.HttpUtility.UrlEncode(fieldvalue)}"
                                             , HttpMethod.Put,
                                              "");
        }
        /// <summary>
        /// 修改文件别名
        /// </summary>
        /// <param name="nodeId">节点Id</param>
        /// <param name="nodealias">文件别名</param>
        /// <returns>返回结果</returns>
        protected internal bool ModifyNodeAlias(Guid nodeId, string nodealias)
        {
            // Same request shape as ModifyNodeName, but against renamealias and reduced to the
            // Success flag.
            return GetRemoteSource<mResult<mNodeExt>, string>($"Node/{nodeId}/renamealias?nodeAlias={System.Web.HttpUtility.UrlEncode(nodealias)}"
                                            , HttpMethod.Put,
                                             "").Success;
        }
        ///<summary>
        ///修改文件目录位置。
        ///</summary>
        ///<param name="nodeId">节点Id</param>
        ///<param name="fieldvalue">新的父节点Id</param>
        ///<returns>操作结果</returns>
        protected internal bool ModifyNodeParent(Guid nodeId, string fieldvalue)
        {
            // fieldvalue goes into the ParentID query parameter as given, so it should be the new
            // parent node ID in string form.
            return GetRemoteSource<mResult<mNodeExt>, string>($"Node/{nodeId}/movenode?ParentID={fieldvalue}"
                                             , HttpMethod.Put,
                                              "").Success;
        }

        ///<summary>
        ///删除文件方法；根据网页方法删除
        ///</summary>
        ///<param name="nodeId">节点Id</param>
        ///<returns>操作结果</returns>
        protected internal bool DelFile(Guid nodeId)
        {
            // A DELETE on the node's route with no body; only Success reaches the caller.
            return GetRemoteSource<mResult<mNodeExt>, object>($"Node/{nodeId}"
                                          , HttpMethod.Delete).Success;


        }
        #endregion

    }
}
