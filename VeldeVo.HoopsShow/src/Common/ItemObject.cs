/*
 * Defines a checkable list item whose equality, hashing and ordering all use ItemID alone. It also
 * defines a struct with the three-field order of the Win32 COPYDATASTRUCT that WM_COPYDATA
 * carries.
 */
using System;

using System.Windows;
using System.Windows.Controls;

namespace VeldeVo.TORMEZO.HoopsShow.Common
{
    public class ItemObject : IComparable<ItemObject>
    {
        /// <summary>
        /// 子项ID
        /// </summary>
        public int ItemID { get; set; }

        /// <summary>
        /// 子项名称
        /// </summary>
        public string ItemName { get; set; }

        /// <summary>
        /// 父项类型
        /// </summary>
        public int ParentType { get; set; }

        /// <summary>
        /// 选中状态
        /// </summary>
        public bool Checked { get; set; }

        /// <summary>
        /// 关联信息
        /// </summary>
        public object Tag { get; set; }

        /// <summary>
        /// Two items with the same ItemID are equal even if their names, Checked or Tag differ.
        /// GetHashCode returns ItemID to stay consistent with this in sets and dictionaries.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (!(obj is ItemObject))
                return false;
            return ((ItemObject)obj).ItemID == this.ItemID;
        }

        public override int GetHashCode()
        {
            return ItemID;
        }

        public int CompareTo(ItemObject other)
        {
            if (ItemID > other.ItemID)
                return 1;
            else if (ItemID == other.ItemID)
                return 0;
            else
                return -1;
        }

    }

    /// <summary>
    /// cbData holds the byte count of the buffer that lpData points to.
    /// </summary>
    public struct CopyData
    {
        public IntPtr hwnd;
        public int cbData;
        public IntPtr lpData;
    }
}
