/*
 * Backs a dialog that lists original items, with selection toggles and a command that edits one
 * item's position contents in a child dialog. DoSetPositionInfo fills SetOriginalPositionView from
 * three sources: settings remembered from earlier runs, the item's entry in PositionTypes, and
 * axis data saved per AssConfigId in _dicPositions. When the dialog returns true, the method
 * writes the contents back to the item and may copy or regenerate them for other items.
 * PositionTypes must be assigned before the command runs, because the lookup enumerates it. The
 * remembered settings and saved axis data change only when a dialog closes with true.
 */
using DevExpress.XtraPrinting.Native;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using VeldeVo.ZL.Bussiness;
using VeldeVo.ZL.Core;
using VeldeVo.ZL.GARTEREL.Views;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace VeldeVo.ZL.GARTEREL.ViewModels
{
    /// <summary>
    /// Item selection is driven through ChooseAll and ChooseInvert, and item editing goes through
    /// the SetPositionInfo command.
    /// </summary>
    public class BuildOriginalViewModel : ViewModelBase
    {
        /// <summary>
        /// 对话框返回结果
        /// </summary>
        private bool? _dialogResult;

        /// <summary>
        /// 对话框返回值
        /// </summary>
        public bool? DialogResultValue
        {
            get { return _dialogResult; }
            set { Set(ref _dialogResult, value); }
        }

        /// <summary>
        /// 视图
        /// </summary>
        private System.Windows.Window _view;

        /// <summary>
        /// 视图
        /// </summary>
        public System.Windows.Window View
        {
            get { return _view; }
            set { _view = value; }
        }

        /// <summary>
        /// Assigned in the constructor to a RelayCommand whose parameter is the item being edited.
        /// </summary>
        private System.Windows.Input.ICommand _setPositionInfo;

        /// <summary>
        /// Base text for generating components for items that have none. When it is null or empty,
        /// no components are generated from it. The setter raises no change notification.
        /// </summary>
        private string _positionInfo;
        /// <summary>
        /// Type entries matched to items by AssConfigId, giving the point, line and area counts.
        /// Only the first match is used.
        /// </summary>
        private List<Entity.Models.OriginalPositionTypeDto> _positionTypes;

        /// <summary>
        /// The defaults are: automatic generation mode, "#" as spacer, special-number check on, and
        /// selection type 0.
        /// </summary>
        public BuildOriginalViewModel()
        {
            _chooseAll = false;
            _chooseInvert = false;
            _setTypeAI = true;
            _setTypeManual = false;
            _setTypeSupport = false;
            _selectItem = 0;
            _spacer = "#";
            _checkSpecialNum = true;
            _setPositionInfo = new RelayCommand<Service.BuildOriginalViewDto>(DoSetPositionInfo);
            _dicPositions = new Dictionary<int, Entity.Models.PositionInfoDto>();
        }
        
        /// <summary>
        /// 初始构件部位
        /// </summary>
        public string PositionInfo
        {
            get
            {
                return _positionInfo;
            }
            set
            {
                _positionInfo = value;
            }
        }

        /// <summary>
        /// 部位类型
        /// </summary>
        public List<Entity.Models.OriginalPositionTypeDto> PositionTypes
        {
            get
            {
                return _positionTypes;
            }
            set
            {
                _positionTypes = value;
            }
        }

        /// <summary>
        /// Replacing the whole collection raises OriginalList. Edits to items inside it are made in
        /// place and raise nothing here.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<Service.BuildOriginalViewDto> originalList = new System.Collections.ObjectModel.ObservableCollection<Service.BuildOriginalViewDto>();
        public System.Collections.ObjectModel.ObservableCollection<Service.BuildOriginalViewDto> OriginalList
        {
            get
            {
                return originalList;
            }
            set
            {
                originalList = value;
                RaisePropertyChanged("OriginalList");
            }
        }

        private VeldeVo.ZL.Service.BuildOriginalViewDto _selectOriginal;
        /// <summary>
        /// 选中原数据
        /// </summary>
        public VeldeVo.ZL.Service.BuildOriginalViewDto SelectOriginal
        {
            get { return _selectOriginal; }
            set
            {
                Set(ref _selectOriginal, value);
            }
        }

       

        private bool _chooseInvert;
        /// <summary>
        /// 反选
        /// </summary>
        public bool ChooseInvert
        {
            get
            {
                return _chooseInvert;
            }
            set
            {
                _chooseInvert = value;
                // Any assignment, true or false, flips the IsSelected of every item. The stored
                // flag only records the last value assigned.
                OriginalList.ForEach(m => m.IsSelected = !m.IsSelected);
                RaisePropertyChanged("ChooseInvert");
            }
        }

        private bool _chooseAll;
        /// <summary>
        /// 全选
        /// </summary>
        public bool ChooseAll
        {
            get
            {
                return _chooseAll;
            }
            set
            {
                _chooseAll = value;
                // Every item takes the new value, so false clears all selections.
                if (_chooseAll)
                {
                    OriginalList.ForEach(m => m.IsSelected = true);
                }
                else
                {
                    OriginalList.ForEach(m => m.IsSelected = false);
                }

                RaisePropertyChanged("ChooseAll");
            }
        }

        /// <summary>
        /// Generation mode remembered between dialogs. This class always sets exactly one of the
        /// three mode flags to true.
        /// </summary>
        bool _setTypeAI;

        bool _setTypeSupport;

        bool _setTypeManual;

        /// <summary>
        /// TypeId of the last scope chosen in the dialog, 0 or 1. It is passed back as the dialog's
        /// initial selection.
        /// </summary>
        int _selectItem;

        /// <summary>
        /// Spacer remembered for generation, starting as "#". Splitting and joining of
        /// PositionValue always use "#", whatever this holds.
        /// </summary>
        string _spacer;

        bool _checkSpecialNum;

        /// <summary>
        /// Axis, floor and component data per AssConfigId, saved when a dialog closes in support
        /// mode and removed when it closes in another mode.
        /// </summary>
        Dictionary<int,Entity.Models.PositionInfoDto> _dicPositions;

        public ICommand SetPositionInfo
        {
            get
            {
                return _setPositionInfo;
            }
            set
            {
                _setPositionInfo = value;
                RaisePropertyChanged("SetPositionInfo");
            }
        }

        /// <summary>
        /// Opens the position dialog for one item. The dialog is filled in a fixed order:
        /// remembered mode and spacer, then saved axis data, which overrides the mode, then the
        /// counts, then the initial value.
        /// </summary>
        private void DoSetPositionInfo(Service.BuildOriginalViewDto dto)
        {
            var view = WindowsLoadManager.CreateWindow<SetOriginalPositionView>();
            // Null when no type entry has the item's AssConfigId. The else branch below handles
            // that case.
            var position = PositionTypes.Where(m => m.AssConfigId == dto.AssConfigId).FirstOrDefault();
            view.ViewModel.CellPositionInfo = _positionInfo;
            view.ViewModel.PositionContents = dto.PositionContents;
            // Reset to true on each opening, so copying to other items stays on unless the user
            // clears it.
            view.ViewModel.CheckOtherSelect = true;
            view.ViewModel.CheckSpecialNum = _checkSpecialNum;
            view.ViewModel.Spacer = _spacer;
            view.ViewModel.SetTypeAI = _setTypeAI;
            view.ViewModel.SetTypeManual = _setTypeManual;
            view.ViewModel.SetTypeSupport = _setTypeSupport;
           
            
            // Saved axis data for this config forces support mode, replacing the remembered mode
            // flags set just above.
            if (_dicPositions.Keys.Contains(dto.AssConfigId))
            {
                view.ViewModel.SetTypeSupport = true;
                view.ViewModel.SetTypeAI = false;
                view.ViewModel.SetTypeManual = false;
                var pposition = _dicPositions[dto.AssConfigId];
                view.ViewModel.Component = pposition.Component;
                view.ViewModel.Floor = pposition.Floor;
                view.ViewModel.PositionNumber = pposition.PositionNumber;
                // Type 0 maps to point and 1 to line; any other value maps to space. The reverse
                // mapping is applied when the dialog closes.
                switch (pposition.PositionType)
                {
                    case 0:
                        view.ViewModel.PositionTypePoint = true;
                        break;
                    case 1:
                        view.ViewModel.PositionTypeLine = true;
                        break;
                    default:
                        view.ViewModel.PositionTypeSpace = true;
                        break;
                }
                view.ViewModel.TransverseAxisFirst = pposition.TransverseAxisFirst;
                view.ViewModel.TransverseAxisSecond = pposition.TransverseAxisSecond;
                view.ViewModel.VerticalAxisFirst = pposition.VerticalAxisFirst;
                view.ViewModel.VerticalAxisSecond = pposition.VerticalAxisSecond;
            }
            view.ViewModel.SelectPositionSelectType = _selectItem;
            

            // 赋值
            if (position != null)
            {
                view.ViewModel.LineCount = position.LineCount;
                view.ViewModel.PointCount = position.PointCount;
                var configuredTotal = position.LineCount + position.PointCount + position.AreaCount;
                // When the item's offset exceeds the configured total, the surplus is added to the
                // area count; for example counts 2+3+1=6 with offset 9 raise the area count from 1
                // to 4. The raised count applies to this dialog only; the shared type entry is
                // left as it is.
                var areaCount = position.AreaCount;
                if (dto.ActOffset > configuredTotal)
                {
                    areaCount += (dto.ActOffset - configuredTotal);
                }
                view.ViewModel.AreaCount = areaCount;
            }
            else
            {
                // Without a type entry, the whole offset becomes area. For example, an offset of 5
                // gives 0 points, 0 lines and 5 areas.
                view.ViewModel.LineCount = 0;
                view.ViewModel.PointCount = 0;
                view.ViewModel.AreaCount = dto.ActOffset;
            }
           
            // Existing contents take priority and are joined with "#". Generation only runs for
            // items that have none.
            if (dto.PositionContents != null && dto.PositionContents.Count>0)
            {
                view.ViewModel.PositionValue = Functions.ExpandAndToString(dto.PositionContents, "#");
            }
            else if (position != null)
            {
                if (!string.IsNullOrEmpty(_positionInfo))
                {
                    // Uses the dialog's area count, which may already include the surplus added
                    // above. It always uses "#" and true rather than the remembered spacer and
                    // check.
                    var components = Functions.BuildNewComponents(_positionInfo, position.PointCount, position.LineCount, view.ViewModel.AreaCount, "#", true, null, null);
                    view.ViewModel.PositionValue = Functions.ExpandAndToString(components, "#");
                }
                
            }
            else
            {
                if (!string.IsNullOrEmpty(_positionInfo))
                {
                    var components = Functions.BuildNewComponents(_positionInfo, view.ViewModel.PointCount, view.ViewModel.LineCount, view.ViewModel.AreaCount, "#", true, null, null);
                    view.ViewModel.PositionValue = Functions.ExpandAndToString(components, "#");
                }
               
            }
            // Only true counts as confirmation. Cancelling or closing the dialog leaves the item,
            // the list and all remembered settings unchanged.
            var result = ((Window)view).ShowDialog();
            if (result == true)
            {
                // Empty segments are dropped, so "A##B" becomes A and B.
                dto.PositionContents = view.ViewModel.PositionValue?.Split(new[] { "#" }, StringSplitOptions.RemoveEmptyEntries).ToList();
                // Position of the edited item. The copy loops below start here, so they cover this
                // item and every later one.
                var index = OriginalList.IndexOf(dto);
                // Support mode saves or replaces this config's axis data. Any other mode discards
                // it, so the next opening no longer forces support mode.
                if (view.ViewModel.SetTypeSupport)
                {
                    var pposition = new Entity.Models.PositionInfoDto();
                    pposition.Component= view.ViewModel.Component ;
                    pposition.Floor = view.ViewModel.Floor;
                    pposition.PositionNumber = view.ViewModel.PositionNumber;
                    pposition.TransverseAxisFirst = view.ViewModel.TransverseAxisFirst;
                    pposition.TransverseAxisSecond = view.ViewModel.TransverseAxisSecond;
                    pposition.VerticalAxisFirst = view.ViewModel.VerticalAxisFirst;
                    pposition.VerticalAxisSecond = view.ViewModel.VerticalAxisSecond;
                    // Point gives 0 and line gives 1; any other choice gives 2.
                    pposition.PositionType = view.ViewModel.PositionTypePoint ? 0 : (view.ViewModel.PositionTypeLine ? 1 : 2);
                    if (_dicPositions.Keys.Contains(dto.AssConfigId))
                        _dicPositions[dto.AssConfigId] = pposition;
                    else
                        _dicPositions.Add(dto.AssConfigId, pposition);
                }
                else
                {
                    if (_dicPositions.Keys.Contains(dto.AssConfigId))
                        _dicPositions.Remove(dto.AssConfigId);
                }
                // Clearing the copy option in the dialog limits the change to the edited item.
                if (view.ViewModel.CheckOtherSelect)
                {
                    // Scope 1 gives the edited item and every later item the same contents. Each
                    // item gets its own list from a separate split.
                    if (view.ViewModel.SelectPositionSelect?.TypeId == 1)
                    {
                        _selectItem = view.ViewModel.SelectPositionSelect.TypeId;
                        for (var i = index; i < OriginalList.Count; i++)
                        {
                            // A missing value leaves the contents unset, as for the edited item above.
                            OriginalList[i].PositionContents = view.ViewModel.PositionValue?.Split(new[] { "#" }, StringSplitOptions.RemoveEmptyEntries).ToList();
                        }
                    }
                    else if (view.ViewModel.SelectPositionSelect?.TypeId == 0)
                    {
                        _checkSpecialNum = view.ViewModel.CheckSpecialNum;
                        _spacer = view.ViewModel.Spacer;
                        _selectItem = view.ViewModel.SelectPositionSelect.TypeId;
                        if (view.ViewModel.SetTypeAI)
                        {
                            _setTypeAI = true;
                            _setTypeManual = false;
                            _setTypeSupport = false;

                            // Automatic mode walks the whole list from the start, but fills only
                            // items whose contents are null or empty. Items that already have
                            // contents are left as they are.
                            for (var i = 0; i < OriginalList.Count; i++)
                            {
                                if (OriginalList[i].PositionContents == null || OriginalList[i].PositionContents.Count <= 0)
                                {
                                    var typeInfo = PositionTypes.Where(m => m.AssConfigId == OriginalList[i].AssConfigId).FirstOrDefault();
                                    if (typeInfo != null)
                                    {
                                        // The area count is the offset minus points and lines. For
                                        // example, an offset of 9 with 2 points and 3 lines gives
                                        // 4 areas.
                                        var components = Functions.BuildNewComponents(_positionInfo, typeInfo.PointCount, typeInfo.LineCount, OriginalList[i].ActOffset - typeInfo.PointCount - typeInfo.LineCount, _spacer, _checkSpecialNum, null, null);
                                        OriginalList[i].PositionContents = components;
                                    } 
                                    else
                                    {
                                        var components = Functions.BuildNewComponents(_positionInfo, 0, 0, OriginalList[i].ActOffset, _spacer, _checkSpecialNum, null, null);
                                        OriginalList[i].PositionContents = components;
                                    }
                                }
                            }
                        }
                        else if (view.ViewModel.SetTypeSupport)
                        {
                            _setTypeAI = false;
                            _setTypeSupport = true;
                            _setTypeManual = false;
                            // The axis values are joined around the spacer. For example, axes 1
                            // and 2, then A and B, with "#" as spacer give "1#2A#B".
                            var positionText = string.Format("{0}{1}{2}{3}{4}{5}", view.ViewModel.TransverseAxisFirst, view.ViewModel.Spacer, view.ViewModel.TransverseAxisSecond, view.ViewModel.VerticalAxisFirst, view.ViewModel.Spacer, view.ViewModel.VerticalAxisSecond);
                            var startOffset = 0;
                            var actOffset = 0;
                            var depth = 0;
                            Functions.GetComponentsInfo(dto.PositionContents, out depth, out actOffset, out startOffset);
                            // Unlike automatic mode, this overwrites the contents of the edited
                            // item and every later item, even where contents already exist.
                            for (var i = index; i < OriginalList.Count; i++)
                            {
                                // Each following item uses the type entry of its own config.
                                var typeInfo = PositionTypes.Where(m => m.AssConfigId == OriginalList[i].AssConfigId).FirstOrDefault();
                                if (typeInfo != null)
                                {
                                    // Uses the dialog's own spacer, check, floor and component
                                    // rather than the remembered ones.
                                    var components = Functions.BuildNewComponents(positionText, typeInfo.PointCount, typeInfo.LineCount, OriginalList[i].ActOffset - typeInfo.PointCount - typeInfo.LineCount, view.ViewModel.Spacer, view.ViewModel.CheckSpecialNum, view.ViewModel.Floor, view.ViewModel.Component);
                                    OriginalList[i].PositionContents = components;
                                }
                                else
                                {
                                    // Items without a type entry fall back to the base text and
                                    // the remembered spacer and check, which were just updated
                                    // from the dialog.
                                    var components = Functions.BuildNewComponents(_positionInfo, 0, 0, OriginalList[i].ActOffset, _spacer, _checkSpecialNum, null, null);
                                    OriginalList[i].PositionContents = components;
                                }


                            }
                        }
                        else
                        {
                            _setTypeAI = false;
                            _setTypeSupport = false;
                            _setTypeManual = true;
                            // Manual mode copies the dialog's value to the edited item and every
                            // later item, as scope 1 does.
                            for (var i = index; i < OriginalList.Count; i++)
                            {
                                OriginalList[i].PositionContents = view.ViewModel.PositionValue?.Split(new[] { "#" }, StringSplitOptions.RemoveEmptyEntries).ToList();
                            }

                        }

                    }
                }
            }

        }
    }
}
