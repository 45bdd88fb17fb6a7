/*
 * Holds the data for a floor picker: a settable parent view model reference, the floors offered
 * and the current selection, both as ItemObject lists that are stored as given.
 */
using DevExpress.Mvvm;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Mvvm.POCO;
using VeldeVo.TORMEZO.Old.HoopsShow.Common;
using System.Collections.Generic;
using System.Windows;

namespace VeldeVo.TORMEZO.Old.HoopsShow.ViewModels
{
    [POCOViewModel]
    public class SelectFloorViewModel
    {
        private List<ItemObject> curFloor;

        public object ParentViewModel { get; set; }

        public List<ItemObject> Floors { get; set; }
        public List<ItemObject> CurFloor
        {
            get
            {
                return curFloor;
            }
            set
            {
                curFloor = value;
            }
        }


    }
}
