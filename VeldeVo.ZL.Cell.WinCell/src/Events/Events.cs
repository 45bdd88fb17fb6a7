using System;
using System.Windows.Forms;
using VeldeVo.ZL.Cell.WinCell.Base;

namespace VeldeVo.ZL.Cell.WinCell.Events
{
    /// <summary>  
    ///     选择单元格右键事件
    /// </summary>
    public delegate void CellRClickEventHandler(object sender, CellRClickEventArgs e);

    /// <summary>
    ///     日期设置事件
    /// </summary>
    public delegate void PmSetCellDateEventHandler(object sender, PmSetCellDateEventArgs e);

    /// <summary>
    ///     选择范围更新事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public delegate void PmSelectionChangeEventHandler(object sender, PmSelectionChangedEventArgs e);

    /// <summary>
    ///     数据变更事件(编辑、选择范围)
    /// </summary>
    public delegate void PmOnChangedEventHandler(object sender, PmOnChangedEventArgs e);

    /// <summary>
    ///     复选框框点击事件
    /// <para>return true：Clic不往下走</para> 
    /// <para>return false：事件继续向下走</para> 
    /// </summary>
    public delegate bool CellCheckClickEventHandler(object sender, CellCheckClickEventArgs e);

    /// <summary>
    ///     容量按钮点击事件
    /// </summary>
    public delegate void CapacityButtonClickEventHandler(object sender, CapacityButtonClickEventArgs e);

    /// <summary>
    ///     编辑模式结束
    /// </summary>
    public delegate String EditModeOffEventHandler(object sender, CapacityButtonClickEventArgs e);
}
