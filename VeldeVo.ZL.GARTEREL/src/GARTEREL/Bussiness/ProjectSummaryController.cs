using GalaSoft.MvvmLight.Messaging;
using VeldeVo.ZL.Bussiness;
using VeldeVo.ZL.Bussiness.CellSummary;
using VeldeVo.ZL.Entity.Enum;
using VeldeVo.ZL.Service.TreeListOper;
using Constant = VeldeVo.ZL.Entity.Constant.Constant;

namespace VeldeVo.ZL.GARTEREL.Bussiness
{
    /// <summary>
    /// 项目数据汇总进度消息
    /// </summary>
    public class OperationParam
    {
        /// <summary>
        /// 进度说明
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// 汇总是否已结束
        /// </summary>
        public bool IsFinished { get; set; }

        /// <summary>
        /// 失败原因，成功时为空
        /// </summary>
        public string Error { get; set; }
    }

    /// <summary>
    /// 项目汇总：按所选汇总类型统计工程节点，进度发到 ProjectDataGridSummaryOpeToken
    /// </summary>
    public class ProjectSummaryController
    {
        private readonly ProjectOperation _projectOperation;
        private readonly ProjectTreeNode _rootNode;
        private readonly SummaryType _type;

        public ProjectSummaryController(ProjectOperation projectOperation, ProjectTreeNode rootNode, SummaryType type)
        {
            _projectOperation = projectOperation;
            _rootNode = rootNode;
            _type = type;
        }

        /// <summary>
        /// 打开工程所用的资料，再按汇总类型统计
        /// </summary>
        public void DoWork()
        {
            Send(new OperationParam { Message = "正在汇总项目数据……" });
            string error;
            using (var templateOperation = new TemplateOperation())
            {
                _projectOperation.GetMappeTemplates().ForEach(t => templateOperation.OpenTemplate(t.File));
                error = new SummaryNodeByType(templateOperation, _rootNode.TemplatePackGuid).Summary(_rootNode, _projectOperation.ProjectMge, _type);
            }
            Send(new OperationParam { Message = string.IsNullOrEmpty(error) ? "汇总完成." : error, Error = error, IsFinished = true });
        }

        private static void Send(OperationParam param)
        {
            Messenger.Default.Send(param, Constant.MessageTokens.ProjectDataGridSummaryOpeToken);
        }
    }
}
