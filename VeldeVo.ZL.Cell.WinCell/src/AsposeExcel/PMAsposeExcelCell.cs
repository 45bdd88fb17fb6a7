using VeldeVo.ZL.Cell.WinCell.Base;

namespace VeldeVo.ZL.Cell.WinCell.AsposeExcel
{
    /// <summary>
    /// 无界面的表格（后台读写表格文件，如汇总时写入分项、分部表）：与 PMCell 同一工作簿，不创建控件
    /// </summary>
    public class PMAsposeExcelCell : PMCell
    {
    }
}
