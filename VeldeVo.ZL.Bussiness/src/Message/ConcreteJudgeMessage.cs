/*
 * Carries a single project tree node through CurNode, stored and returned as given with no null
 * check.
 */
namespace VeldeVo.ZL.Bussiness.Message
{
    using global::VeldeVo.ZL.Service.TreeListOper;

    public class ConcreteJudgeMessage
    {
        private ProjectTreeNode curNode;

        public ProjectTreeNode CurNode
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
