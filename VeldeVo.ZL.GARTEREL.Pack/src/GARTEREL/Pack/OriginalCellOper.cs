using System;
using VeldeVo.ZL.Cell.WinCell.Base;
using VeldeVo.ZL.Objects.Convert;
using VeldeVo.ZL.Service;
using VeldeVo.ZL.Service.TreeListOper;

namespace VeldeVo.ZL.GARTEREL.Pack
{
    /// <summary>
    /// 原始记录视图（CellPack.ViewData）：自身的表格是文档的副本，作原始记录续页的模板；
    /// 工作包与文档共用，Insert 等写入都落在 PmPack.SheetIndex 指定的文档工作表上。
    /// </summary>
    public class OriginalCellOper : CellOper
    {
        /// <summary>
        /// 一行原始记录的记录格数
        /// </summary>
        private const int RecordCells = 10;

        private readonly OriginalViewDto _viewDto;

        public OriginalCellOper(IPMCell cell, CellPack pack, OriginalViewDto viewDto) : base(cell, pack)
        {
            _viewDto = viewDto;
        }

        #region 布局
        /// <summary>
        /// 以下各列由 IntegrationBuildBaseInfo 从前置项读出，未配置时为 -1
        /// </summary>
        public int COriginCellNumColumn { get; private set; } = -1;

        public int COriginCellProColumn { get; private set; } = -1;

        public int COriginCellPositionColumn { get; private set; } = -1;

        public int COriginCellRecordColumn { get; private set; } = -1;

        public int COriginCellRemarksColumn { get; private set; } = -1;

        public int COriginCellPositionStartRowIndex => PmPack.COriginCellPositionStartRowIndex;

        public int COriginCellPositionEndRowIndex => PmPack.COriginCellPositionEndRowIndex;

        /// <summary>
        /// 交表人单元格的名称（如 "D12"），未配置时为空
        /// </summary>
        public string COriginCellPositionHandinPeopleSign => CellHelper.GetCellName(PmPack.COriginCellPositionHandinPeopleSign);
        #endregion

        /// <summary>
        /// 读入原始记录布局：记录行（见 CellPack.UpdataCellPack）与编号、检查项目、检查部位、记录、备注各列；
        /// isAeration 时另把表头与批复单名单的位置和现值填入视图的 OriginalViewDto。
        /// 模板没有配置记录行或记录列时返回 false。
        /// </summary>
        public bool IntegrationBuildBaseInfo(bool isAeration = false)
        {
            PmPack.UpdataCellPack();
            COriginCellNumColumn = PmPack.GetPreConfigPosition("原件编号").Col;
            COriginCellProColumn = PmPack.GetPreConfigPosition("原件检查项目").Col;
            COriginCellPositionColumn = PmPack.GetPreConfigPosition("原件检查部位").Col;
            COriginCellRecordColumn = PmPack.GetPreConfigPosition("部分（原始记录表）").Col;
            COriginCellRemarksColumn = PmPack.GetPreConfigPosition("原件备注").Col;
            if (isAeration && _viewDto != null)
            {
                FillViewDto(_viewDto);
            }
            return COriginCellPositionStartRowIndex >= 0 && COriginCellPositionEndRowIndex >= COriginCellPositionStartRowIndex
                && COriginCellRecordColumn >= 0;
        }

        /// <summary>
        /// 每项取与属性同名的前置项：行为其单元格的行，值为文档中该格的内容，值列为其所在列
        /// </summary>
        private void FillViewDto(OriginalViewDto dto)
        {
            string Read(string item, Action<int> setRow)
            {
                CellSign pos = PmPack.GetPreConfigPosition(item);
                if (pos.Row < 0)
                {
                    return string.Empty;
                }
                setRow(pos.Row);
                dto.SheetColIndex = pos.Col;
                return PmPack.Container.GetCellString(pos);
            }
            dto.ProjectName = Read(nameof(dto.ProjectName), r => dto.ProjectRow = r);
            dto.ConsignNum = Read(nameof(dto.ConsignNum), r => dto.ConsignNumRow = r);
            dto.ConcreteStrength = Read(nameof(dto.ConcreteStrength), r => dto.ConcreteRow = r);
            dto.ProjectPart = Read(nameof(dto.ProjectPart), r => dto.ProjectPartRow = r);
            dto.ProjectInspect = Read(nameof(dto.ProjectInspect), r => dto.ProjectInspectRow = r);
            dto.UsingInstrument = Read(nameof(dto.UsingInstrument), r => dto.UsingInstrumentRow = r);
            dto.InspectionTime = Read(nameof(dto.InspectionTime), r => dto.InspectionTimeRow = r);
            dto.InspectionDate = Read(nameof(dto.InspectionDate), r => dto.InspectionDateRow = r);
            dto.WeatherCondition = Read(nameof(dto.WeatherCondition), r => dto.WeatherConditionRow = r);
            dto.DetectionBasis = Read(nameof(dto.DetectionBasis), r => dto.DetectionBasisRow = r);
            dto.ConstructionPeriod = Read(nameof(dto.ConstructionPeriod), r => dto.ConstructionPeriodRow = r);
            dto.SupervisorPeriod = Read(nameof(dto.SupervisorPeriod), r => dto.SupervisorPeriodRow = r);
            dto.Note = Read(nameof(dto.Note), r => dto.NoteRow = r);
            int rowDifference = PmPack.RowDifferenceNew;
            dto.ReportLetterAuthKeyPeople = Read(nameof(dto.ReportLetterAuthKeyPeople), r => dto.ReportLetterAuthKeyPeopleRow = dto.ReportLetterAuthKeyPeopleRowIndex = r);
            dto.ReportLetterUnitPeople = Read(nameof(dto.ReportLetterUnitPeople), r => { dto.ReportLetterUnitPeopleRow = r; dto.ReportLetterUnitPeopleRowNew = r + rowDifference; });
            dto.ApplicstionUnit = Read(nameof(dto.ApplicstionUnit), r => { dto.ApplicstionUnitRow = r; dto.ApplicstionUnitRowNew = r + rowDifference; });
            dto.ApplicationPosition = Read(nameof(dto.ApplicationPosition), r => { dto.ApplicationPositionRow = r; dto.ApplicationPositionRowNew = r + rowDifference; });
            dto.ApplicationStartTime = Read(nameof(dto.ApplicationStartTime), r => { dto.ApplicationStartTimeRow = r; dto.ApplicationStartTimeRowNew = r + rowDifference; });
            dto.ApplicationEndTime = Read(nameof(dto.ApplicationEndTime), r => { dto.ApplicationEndTimeRow = r; dto.ApplicationEndTimeRowNew = r + rowDifference; });
            dto.FillUnit = Read(nameof(dto.FillUnit), r => { dto.FillUnitRow = r; dto.FillUnitRowNew = r + rowDifference; });
            dto.FillPosition = Read(nameof(dto.FillPosition), r => { dto.FillPositionRow = r; dto.FillPositionRowNew = r + rowDifference; });
            dto.FillPeople = Read(nameof(dto.FillPeople), r => { dto.FillPeopleRow = r; dto.FillPeopleRowNew = r + rowDifference; });
            dto.PageRow = PmPack.COriginCellPagePosition;
        }

        #region 写原始记录
        private CellSign At(int col, int row)
        {
            return new CellSign(col, row, PmPack.SheetIndex);
        }

        /// <summary>
        /// 判定标准标记，作编号格的批注（读回时即 OriginalMarkCriterion）
        /// </summary>
        public void InsertOriginalMarkInfo(int col, int row, string mark)
        {
            PmPack.Container.SetCellNote(At(col, row), mark);
        }

        /// <summary>
        /// 检查项目名称
        /// </summary>
        public void InsertDataSubitem(int col, int row, string proName)
        {
            PmPack.CellSetValue(col, row, proName);
        }

        /// <summary>
        /// 判定标准，作检查部位格的批注
        /// </summary>
        public void InsertOriginalCriteriaInfo(int col, int row, string criterion)
        {
            PmPack.Container.SetCellNote(At(col, row), criterion);
        }

        /// <summary>
        /// 检查部位写在部位列，记录写在记录列；isWhole 时本行的十个记录格先合并为一格（整条记录）
        /// </summary>
        public void InsertPositionInfo(int positionCol, int recordCol, int row, string positions, string record, bool isWhole)
        {
            PmPack.CellSetValue(positionCol, row, positions);
            if (isWhole)
            {
                MergeCell(recordCol, row, recordCol + RecordCells - 1, row);
            }
            PmPack.CellSetValue(recordCol, row, record);
        }

        /// <summary>
        /// 评定信息：计入统计且有公标判据式的项，在本行记录格加判定模型批注（原始记录评定按它取值判定），
        /// 记录格为空时填入当前值。col 为本行检查部位列；node 为所属节点，此处不需要。
        /// </summary>
        public void InsertIsEvaluateInfo(int col, int row, bool isCountProjecs, string gbExpress, string curValue, TreeNode node)
        {
            if (!isCountProjecs || string.IsNullOrEmpty(gbExpress?.Split(';')[0]))
            {
                return;
            }
            CellSign record = At(COriginCellRecordColumn, row);
            PmPack.Container.SetCellNote(record, Converter<JudgeCellOrignModel>.JsonSerialize(new JudgeCellOrignModel
            {
                GBExpress = gbExpress,
                Sheet = record.Sheet,
                RecordColoumn = record.Col,
                RecordRow = row,
                TotalCount = 1,
                CurRowCount = 1
            }));
            if (!string.IsNullOrEmpty(curValue) && string.IsNullOrEmpty(PmPack.Container.GetCellString(record)))
            {
                PmPack.Container.SetCellString(record, curValue);
            }
        }

        /// <summary>
        /// 备注
        /// </summary>
        public void InsertRemarkInfo(int col, int row, string remarks)
        {
            PmPack.CellSetValue(col, row, remarks);
        }

        /// <summary>
        /// 续行：编号格的标记与检查项目沿用上一行（本行已有的不变），记录写入本行记录格
        /// </summary>
        public void InsertContinueOriginalMarkInfo(int numCol, int proCol, int row, string record)
        {
            if (string.IsNullOrEmpty(PmPack.Container.GetCellNote(At(numCol, row))))
            {
                PmPack.Container.SetCellNote(At(numCol, row), PmPack.Container.GetCellNote(At(numCol, row - 1)));
            }
            if (string.IsNullOrEmpty(PmPack.Container.GetCellString(At(proCol, row))))
            {
                PmPack.CellSetValue(proCol, row, PmPack.Container.GetCellString(At(proCol, row - 1)));
            }
            PmPack.CellSetValue(COriginCellRecordColumn, row, record);
        }

        /// <summary>
        /// 合并文档当前工作表（PmPack.SheetIndex）上的区域
        /// </summary>
        public void MergeCell(int startCol, int startRow, int endCol, int endRow)
        {
            PmPack.Container.MergeCell(PmPack.SheetIndex, startCol, startRow, endCol, endRow);
        }

        public void CellSetString(int col, int row, string value)
        {
            PmPack.CellSetValue(col, row, value);
        }
        #endregion

        /// <summary>
        /// 工作包与文档共用，不随视图释放
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            PmCell = null;
        }
    }
}
