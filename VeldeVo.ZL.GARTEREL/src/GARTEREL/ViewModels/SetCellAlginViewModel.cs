/*
 * Holds one length for the row-height or column-width dialog in two unit forms, mMM and mPixel,
 * and shows one of them in SetAlginEdit depending on the selected unit. SetPixelMMValue seeds both
 * values. Each edit stores the typed whole number into the value for the current unit, and
 * switching units shows the other stored value. ColRowInfo packs the shown value and a unit code
 * for the caller.
 */
using System;
using System.Windows.Input;
using DevExpress.Xpf.Editors;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using VeldeVo.ZL.Cell.WinCell.Base;
using VeldeVo.ZL.Library.StaticModelFactory;
using System.Collections.Generic;

namespace VeldeVo.ZL.GARTEREL.ViewModels
{
    /// <summary>
    /// 设置行高、列宽的ViewModel
    /// </summary>
    public class SetCellAlginViewModel : ViewModelBase
    {
        public SetCellAlginViewModel()
        {
            EditValueChanging = new RelayCommand<EditValueChangingEventArgs>(DoEditValueChanging);
            // These fields are assigned directly, so the SetEditUnit setter and its
            // ChangedAlginEdit call do not run during construction.
            _editUnitList = SetCellAlginModelFactory.DefaultList;
            _setEditUnit = SetCellAlginModelFactory.Default;
        }

        /// <summary>
        /// CAD中的长度
        /// </summary>
        private int mPixel;

        /// <summary>
        /// 屏幕绘制长度
        /// </summary>
        private int mMM;

        /// <summary>
        /// 编辑框中的值
        /// </summary>
        private decimal _setAlginEdit;

        /// <summary>
        /// 单位列表值
        /// </summary>
        private List<ListBoxModel> _editUnitList;

        /// <summary>
        /// 当前设置的参数
        /// </summary>
        private ListBoxModel _setEditUnit;

        /// <summary>
        /// 设置参数改变
        /// </summary>
        private ICommand editValueChanging;
        public ICommand EditValueChanging
        {
            get { return editValueChanging; }
            set { editValueChanging = value; }
        }

        /// <summary>
        /// 编辑框值
        /// </summary>
        public decimal SetAlginEdit
        {
            get { return _setAlginEdit; }
            set
            {
                _setAlginEdit = value;
                RaisePropertyChanged("SetAlginEdit");
            }
        }

        /// <summary>
        /// 单位类型
        /// </summary>
        public List<ListBoxModel> EditUnitList
        {
            get { return _editUnitList; }
            set
            {
                _editUnitList = value;
                RaisePropertyChanged("EditUnitList");
            }
        }

        /// <summary>
        /// 设置单位类型
        /// </summary>
        public ListBoxModel SetEditUnit
        {
            get { return _setEditUnit; }
            set
            {
                _setEditUnit = value;
                // ChangedAlginEdit runs before PropertyChanged, so the edit box already shows the
                // stored value for the new unit when listeners are notified.
                ChangedAlginEdit(value);
                RaisePropertyChanged("SetEditUnit");
            }
        }


        /// <summary>
        /// 数值将要被更新
        /// </summary>
        /// <param name="obj"></param>
        private void DoEditValueChanging(EditValueChangingEventArgs obj)
        {
            if (obj != null)
            {
                // Fractional input is truncated to a whole number; empty input is stored as 0.
                var editValue = string.IsNullOrEmpty(obj.NewValue?.ToString()) ? 0 : (int)decimal.Parse(obj.NewValue.ToString());
                // The unit is compared with SetCellAlginModelFactory.Default. For example, typing
                // 25 under the default unit sets mMM to 25 and leaves mPixel unchanged.
                // Non-numeric text makes decimal.Parse throw.
                if (SetEditUnit == SetCellAlginModelFactory.Default)
                {
                    mMM = editValue;
                }
                else
                {
                    mPixel = editValue;
                }
            }
        }

        /// <summary>
        /// 传递cad行高，列宽的事件
        /// </summary>
        /// <param name="pixel">CAD中的长度</param>
        /// <param name="mm">屏幕绘制长度</param>
        public void SetPixelMMValue(int pixel, int mm)
        {
            mPixel = pixel;
            mMM = mm;
            // The box always starts with mMM, whichever unit is selected at that moment, until the
            // unit changes.
            SetAlginEdit = mMM;
        }

        /// <summary>
        /// 切换列表框更新文本框值
        /// </summary>
        private void ChangedAlginEdit(ListBoxModel model)
        {
            // No switch happens while the box holds a negative value; the shown number then stays
            // as it was.
            if (_setAlginEdit >= 0)
            {
                // For example, with mMM at 30 and mPixel at 113, choosing the non-default unit
                // shows 113, and choosing the default unit again shows 30.
                if (model == SetCellAlginModelFactory.Default)
                {
                    SetAlginEdit = mMM;
                }
                else
                {
                    SetAlginEdit = mPixel;
                }
            }
        }

        /// <summary>
        /// 返回值
        /// </summary>
        /// <returns></returns>
        private CellColRowInfo GetValue()
        {
            // Value is SetAlginEdit cast to int, which drops any fraction (12.9 becomes 12). Type
            // is 0 for the default unit and 1 for any other. ColRowInfo builds a new object on
            // every read.
            var infomation = new CellColRowInfo
            {
                Value = (int)SetAlginEdit,
                Type = SetEditUnit == SetCellAlginModelFactory.Default ? 0 : 1
            };
            return infomation;
        }

        /// <summary>
        /// 行列参数
        /// </summary>
        public CellColRowInfo ColRowInfo => GetValue();
    }
}
