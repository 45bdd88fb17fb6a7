/*
 * Declares the string-keyed DbProjectNodes operations with trigger calls. It adds child lookups
 * and counts by parent id, parent, root and node lookups, id lookups, the largest order id under a
 * parent, and the GetAllCldNodes variants.
 */
using VeldeVo.ZL.Entity.Entities.Project;

namespace VeldeVo.ZL.DBSqlite.DbContexts.Project
{
    public interface IProjectNodesMge : ITableOperationBase<string, DbProjectNodes>, IProjectTrigger
    {

        DbProjectNodes[] GetChildNodes(string parentId);

        /// <summary>
        /// Sets the node's properties named in values (an object whose properties carry the new values).
        /// </summary>
        bool Update(string id, object values);

        int GetChildNodeCount(string parentId);

        DbProjectNodes GetParentNode(string parentId);

        string GetNodeId(string id);

        string GetParentId(string id);

        int GetMaxOrderId(string parentId);

        DbProjectNodes GetProjectRootById(string projectId);

        DbProjectNodes GetProjectNodeById(string id);

        /// <summary>
        /// The GetAllCldNodes variants start either from one node id or from an array of nodes.
        /// </summary>
        DbProjectNodes[] GetAllCldNodesByNodeIdDbHelper(string nodeId);

        DbProjectNodes[] GetAllCldNodesByNodeList(DbProjectNodes[] nodes);

        DbProjectNodes[] GetAllCldNodesByNodeIdAndFirstCldNotContainTypeId(string nodeId, int type);
    }
}
