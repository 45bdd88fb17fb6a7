/*
 * Carries a single project tree node in CurrentNode; the node is null until a caller assigns it,
 * and no check is made.
 */
namespace VeldeVo.ZL.Bussiness.Message
{
    using global::VeldeVo.ZL.Service.TreeListOper;

    public class ChangeProjectNodeMessage
    {
        private ProjectTreeNode curNode;

        public ProjectTreeNode CurrentNode
        {
            get
            {
                return this.curNode;
            }
            set
            {
                this.curNode = value;
            }
        }
    }
}
