/*
 * Backs the settings dialog that chooses on which floors the axis grid and work segments are shown
 * in the 3D view. The constructor stores the floor list, segment list and control, picks the
 * lowest checked floor, and merges saved settings into the service's default list. Sure replaces
 * the stored settings with the dialog's values, then ShowWorksegAndAxis reads them back from
 * storage and pushes them to the control, and a CloseSettingWnd message is sent last. The static
 * helpers work without an instance, given a control and a service.
 */
using DevExpress.Mvvm;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Mvvm.POCO;
using VeldeVo.TORMEZO.Data;
using VeldeVo.TORMEZO.HoopsShow.Common;
using VeldeVo.TORMEZO.HoopsShow.Service;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using VeldeVo.TORMEZO.HoopsShow.Services;
using VeldeVo.TORMEZO.HoopsShow.Model;

namespace VeldeVo.TORMEZO.HoopsShow.ViewModel
{
    [POCOViewModel]
    public class HoopsDisplaySettingViewModel
    {
        private HoopsControl _HoopsCtrl;
        private HoopsDisplaySettingService _dispalySettingService;

        /// <summary>
        /// 是否展示轴网
        /// </summary>
        public bool CheckAxis { get; set; }
        /// <summary>
        /// 是否展示分区
        /// </summary>
        public bool CheckWorksegment { get; set; }

        /// <summary>
        /// 显示页面集合总的设置
        /// </summary>
        public ObservableCollection<VODisplaySetting> DisplaySettingList { get; set; }

        //所有楼层
        private List<ItemObject> _listFloors = null;

        //所有分区集合
        private List<ItemObject> _listWorksegs = null;

        //最底层的ID
        private int _bottomFloorId = 0;

        /// <summary>
        /// Order matters here: _listFloors must be set before FindBottomFloorId runs, and the
        /// service before LoadDisplaySetting, which uses it.
        /// </summary>
        protected HoopsDisplaySettingViewModel(HoopsDisplaySettingService service, List<ItemObject> listFloor, List<ItemObject> listWorksegs, HoopsControl hoopctrl)
        {
            _HoopsCtrl = hoopctrl;
            _listFloors = listFloor;
            _listWorksegs = listWorksegs;

            _dispalySettingService = service;

            //查找最底层ID（3/4维演示）
            _bottomFloorId = FindBottomFloorId(_listFloors);

            LoadDisplaySetting();
        }

        public static HoopsDisplaySettingViewModel Create(HoopsDisplaySettingService service, List<ItemObject> listFloor, List<ItemObject> listWorksegs, HoopsControl hoopctrl)
        {
            return ViewModelSource.Create(() => new HoopsDisplaySettingViewModel(service, listFloor, listWorksegs, hoopctrl));
        }

        /// <summary>
        /// 在页面点击确定
        /// </summary>
        public void Sure()
        {
            // Deleting first means the stored settings hold only what WriteSetting writes now.
            _dispalySettingService.DeleteSetting();

            _dispalySettingService.WriteSetting(CheckAxis, CheckWorksegment, DisplaySettingList);

            //被选中的分区
            var selectedWorksegNames = _listWorksegs.Where(item => item.Checked).Select(item => item.ItemName).ToList();

            // Runs after the write because ShowWorksegAndAxis reloads the settings from storage
            // rather than reading the dialog's properties.
            ShowWorksegAndAxis(_HoopsCtrl, _dispalySettingService, _bottomFloorId, selectedWorksegNames);

            // The payload is null; only the CloseSettingWnd token carries meaning.
            Messenger.Default.Send<object>(null, "CloseSettingWnd");
        }

        private void LoadDisplaySetting()
        {

            bool isAxisChecked = false;
            bool isWorksegChecked = false;

            // LoadXml returns the saved per-floor entries and sets the two global flags through
            // the ref arguments.
            var alllist = this._dispalySettingService.LoadXml(ref isAxisChecked, ref isWorksegChecked);

            this.CheckAxis = isAxisChecked;
            this.CheckWorksegment = isWorksegChecked;

            this.DisplaySettingList = _dispalySettingService.GetDisplaySetting();

            // Saved flags are copied onto the fresh list by Id. Floors with no saved entry keep
            // their defaults, and saved entries with no matching floor are dropped.
            if (alllist.Count != 0)
            {
                foreach (var setting in this.DisplaySettingList)
                {
                    var one = alllist.Where(m => m.Id == setting.Id).FirstOrDefault();

                    if (one != null)
                    {
                        setting.IsAxisChecked = one.IsAxisChecked;
                        setting.IsWorksegChecked = one.IsWorksegChecked;
                    }
                }
            }

        }

        /// <summary>
        /// 3/4维模拟演示中，找出哪一层最底层
        /// </summary>
        /// <param name="listfloor"></param>
        public static int FindBottomFloorId(List<ItemObject> listfloor)
        {
            // Only checked floors count, and each ItemObject's Tag is read as a ModelFloor.
            List<ModelFloor> checkedFloors = listfloor.Where(item => item.Checked).Select(item => item.Tag as ModelFloor).ToList<ModelFloor>();

            if (checkedFloors.Count() > 0)
            {
                int floorid = checkedFloors[0].ID;

                //这个属性有时候无值
                int minBottomFloor = checkedFloors[0].ShowID == -1000 ? 0 : checkedFloors[0].ShowID;

                int count = checkedFloors.Count;

                // Keeps the lowest ShowID, treating -1000 as 0, and returns that floor's ID; ties
                // keep the earlier floor because the test is strict. E.g. ShowIDs 2, -1, -1000
                // give -1 and the second floor's ID. For floors after the first, a -1000 is also
                // written back into ShowID as 0.
                for (int i = 1; i < count; i++)
                {
                    if (checkedFloors[i].ShowID == -1000)
                    {
                        checkedFloors[i].ShowID = 0;
                    }

                    //先取最小的，然后返回那层的ID
                    if (checkedFloors[i].ShowID < minBottomFloor)
                    {
                        floorid = checkedFloors[i].ID;
                        minBottomFloor = checkedFloors[i].ShowID;
                    }
                }

                return floorid;
            }
            else
            {
                // -1 means no floor is checked.
                return -1;
            }
        }

        /// <summary>
        /// 3/4维展示分区、轴网
        /// </summary>
        /// <param name="hoopsCtr"></param>
        /// <param name="displayService"></param>
        /// <param name="bottomFloorId"></param>
        /// <param name="worksegNames"></param>
        public static void ShowWorksegAndAxis(HoopsControl hoopsCtr, HoopsDisplaySettingService displayService, int bottomFloorId, List<string> worksegNames)
        {
            //显示轴网的 楼层集合
            List<int> listAxisFloorId = new List<int>();

            //显示分区的 楼层集合
            List<int> listWorksegFloorId = new List<int>();

            bool isAxisChecked = false;
            bool isWorksegChecked = false;

            var alllist = displayService.LoadXml(ref isAxisChecked, ref isWorksegChecked);

            // A checked global flag shows only the bottom floor and ignores the per-floor flags;
            // otherwise every saved entry with its own flag set is used.
            if (isAxisChecked)
            {
                listAxisFloorId.Add(bottomFloorId);
            }
            else
            {
                alllist.ForEach(item =>
                {
                    if (item.IsAxisChecked)
                    {
                        listAxisFloorId.Add(item.Id);
                    }
                });
            }

            if (isWorksegChecked)
            {
                listWorksegFloorId.Add(bottomFloorId);
            }
            else
            {
                alllist.ForEach(item =>
                {
                    if (item.IsWorksegChecked)
                    {
                        listWorksegFloorId.Add(item.Id);
                    }
                });
            }

            // Work segments are sent before the axis grid, and an empty floor list is still passed
            // on to the control.
            ShowWorkSegs(hoopsCtr, displayService, listWorksegFloorId, worksegNames);

            ShowAxis(hoopsCtr, listAxisFloorId);
        }

        public static void ShowWorkSegs(HoopsControl hoopsCtr, HoopsDisplaySettingService displayService, List<int> floorIDs, List<string> worksegNames)
        {
            List<string> listWorksegFloorId = new List<string>();

            floorIDs.ForEach(f =>
            {
                List<int> listIDs = displayService.GetWorkSegIDs(f, worksegNames);

                // Each entry is the floor ID, a bar, then the segment IDs joined by underscores:
                // floor 12 with IDs 3 and 7 gives 12|3_7, and with no IDs it gives 12|.
                listWorksegFloorId.Add(f + "|" + string.Join("_", listIDs));
            });

            hoopsCtr.ShowWorkSegments(listWorksegFloorId.ToArray());
        }

        public static void ShowAxis(HoopsControl hoopsCtr, List<int> floorIDs)
        {
            hoopsCtr.ShowAxisNetwork(floorIDs.ToArray());
        }
    }
}
