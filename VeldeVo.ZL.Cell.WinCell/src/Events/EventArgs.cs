using System;
using VeldeVo.ZL.Cell.WinCell.Base;

namespace VeldeVo.ZL.Cell.WinCell.Events
{
    /// <summary>
    /// 右键点击的区域
    /// </summary>
    public enum SheetArea
    {
        SheetContent = 0,
        SheetRowHeader = 1,
        SheetColumenHeader = 2,
        SheetWorkBook = 3
    }

    /// <summary>
    /// 右键菜单事件参数
    /// </summary>
    public class CellRClickEventArgs : EventArgs
    {
        public CellRClickEventArgs(int col, int row, int section)
        {
            Col = col;
            Row = row;
            Section = (SheetArea)section;
        }

        public int Col { get; }

        public int Row { get; }

        public SheetArea Section { get; }
    }

    /// <summary>
    /// 日期单元格事件参数
    /// </summary>
    public class PmSetCellDateEventArgs : EventArgs
    {
        public PmSetCellDateEventArgs(CellSign datePosition, int datestyle)
        {
            DatePosition = datePosition;
            Datestyle = datestyle;
        }

        public CellSign DatePosition { get; }

        public int Datestyle { get; }
    }

    /// <summary>
    /// 选择范围更新事件参数
    /// </summary>
    public class PmSelectionChangedEventArgs : EventArgs
    {
        public PmSelectionChangedEventArgs(CellSelectedState cellSelectedState)
        {
            CellSelectedState = cellSelectedState;
        }

        public CellSelectedState CellSelectedState { get; }
    }

    /// <summary>
    /// 数据变更事件参数
    /// </summary>
    public class PmOnChangedEventArgs : EventArgs
    {
        public PmOnChangedEventArgs(bool changed)
        {
            Changed = changed;
        }

        public bool Changed { get; }
    }

    /// <summary>
    /// 复选框点击事件参数
    /// </summary>
    public class CellCheckClickEventArgs : EventArgs
    {
        public CellCheckClickEventArgs(CellSign pos)
        {
            Pos = pos;
        }

        public CellSign Pos { get; }
    }

    /// <summary>
    /// 容量按钮点击 / 编辑结束事件参数
    /// </summary>
    public class CapacityButtonClickEventArgs : EventArgs
    {
        public CapacityButtonClickEventArgs(CellSign pos, string capacityContent)
        {
            Pos = pos;
            CapacityContent = capacityContent;
        }

        public CellSign Pos { get; }

        public string CapacityContent { get; }
    }
}
