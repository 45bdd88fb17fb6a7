/*
 * Drives the browse view of the 3D model. It reads a cache version from the first extra argument
 * and hands it to the service when the model context is set up, and it sets up the pin-type list.
 * Loading goes through LoadComponent, which forwards the load method and floor encoding to the
 * view, and AfterLoad then installs the right-click menu. Filtering and statistics both start from
 * the shown floors, work segments and component types, and turn them into integer keys or entity
 * ids that the view, cast to IHoopsContainer or IHoopsBrower, applies.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Mvvm.POCO;
using VeldeVo.TORMEZO.Data;
using VeldeVo.TORMEZO.HoopsShow.Common;
using VeldeVo.TORMEZO.HoopsShow.Enums;
using VeldeVo.TORMEZO.HoopsShow.Interface;
using VeldeVo.TORMEZO.HoopsShow.Model;
using VeldeVo.TORMEZO.HoopsShow.Services;
using System;
using System.Collections.Generic;
using System.Linq;

namespace VeldeVo.TORMEZO.HoopsShow.ViewModel
{
    public class HoopsBrowserViewModel : HoopsBaseViewModel
    {
        /// <summary>
        /// Stays empty unless InitExtendArgs receives a string as its first argument; it is then
        /// passed unchanged to UpdateEntDate.
        /// </summary>
        private string cacheVer = "";

        public static HoopsBrowserViewModel Create()
        {
            return ViewModelSource.Create(() => new HoopsBrowserViewModel());
        }

        protected override void InitExtendArgs(object arg1, object arg2, object arg3)
        {
            base.InitExtendArgs(arg1, arg2, arg3);

            // A non-string or null first argument leaves cacheVer as it was.
            if (arg1 is string)
            {
                cacheVer = arg1 as string;
            }
        }
        protected override void InitModelCtxExtend()
        {
            this._service.UpdateEntDate(this.CurSubProjectSeq, this._modelDbPath, this._extendDbPath, cacheVer);
        }
        protected override void InitOperCtxExtend()
        {
            // Item IDs 0 to 2 identify the pin types; the entry at index 0 is selected by default.
            this.ModelPinTypes = new List<ItemObject>() 
                { 
                    new ItemObject() {ItemID=0,ItemName="全部" },
                    new ItemObject() {ItemID=1,ItemName="质量" },
                    new ItemObject() {ItemID=2,ItemName="安全" }
                };
            this.CurModelPinType = this.ModelPinTypes[0];
        }

        /// <summary>
        /// Builds filter keys by stacking several numbers into one int, each scaled by a fraction
        /// of _FloorMark, so floor, segment parent type, basement entity and show type share a
        /// single value.
        /// </summary>
        protected override void FilterHoopsEntShow(List<int> comtypes, List<int> floors)
        {
            var newfloors = new List<int>();
            // With work segments, each shown segment (ParentType -1 is skipped) is combined with
            // every floor; e.g. with _FloorMark 1000000, floor 3, ParentType 2 and entity ID 5 the
            // key is 3000000 + 200 + 5 = 3000205.
            if (_IsNeedProcessWorkSegment)
            {
                this.CurShowWorkSegments.Where(item => item.ParentType != -1).ToList().ForEach(item =>
                {
                    floors.ForEach(f =>
                    {
                        // Segments named NotPartitionEntName need no entity lookup, so their key
                        // has no entity ID part.
                        if (item.ItemName == HoopsHelper.NotPartitionEntName)
                        {
                            newfloors.Add(f * _FloorMark + item.ParentType * _FloorMark / 10000);
                        }
                        else
                        {
                            var basementEnt = _service.GetBasementEnt(f, item.ParentType, item.ItemName);
                            // When no entity matches the floor, parent type and name, that
                            // combination adds no key, so it is left out of the filter.
                            if (basementEnt != null)
                            {
                                newfloors.Add(f * _FloorMark + item.ParentType * _FloorMark / 10000 + basementEnt.ID);
                            }
                        }
                    });
                });
            }
            else
            {
                // Without segment processing each key is just the scaled floor number.
                floors.ForEach(f =>
                {
                    newfloors.Add(f * _FloorMark);
                });
            }
            var newfloors2 = new List<int>();

            // Each key is then widened by show type, adding type * _FloorMark / 100; with
            // _FloorMark 1000000 a type value of 2 adds 20000. The mode decides which types are
            // used: five for 全部, and two each for 实际 and 计划.
            switch (this._curShowDateType)
            {
                case ShowDateModeType.全部:
                    newfloors.ForEach(item =>
                    {
                        newfloors2.Add(item + (int)Hoops3DShowType.BIM三维 * _FloorMark / 100);
                        newfloors2.Add(item + (int)Hoops3DShowType.BIM四维 * _FloorMark / 100);
                        newfloors2.Add(item + (int)Hoops3DShowType.进度计划_ * _FloorMark / 100);
                        newfloors2.Add(item + (int)Hoops3DShowType.进度对比_ * _FloorMark / 100);
                        newfloors2.Add(item + (int)Hoops3DShowType.进度实际_ * _FloorMark / 100);
                    });
                    break;
                case ShowDateModeType.实际:
                    newfloors.ForEach(item =>
                    {
                        newfloors2.Add(item + (int)Hoops3DShowType.进度对比_ * _FloorMark / 100);
                        newfloors2.Add(item + (int)Hoops3DShowType.进度实际_ * _FloorMark / 100);
                    });
                    break;
                case ShowDateModeType.计划:
                    newfloors.ForEach(item =>
                    {
                        newfloors2.Add(item + (int)Hoops3DShowType.进度计划_ * _FloorMark / 100);
                        newfloors2.Add(item + (int)Hoops3DShowType.进度对比_ * _FloorMark / 100);
                    });
                    break;
                // Any other mode produces no keys, so the view is called with a count of 0 and an
                // empty list.
                default:
                    break;
            }
            (this._view as IHoopsContainer).FilterHoops(comtypes.Count, comtypes, newfloors2.Count, newfloors2, 1);
        }

        protected override void AfterLoad()
        {
            base.AfterLoad();

            this.SetHoopsContextMenu();
        }
        protected override void LoadComponent()
        {
            // Only 外网文件 and 本地文件 load anything; 网络访问, 编译后的包文件 and unknown values leave the view
            // untouched. _ver must hold a value here, because .Value on an empty nullable throws
            // InvalidOperationException.
            switch (_loadMethodType)
            {
                case (int)WebViewLoadMethodType.外网文件:
                    // With preprocessing, the view receives ContainerLoadMethodType.编译后的包文件
                    // instead of the current _loadMethodType.
                    if (_isNeedPreProcess)
                    {
                        (_view as IHoopsContainer).LoadComponent((int)HoopsContainerLoadType.cacheBrower, (int)ContainerLoadMethodType.编译后的包文件, _FloorMark, _floorid, this._ver.Value, this._modelDbPath);
                    }
                    else
                    {
                        (_view as IHoopsContainer).LoadComponent((int)HoopsContainerLoadType.cacheBrower, _loadMethodType, _FloorMark, _floorid, this._ver.Value, this._modelDbPath);
                    }
                    break;
                case (int)WebViewLoadMethodType.本地文件:
                    (_view as IHoopsContainer).LoadComponent((int)HoopsContainerLoadType.cacheBrower, _loadMethodType, _FloorMark, _floorid, this._ver.Value, this._modelDbPath);
                    break;
                case (int)WebViewLoadMethodType.网络访问:
                    break;
                case (int)WebViewLoadMethodType.编译后的包文件:
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 设置右键菜单信息【1,属性  2,资料  3,造价  4,二维码】
        /// </summary>
        public void SetHoopsContextMenu()
        {
            // Items are added in the order cost, datum, property, QR code. The int in each tuple
            // is the menu id from the summary, not the item's position, and a false flag simply
            // leaves its item out.
            var menus = new List<Tuple<int, string>>();
            //右键菜单造价
            if (this.ShowCostMenu)
            {
                menus.Add(new Tuple<int, string>(3, "造价"));
            }
            if (this.ShowDatumMenu)
            {
                menus.Add(new Tuple<int, string>(2, "资料"));
            }
            if (this.ShowPropertyMenu)
            {
                menus.Add(new Tuple<int, string>(1, "属性"));
            }
            if (this.ShowQrCodeMenu)
            {
                menus.Add(new Tuple<int, string>(4, "二维码"));
            }
            (this._view as IHoopsContainer).SetContextMenu(menus);
        }

        /// <summary>
        /// 统计加载构件数量和体积
        /// </summary>
        public virtual void HoopsStaComInfos()
        {
            // Filtering is needed when any shown option narrows the view: a date mode other than
            // 全部, a non-zero major while more than one major is listed, or any unchecked floor or
            // component type.
            bool IsNeedProcessShowOption = this._curShowDateType != ShowDateModeType.全部;
            IsNeedProcessShowOption = IsNeedProcessShowOption || (this._curMarjor != 0 && this.CurShowMajors.Count() > 1);
            IsNeedProcessShowOption = IsNeedProcessShowOption || this.CurShowFloors.Where(item => item.Checked).Count() != this.CurShowFloors.Count() ||
                this.CurShowComTypes.Where(item => item.Checked).Count() != this.CurShowComTypes.Count();

            var comtypes = new List<int>();
            var floors = new List<int>();

            // Holds the IDs of the checked floors only; they feed both the segment lookup and the
            // entity lookup.
            var floorids = this.CurShowFloors.Where(item => item.Checked).Select(item => item.ItemID).ToList();

            List<string> ids = null;
            int method = 0;

            // Unlike FilterHoopsEntShow, 全部 here lists four show types and leaves out BIM三维.
            switch (this._curShowDateType)
            {
                case ShowDateModeType.全部:
                    comtypes.Add((int)Hoops3DShowType.BIM四维);
                    comtypes.Add((int)Hoops3DShowType.进度计划_);
                    comtypes.Add((int)Hoops3DShowType.进度对比_);
                    comtypes.Add((int)Hoops3DShowType.进度实际_);
                    break;
                case ShowDateModeType.实际:
                    comtypes.Add((int)Hoops3DShowType.进度对比_);
                    comtypes.Add((int)Hoops3DShowType.进度实际_);
                    break;
                case ShowDateModeType.计划:
                    comtypes.Add((int)Hoops3DShowType.进度计划_);
                    comtypes.Add((int)Hoops3DShowType.进度对比_);
                    break;
                default:
                    break;
            }
            if (IsNeedProcessShowOption)
            {
                // method=1 tells the viewer to count only the returned ids; with method=0 and null ids it
                // counts everything loaded.
                method = 1;
                // Checked segments with ParentType above 0 are grouped by parent type. Group 1 is
                // keyed by NotPartitionEntID and every other group by BasementEntID, so
                // ToDictionary throws ArgumentException if two parent types other than 1 are
                // checked at once.
                var workSegNames = this.CurShowWorkSegments.Where(item => item.Checked && item.ParentType > 0).GroupBy(item => item.ParentType).ToDictionary(item => item.Key == 1 ? HoopsHelper.NotPartitionEntID : HoopsHelper.BasementEntID, item => item.Select(i => i.ItemName).ToList());

                // floors now holds segment IDs for the checked floors rather than floor numbers.
                floors = _service.GetWorkSegmentIDs(floorids, workSegNames);

                // Entities are chosen by show types, checked component types, checked floors and
                // those segment IDs; the resulting id strings are what the view counts.
                ids = this._service.GetEntities(comtypes, CurShowComTypes.Where(item => item.Checked).Select(item => item.ItemID), floorids, floors);
            }

            ((IHoopsBrower)this._view).HoopsStaComInfos(method, ids, null, null, null);
        }
    }


}
