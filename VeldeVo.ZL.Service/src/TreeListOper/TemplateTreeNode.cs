/*
 * Adds template and user-template manager objects to the tree node and hides the inherited string
 * NodeId and ParentId behind int properties of the same names.
 */
using System.Runtime.CompilerServices;
using VeldeVo.ZL.DBSqlite.DbContexts.Template;

namespace VeldeVo.ZL.Service.TreeListOper
{
    public class TemplateTreeNode : TreeNode
    {
        private int _nodeId;
        private int _parentId;
        private ITemplateMge _templateMge;
        private IUserTemplateMge _userTemplateMge;


        /// <summary>
        /// The manager references sit behind plain setters with no change notice.
        /// </summary>
        public ITemplateMge TemplateMge
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _templateMge; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _templateMge = value; }
        }

        /// <summary>
        /// new hides the base member rather than overriding it, and the int is stored apart from
        /// the base string. After setting NodeId = 5 here, reading NodeId through a TreeNode
        /// reference still gives the empty string. Both members raise PropertyChanged under the
        /// name NodeId.
        /// </summary>
        public new int NodeId
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _nodeId; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { Set(ref _nodeId, value); }
        }

        public new int ParentId
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _parentId; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { Set(ref _parentId, value); }
        }

        public IUserTemplateMge UserTemplateMge
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _userTemplateMge; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _userTemplateMge = value; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public TemplateTreeNode() { }

    }
}
