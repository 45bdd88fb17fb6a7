/*
 * Carries one template tree node in CurrentTemplateNode, stored as given and null until assigned.
 */
namespace VeldeVo.ZL.Bussiness.Message
{
    using global::VeldeVo.ZL.Service.TreeListOper;

    public class CreateNewCellByTemplateMessage
    {
        private TemplateTreeNode curTemplateNode;

        public TemplateTreeNode CurrentTemplateNode
        {
            get
            {
                return this.curTemplateNode;
            }
            set
            {
                this.curTemplateNode = value;
            }
        }
    }
}
