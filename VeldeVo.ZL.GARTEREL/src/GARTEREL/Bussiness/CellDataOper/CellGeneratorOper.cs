using System.Collections.ObjectModel;
using System.Linq;
using VeldeVo.ZL.Bussiness;
using VeldeVo.ZL.Library.CommonParam;
using VeldeVo.ZL.Service.TreeListOper;

namespace VeldeVo.ZL.GARTEREL.Bussiness.CellDataOper
{
    /// <summary>
    /// 计划构建：按归档目录的计划，把一个部位的模板节点建成工程中的单元
    /// </summary>
    public class CellGeneratorOper
    {
        private readonly ProjectTreeNode _projectNode;
        private readonly bool _excludeSameIsCheck;
        /// <summary>
        /// 策划审核表选项：随计划传入，建立单元时不使用
        /// </summary>
        private readonly bool _createdPSAuditIsCheck;

        public CellGeneratorOper(ProjectTreeNode projectNode, bool excludeSameIsCheck, bool createdPSAuditIsCheck)
        {
            _projectNode = projectNode;
            _excludeSameIsCheck = excludeSameIsCheck;
            _createdPSAuditIsCheck = createdPSAuditIsCheck;
        }

        /// <summary>
        /// 在工程所用资料中找到计划所指的模板节点，以计划的部位与容量建立单元
        /// </summary>
        /// <returns>建立结果的说明</returns>
        public string GenerateCell(PlanCreateCellInfo cell)
        {
            var projectOperation = new ProjectOperation(_projectNode.ProjectMge);
            using (var templateOperation = new TemplateOperation())
            {
                var pack = projectOperation.GetMappeTemplates().FirstOrDefault(p => p.TemplateId == cell.TemplatePackId);
                var packGuid = pack == null ? string.Empty : templateOperation.OpenTemplate(pack.File);
                var templateNode = templateOperation.GetTemplateTreeNodeById(cell.PartTemplateId, packGuid);
                if (templateNode == null)
                {
                    return $"{cell.PartName}：未找到模板节点";
                }
                var selected = templateOperation.GetSelectedObjects(templateNode, new ObservableCollection<string> { cell.PartName }).First();
                var result = projectOperation.CreateCellFromPlan(selected, _projectNode.ProjectId, _excludeSameIsCheck, cell.Capacity, cell.CapacityJson);
                return result.Item1 ? $"{cell.PartName}：{templateNode.NodeName}建立完成" : $"{cell.PartName}：{templateNode.NodeName}建立失败";
            }
        }
    }
}
