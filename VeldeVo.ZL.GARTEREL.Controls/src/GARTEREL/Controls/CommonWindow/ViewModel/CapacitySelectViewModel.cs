/*
 * View model holding a formula list and a nullable dialog result for a capacity-calculation
 * dialog; both properties raise PropertyChanged when assigned so bound views update.
 */
using GalaSoft.MvvmLight;
using VeldeVo.ZL.GARTEREL.Controls.CommonWindow.Model;

namespace VeldeVo.ZL.GARTEREL.Controls.CommonWindow.ViewModel
{
    /// <summary>
    /// 计算产能的界面ViewModel
    /// </summary>
    public class CapacitySelectViewModel : ViewModelBase
    {
        #region 字段
        private bool? _dialogResult;
        #endregion

        #region 公共属性
        /// <summary>
        /// 窗口响应结果
        /// </summary>
        public bool? DialogResultValue
        {
            get { return _dialogResult; }
            // Set raises PropertyChanged only when the new value differs from the stored one.
            set { Set(ref _dialogResult, value); }
        }

        private System.Collections.ObjectModel.ObservableCollection<AssFormulaListModel> formulaList;

        /// <summary>
        /// 公式列表
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<AssFormulaListModel> FormulaList
        {
            get { return formulaList; }
            set
            {
                formulaList = value;
                // Unlike DialogResultValue, this raises the notification on every assignment, even
                // when the same collection is assigned again.
                RaisePropertyChanged("FormulaList");
            }
        }
        #endregion
    }
}
