using System.Collections.Generic;
using System.IO;
using System.Linq;
using VeldeVo.ZL.Cell.WinCell.Base;
using VeldeVo.ZL.Core.AOP;
using VeldeVo.ZL.DBSqlite.DbContexts.Project;
using VeldeVo.ZL.Objects.Convert;
using VeldeVo.ZL.Service;

namespace VeldeVo.ZL.GARTEREL.Pack
{
    /// <summary>
    /// 原始记录表：布局取自模板的前置项（单元格名称），CellSetValue 写在 SheetIndex 指定的工作表上。
    /// </summary>
    public partial class CellPack
    {
        /// <summary>
        /// 每页原始记录的行数
        /// </summary>
        public const int OriginalRecordRows = 10;

        /// <summary>
        /// 工程数据库，取工程成员名称用
        /// </summary>
        public IProjectMge ProjectMge { get; set; }

        /// <summary>
        /// CellSetValue 写入的工作表
        /// </summary>
        public int SheetIndex { get; set; }

        /// <summary>
        /// 基本信息页：第一张原始记录工作表（没有时为 0）
        /// </summary>
        public int InfoStartSheet => _container?.GetStartOriginIndex() ?? 0;

        #region 由 UpdataCellPack 读出的布局
        /// <summary>
        /// 原始记录工作表的起始页
        /// </summary>
        public int OriginStartSheet { get; private set; }

        /// <summary>
        /// 一页原始记录含几个十行的记录段（前置项"原件起始行"到"原件截止行"的行数除以 10）；没有配置时为 0
        /// </summary>
        public int OriginalRecordPage { get; private set; }

        /// <summary>
        /// 记录段比十行多出的行数：批复单名单按十行的记录段排定，随之下移这些行
        /// </summary>
        public int RowDifferenceNew { get; private set; }

        public int COriginCellPositionStartRowIndex { get; private set; } = -1;

        public int COriginCellPositionEndRowIndex { get; private set; } = -1;

        /// <summary>
        /// 交表人单元格（前置项"原件交表人"）
        /// </summary>
        public CellSign COriginCellPositionHandinPeopleSign { get; private set; } = new CellSign(-1, -1, -1);

        /// <summary>
        /// 页码单元格（前置项"原件页码"）的行与列
        /// </summary>
        public int COriginCellPagePosition { get; private set; } = -1;

        public int ActiveCellPackPosition { get; private set; } = -1;
        #endregion

        /// <summary>
        /// 切换到工作表，之后的 CellSetValue 写在这张表上
        /// </summary>
        public void SetActiveSheet(int sheet)
        {
            SheetIndex = sheet;
            _container?.SetCurSheet(sheet);
        }

        /// <summary>
        /// 写单元格；列或行为负（模板未配置该项）时不写
        /// </summary>
        public void CellSetValue(int col, int row, string value)
        {
            if (col >= 0 && row >= 0)
            {
                _container?.SetCellString(new CellSign(col, row, SheetIndex), value);
            }
        }

        /// <summary>
        /// 获取模板的原始记录布局与原始记录页的记录段数
        /// </summary>
        public void UpdataCellPack()
        {
            OpenCellConfig();
            OriginStartSheet = InfoStartSheet;
            COriginCellPositionStartRowIndex = GetPreConfigPosition("原件起始行").Row;
            COriginCellPositionEndRowIndex = GetPreConfigPosition("原件截止行").Row;
            int rows = COriginCellPositionStartRowIndex >= 0 && COriginCellPositionEndRowIndex >= COriginCellPositionStartRowIndex
                ? COriginCellPositionEndRowIndex - COriginCellPositionStartRowIndex + 1 : 0;
            OriginalRecordPage = rows / OriginalRecordRows;
            RowDifferenceNew = OriginalRecordPage == 0 ? 0 : rows - OriginalRecordRows;
            COriginCellPositionHandinPeopleSign = GetPreConfigPosition("原件交表人");
            CellSign page = GetPreConfigPosition("原件页码");
            COriginCellPagePosition = page.Row;
            ActiveCellPackPosition = page.Col;
        }

        /// <summary>
        /// 原始记录视图：表格为当前文档的副本（sheetIndex 为 -1 时停在第一张表，否则停在该表），
        /// 用作原始记录续页的模板；工作包就是本包，视图的写入都落在本包的表格上。
        /// </summary>
        /// <param name="viewDto">表头与批复单名单，IntegrationBuildBaseInfo(true) 时填写；可为 null</param>
        public OriginalCellOper ViewData(OriginalViewDto viewDto, int sheetIndex)
        {
            IPMCell cell = AopClassBuilder.GetInstance().ResolveNamed<IPMCell>("ZL");
            string file = Path.GetTempFileName();
            try
            {
                _container.SaveAsFile(file);
                cell.LoadData(File.ReadAllBytes(file));
            }
            finally
            {
                File.Delete(file);
            }
            if (sheetIndex >= 0)
            {
                cell.SetCurSheet(sheetIndex);
            }
            return new OriginalCellOper(cell, this, viewDto);
        }

        /// <summary>
        /// 工程成员名称：工程信息中节点标识为 nodeType 的非空内容，按排序号
        /// </summary>
        public List<string> GetProjectMemberName(int nodeType, string projectId)
        {
            return ProjectMge?.InfoStoreMge.Get(m => m.ProjectId == projectId && m.NType == nodeType && m.Content != null && m.Content != "")
                .OrderBy(m => m.OrderId).Select(m => m.Content).ToList() ?? new List<string>();
        }

        /// <summary>
        /// 前置项所列单元格的位置，按所列顺序；找不到的单元格列、行、表都为 -1
        /// </summary>
        internal List<CellSign> GetPreConfigPositions(string itemName)
        {
            string signs = _cellConfig?.GetPreConfigByItemName(itemName)?.CellSigns;
            if (string.IsNullOrEmpty(signs) || _container == null)
            {
                return new List<CellSign>();
            }
            return Converter<List<CellSignExt>>.JsonDeserialize(signs)
                .Select(m => _container.GetCellPos(m.CellVar) ?? new CellSign(-1, -1, -1)).ToList();
        }

        internal CellSign GetPreConfigPosition(string itemName)
        {
            return GetPreConfigPositions(itemName).FirstOrDefault() ?? new CellSign(-1, -1, -1);
        }
    }
}
