/*
 * Shows one floor of the model so that two versions of its components, Ver1 and Ver2, can be
 * compared. SelectObjID comes from an int first extra argument or from a caller. Before loading,
 * all component types are checked. After loading, the added, deleted and changed entity ids are
 * sent out by message, the selected object is highlighted and the right-click menu is set.
 * ChangedFloor reloads through the base Load with the floor chosen in CurShowFloorItem.
 */
using DevExpress.Mvvm;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Mvvm.POCO;
using VeldeVo.TORMEZO.Data;
using VeldeVo.TORMEZO.HoopsShow.Common;
using VeldeVo.TORMEZO.HoopsShow.Enums;
using VeldeVo.TORMEZO.HoopsShow.Interface;
using VeldeVo.TORMEZO.HoopsShow.Model;
using System;
using System.Collections.Generic;

namespace VeldeVo.TORMEZO.HoopsShow.ViewModel
{
    public class HoopsVerCompViewModel : HoopsBaseViewModel
    {
        public HoopsVerCompViewModel()
        {
            // IsReStartLoad is set to true for every instance of this view model.
            IsReStartLoad = true;
        }

        /// <summary>
        /// 构件对象的ID
        /// </summary>
        public virtual int SelectObjID { get; set; }

        /// <summary>
        /// 版本1
        /// </summary>
        public int Ver1 { get; set; }

        /// <summary>
        /// 版本2
        /// </summary>
        public int Ver2 { get; set; }
        /// <summary>
        /// Read-only access to the base _FloorMark.
        /// </summary>
        public int FLoorMark
        {
            get { return _FloorMark; }
        }

        public static HoopsVerCompViewModel Create()
        {
            return ViewModelSource.Create(() => new HoopsVerCompViewModel());
        }
        public virtual void ChangedFloor()
        {
            // Reloads with the current floor's ID and the selected object, so AfterLoad recomputes
            // the diff and the highlight for the new floor.
            this.Load(null, this.CurSubProjectSeq, null, this._modelDbPath, this._businessDbPath, this.CurShowFloorItem.ItemID, 1, this.SelectObjID);
        }
        protected override void LoadComponent()
        {
            // Same dispatch as the browser view, except that the load type is 构件比较 and the version
            // argument is always -1.
            switch (_loadMethodType)
            {
                case (int)WebViewLoadMethodType.外网文件:
                    if (_isNeedPreProcess)
                    {
                        (_view as IHoopsContainer).LoadComponent((int)HoopsContainerLoadType.构件比较, (int)ContainerLoadMethodType.编译后的包文件, _FloorMark, _floorid, -1, this._modelDbPath);
                    }
                    else
                    {
                        (_view as IHoopsContainer).LoadComponent((int)HoopsContainerLoadType.构件比较, _loadMethodType, _FloorMark, _floorid, -1, this._modelDbPath);
                    }
                    break;
                case (int)WebViewLoadMethodType.本地文件:
                    (_view as IHoopsContainer).LoadComponent((int)HoopsContainerLoadType.构件比较, _loadMethodType, _FloorMark, _floorid, -1, this._modelDbPath);
                    break;
                case (int)WebViewLoadMethodType.网络访问:
                    break;
                case (int)WebViewLoadMethodType.编译后的包文件:
                    break;
                default:
                    break;
            }
        }

        protected override void InitExtendArgs(object arg1, object arg2, object arg3)
        {
            base.InitExtendArgs(arg1, arg2, arg3);

            if (arg1 is int)
            {
                SelectObjID = (int)arg1;
            }
        }

        protected override void AfterLoad()
        {
            base.AfterLoad();

            // Ver1, Ver2 and CurShowFloorItem must be set by this point, because ShowDiffEnts
            // reads them.
            ShowDiffEnts();

            ShowHighLight(SelectObjID);

            this.SetHoopsContextMenu();

        }
        protected override void BeforeLoad()
        {
            base.BeforeLoad();
            // Checking every type before the load means no component type is filtered out of the
            // comparison.
            this.CurShowComTypes.ForEach(item => item.Checked = true);
        }
        /// <summary>
        /// 设置右键菜单信息【1,属性  2,资料  3,造价  4,二维码】
        /// </summary>
        public void SetHoopsContextMenu()
        {
            // Items are added in the order cost, datum, property, QR code, each only when its flag
            // is set.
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

        public void ShowHighLight(int objID)
        {
            // The view takes string ids, so the single object ID is sent as a one-item list.
            var ids = objID.ToString();
            (_view as IHoopsContainer).SetHighLight(new List<string>() { ids });
        }
        /// <summary>
        /// 显示构件对比信息
        /// </summary>
        private void ShowDiffEnts()
        {
            // Deleted and added ids are fetched first because GetUpdateEnts takes both lists.
            var delEntIDs = this._service.GetDelEnts(this._curSubProjectSeq, this.CurShowFloorItem.ItemID, this._FloorMark, this.Ver1, this.Ver2);
            var addEntIDs = this._service.GetAddEnts(this._curSubProjectSeq, this.CurShowFloorItem.ItemID, this._FloorMark, this.Ver1, this.Ver2);
            var updateEntIDs = this._service.GetUpdateEnts(this._curSubProjectSeq, this.CurShowFloorItem.ItemID, this._FloorMark, addEntIDs, delEntIDs, this.Ver1, this.Ver2);
            // The tuple is ordered added, deleted, updated, which differs from the order of
            // computation; any receiver of the ShowDiffEnts token must unpack it in that order.
            Messenger.Default.Send<object>(new Tuple<List<string>, List<string>, List<string>>(addEntIDs, delEntIDs, updateEntIDs), "ShowDiffEnts");
        }
    }
}
