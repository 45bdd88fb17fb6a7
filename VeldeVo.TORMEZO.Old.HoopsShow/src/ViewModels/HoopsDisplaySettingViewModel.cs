/*
 * Backs the dialog that chooses on which floors the axis grid and work segments are drawn. On
 * construction it loads the saved choices through the base view model's display setting service:
 * two menu-level flags plus per-floor ticks, merged by Id onto the full floor list the service
 * supplies. Sure rewrites the saved settings, redraws, broadcasts the two flags by message and
 * closes the shared dialog window if it is open. ShowHooops merges the menu flags and the
 * per-floor ticks into the floor ID lists that are drawn.
 */
using DevExpress.Mvvm;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Mvvm.POCO;
using VeldeVo.TORMEZO.Old.Data;
using VeldeVo.TORMEZO.Old.HoopsShow.Common;
using VeldeVo.TORMEZO.Old.HoopsShow.Message;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace VeldeVo.TORMEZO.Old.HoopsShow.ViewModels
{
    [POCOViewModel]
    public class HoopsDisplaySettingViewModel
    {
        /// <summary>
        /// Taken from the base view model, so reads and writes go through the same service instance
        /// it holds.
        /// </summary>
        private HoopsDisplaySettingService _dispalySettingService;
        private HoopsBaseViewModel _hoopsBaseViewModel;
        public bool CheckAxis { get; set; } //2013-12-22-21-13右击菜单轴网
        public bool CheckWorksegment { get; set; } //2013-12-23-8点58右击菜单工作面
        public ObservableCollection<VODisplaySetting> DisplaySettingList { get; set; }

        protected HoopsDisplaySettingViewModel(HoopsBaseViewModel hoopsBaseViewModel)
        {
            _hoopsBaseViewModel = hoopsBaseViewModel;
            _dispalySettingService = hoopsBaseViewModel.DispalySettingService;
            LoadDisplaySetting();
        }
        public static HoopsDisplaySettingViewModel Create(HoopsBaseViewModel _hoopsBaseViewModel)
        {
            // ViewModelSource.Create builds the DevExpress POCO proxy, which is why the
            // constructor is protected.
            return ViewModelSource.Create(() => new HoopsDisplaySettingViewModel(_hoopsBaseViewModel));
        }

        public void Sure() //2013-12-23-22-35
        {
            _dispalySettingService.DeleteSetting();
            // The settings are written before the redraw and the message, so listeners run after
            // the new choices are already saved.
            _dispalySettingService.WriteSetting(CheckAxis, CheckWorksegment, DisplaySettingList);
            ShowHooops();
            Messenger.Default.Send(new HoopsDisplaySettingMessage(CheckAxis, CheckWorksegment));
            if (HoopsBaseViewModel._displaySettingWindow != null)
            {
                HoopsBaseViewModel._displaySettingWindow.Close();
            }
        }
        private void LoadDisplaySetting()
        {
            bool checkAxis = false;
            bool checkWorksegment = false;
            // Both flags start false and are filled by LoadXml through ref, along with the saved
            // per-floor entries it returns.
            var _displaySettingList = _dispalySettingService.LoadXml(ref checkAxis, ref checkWorksegment);
            CheckAxis = checkAxis;
            CheckWorksegment = checkWorksegment;
            // The displayed list always comes from GetDisplaySetting, and saved entries only copy
            // their two ticks onto items with the same Id. Floors with no saved entry keep the
            // service's values, and saved Ids missing from the list are dropped.
            DisplaySettingList = _dispalySettingService.GetDisplaySetting();
            if (_displaySettingList.Count != 0)
            {
                foreach (var setting in DisplaySettingList)
                {
                    var item = _displaySettingList.Where(m => m.Id == setting.Id).FirstOrDefault();

                    if (item != null)
                    {
                        setting.IsAxisChecked = item.IsAxisChecked;
                        setting.IsWorksegChecked = item.IsWorksegChecked;
                    }
                }
            }
        }

        private void ShowHooops() //2013-12-24-12-49 额外的工作面和轴网显示
        {
            var axis_floorid = new List<int>();
            var ws_floorid = new List<int>();
            if (CheckAxis || CheckWorksegment)
            {
                // Only floors ticked in the main view count; with none ticked, the menu options
                // add nothing, but the per-floor choices below are still shown.
                var selFloors = _hoopsBaseViewModel.Floors.Where(floor => floor.Checked).Select<ItemObject, ModelFloor>(item => (ModelFloor)item.Tag).ToList();
                if (selFloors.Count != 0)
                {
                    // For example, with floors 3 and 5 ticked in the main view and both flags set,
                    // the single ID FindBottomFloorId returns for them goes into both lists.
                    int bottomFloorid = _hoopsBaseViewModel.FindBottomFloorId(selFloors);
                    if (CheckAxis) axis_floorid.Add(bottomFloorid);
                    if (CheckWorksegment) ws_floorid.Add(bottomFloorid);
                }
            }

            // Per-floor ticks are appended after the menu choice, so an ID can appear twice. For
            // example, bottom floor 3 with the axis flag set, plus floors 3 and 7 ticked for axis,
            // gives [3, 3, 7].
            foreach (var item in DisplaySettingList)
            {
                if (item.IsAxisChecked) axis_floorid.Add(item.Id);
                if (item.IsWorksegChecked) ws_floorid.Add(item.Id);
            }
            // Both lists are passed on even when empty.
            _hoopsBaseViewModel.ShowCustomWorkSegment(ws_floorid);
            _hoopsBaseViewModel.ShowCustomAxisNetwork(axis_floorid);

        }
    }
}
