/*
 * Carries one project tree node in CurrentNode, kept exactly as assigned and null by default.
 */
namespace VeldeVo.ZL.Bussiness.Message
{
    using global::VeldeVo.ZL.Service.TreeListOper;

    public class EditProjectNodeFileMessage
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
