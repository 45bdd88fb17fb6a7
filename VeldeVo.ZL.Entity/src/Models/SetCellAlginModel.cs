/*
 * Supplies a shared two-item ListBoxUnitModel list, with ids 0 and 1, and exposes its first item
 * as the default.
 */
using GalaSoft.MvvmLight;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace VeldeVo.ZL.Entity.Models
{
    public class SetCellAlginModel
    {
    }

    public static class SetCellAlginModelFactory 
    {
        private static List<ListBoxUnitModel> _listUnit;
        private static ListBoxUnitModel _defEditUnit = new ListBoxUnitModel() { Id = 0, Info = "实际行列数" };
        private static List<ListBoxUnitModel> GetList()
        {
            // Built lazily on first access and then reused, so every caller gets the same list
            // instance and sees changes made to it.
            if (_listUnit == null)
            {
                _listUnit = new List<ListBoxUnitModel>();
                // The default entry is added by reference, so Default and DefaultList[0] are the
                // same object.
                _listUnit.Add(_defEditUnit);
                _listUnit.Add(new ListBoxUnitModel() { Id = 1, Info = "子项最大列数" });
            }
            return _listUnit;
        }
        public static List<ListBoxUnitModel> DefaultList { get { return GetList(); } }

        public static ListBoxUnitModel Default { get { return _defEditUnit; } }
    }
}
