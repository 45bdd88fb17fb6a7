/*
 * Extends the tree node with a project manager object, a template pack id, a project id and an
 * expand flag. Name is another way to reach the inherited NodeName. DbFile is read through the
 * manager and gives null while no manager is set.
 */
using System.Runtime.CompilerServices;
using VeldeVo.ZL.DBSqlite.DbContexts.Project;

namespace VeldeVo.ZL.Service.TreeListOper
{
    public class ProjectTreeNode : TreeNode
    {
        /// <summary>
        /// 节点名称（同 NodeName）
        /// </summary>
        public string Name
        {
            // Writes go through NodeName's setter, so PropertyChanged is raised under the name
            // NodeName, never under Name.
            get { return NodeName; }
            set { NodeName = value; }
        }

        /// <summary>
        /// These four fields sit behind plain setters that raise no PropertyChanged, unlike most of
        /// the inherited properties.
        /// </summary>
        private IProjectMge _projectMge;
        private string _templatePackGuid;
        private string _projectId;
        private bool _isExpand;
        public IProjectMge ProjectMge
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _projectMge; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _projectMge = value; }
        }

        /// <summary>
        /// 工程数据库文件（项目管理对象的 DbFile）
        /// </summary>
        public string DbFile => _projectMge?.DbFile;

        public string TemplatePackGuid
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _templatePackGuid; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _templatePackGuid = value; }
        }

        public string ProjectId
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _projectId; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _projectId = value; }
        }

        public bool IsExpand
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _isExpand; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _isExpand = value; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ProjectTreeNode()
        {

        }

    }
}
