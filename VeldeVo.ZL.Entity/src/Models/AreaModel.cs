/*
 * Area dictionary entry whose code, parent code, name and alias setters go through
 * ObservableObject.Set, which stores the value and raises PropertyChanged only when it differs
 * from the current one.
 */
using GalaSoft.MvvmLight;

namespace VeldeVo.ZL.Entity.Models
{
    /// <summary>
    /// 地区字典
    /// </summary>
    public class AreaModel:ObservableObject
    {
        private int _id;
        public int Id
        {
            get { return _id; }
            // Plain assignment with no change notification, so listeners never see an Id change.
            set { _id = value; }
        }
        private string _areaCode;

        public string AreaCode
        {
            get { return _areaCode; }
            set { this.Set(ref _areaCode, value); }
        }
        private string _pAreaCode;

        public string PAreaCode
        {
            get { return _pAreaCode; }
            set { this.Set(ref _pAreaCode, value); }
        }

        private string _areaName;

        public string AreaName
        {
            get { return _areaName; }
            set { this.Set(ref _areaName, value); }
        }

        private string _aliasName;

        public string AliasName
        {
            get { return _aliasName; }
            set { this.Set(ref _aliasName, value); }
        }
    }
}
