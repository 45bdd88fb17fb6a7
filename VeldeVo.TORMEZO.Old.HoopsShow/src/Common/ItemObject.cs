/*
 * Named list item whose identity is ItemID alone: Equals, GetHashCode and CompareTo all use only
 * ItemID, so two items with the same ID but different names, flags or tags count as equal and sort
 * together.
 */
using System;

namespace VeldeVo.TORMEZO.Old.HoopsShow.Common
{
    public class ItemObject:IComparable<ItemObject>
    {
        public int ItemID { get; set; }
        public string ItemName { get; set; }

        public int ParentType { get; set; }

        public bool Checked { get; set; }

        public object Tag { get; set; }

        public override bool Equals(object obj)
        {
            if (!(obj is ItemObject)) return false;

            return ((ItemObject)obj).ItemID == this.ItemID;
        }

        public override int GetHashCode()
        {
            return this.ItemID;
        }

        public int CompareTo(ItemObject other)
        {
            if (this.ItemID > other.ItemID) return 1;
            else if (this.ItemID == other.ItemID) return 0;
            else return -1;
        }
    }
}
