using VeldeVo.ZL.Service.TreeListOper;

namespace VeldeVo.ZL.Bussiness.Message
{
    /// <summary>
    /// 批量打印单元格消息
    /// </summary>
    public class BatchPrintMessage
    {
        /// <summary>
        /// 项目列表根节点
        /// </summary>
        private ProjectTreeNode _Root;
        
        /// <summary>
        /// 项目列表根节点
        /// </summary>
        public ProjectTreeNode Root
        {
            get { return _Root; }
            set { _Root = value; }
        }
    }
}
