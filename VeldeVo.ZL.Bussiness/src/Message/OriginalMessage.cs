/*
 * Pairs the current project tree's template node with the clicked node in one message; both
 * auto-properties stay null until the sender sets them.
 */
using VeldeVo.ZL.Service.TreeListOper;








namespace VeldeVo.ZL.Bussiness.Message

{
    public class OriginalMessage

    {

        /// <summary>

        /// 当前项目树的模板节点

        /// </summary>

        public TemplateTreeNode tempNode

        {

            get;

            set;

        }



        /// <summary>

        /// 点击选择的当前的节点

        /// </summary>

        public ProjectTreeNode CurNode

        {

            get;

            set;

        }

    }

}
