/*
 * One floor's display entry with its ID, show order, name and axis and work-segment flags;
 * instances sort by ShowId ascending through CompareTo.
 */
using System;

namespace VeldeVo.TORMEZO.Old.HoopsShow.Common
{
    public class VODisplaySetting : IComparable<VODisplaySetting>
    {
        public int Id { get; set; }
        public int ShowId { get; set; }
        public string FloorName { get; set; }
        public bool IsAxisChecked { get; set; }
        public bool IsWorksegChecked { get; set; }

        public int CompareTo(VODisplaySetting other)
        {
            return this.ShowId - other.ShowId;
        }
    }
}
