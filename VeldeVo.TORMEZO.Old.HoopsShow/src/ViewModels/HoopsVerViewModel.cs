/*
 * Shows one floor of a model in a HOOPS view and colours entity differences on it. InitArgs takes
 * the floor id from arg1, LoadCommponent sends pre-processing data for that floor alone, and the
 * load-end handler captures the shown component types, which later decide what gets coloured.
 * ShowDiffEnts stores the added, deleted and updated entities and sends one colour message per
 * category; FilterHoopsShow clears the colours, refilters and replays the stored lists. Entity
 * keys are the floor id times FLOORMASK, joined by an underscore to the object id. Menu and
 * double-click events from the controller open property, label or cost views.
 */
using DevExpress.Mvvm;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Mvvm.POCO;
using VeldeVo.TORMEZO.Old.Data;
using VeldeVo.TORMEZO.Old.HoopsShow.Commands;
using VeldeVo.TORMEZO.Old.HoopsShow.Common;
using VeldeVo.TORMEZO.Old.HoopsShow.Models;
using VeldeVo.TORMEZO.Old.HoopsShow.Utils;
using VeldeVo.TORMEZO.Old.HoopsShow.Views;
using VeldeVo.TORMEZO.Old.HoopsShow.WinMessages;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;

namespace VeldeVo.TORMEZO.Old.HoopsShow.ViewModels
{
    [POCOViewModel]
    public class HoopsVerViewModel : HoopsBaseViewModel
    {
        /// <summary>
        /// Last diff lists handed to ShowDiffEnts, kept so FilterHoopsShow can recolour them
        /// against a new component filter. All three stay null until the first ShowDiffEnts.
        /// </summary>
        List<DiffEnt> _addobjs;
        List<DiffEnt> _delobjs;
        List<DiffEnt> _updateobjs;
        public ItemObject CurFloor { get; set; }

        bool _isMaster = false;
        HoopsVerView _verview;
        /// <summary>
        /// Component type ids that decide which diff entities get coloured. First filled at the end
        /// of loading from CurrShowComTypes, later replaced by FilterHoopsShow.
        /// </summary>
        List<int> _components;
        /// <summary>
        /// Floor whose entities are loaded and coloured. It is taken from arg1 in InitArgs, and the
        /// single-id highlight overload also uses it.
        /// </summary>
        int _curfloorid = 0;
        List<int> _floorIds;

        public bool IsMaster { get { return _isMaster; } }
        public List<ItemObject> ShowFloors { get; set; } = new List<ItemObject>();
        public int? Version { get { return _ver; } }
        public HoopsController HoopsCtrl { get { return _controller; } }
        public static HoopsVerViewModel Create(bool isMaster)
        {
            return ViewModelSource.Create(() => new HoopsVerViewModel(isMaster));
        }

        /// <summary>
        /// Public, but Create goes through DevExpress ViewModelSource, which builds the POCO proxy.
        /// Each instance hooks its own menu, double-click and load-end handlers.
        /// </summary>
        public HoopsVerViewModel(bool ismaster)
        {
            _isMaster = ismaster;
            _controller.OnHoopsMenuCommand += _controller_OnHoopsMenuCommand;
            _controller.OnHoopsDoubleClick += _controller_OnHoopsDoubleClick;
            this.OnEndHoopsLoad += HoopsVerViewModel_OnEndHoopsLoad;
        }

        private void HoopsVerViewModel_OnEndHoopsLoad(object sender, EventArgs e)
        {
            // ToList copies the currently shown component types, so later changes to
            // CurrShowComTypes do not reach _components until FilterHoopsShow replaces it.
            _components = CurrShowComTypes.Select(item => item.ItemID).ToList();
            _floorIds = new List<int>() { _curfloorid };
            _controller.ShowToolBar();
            _controller.ResizeHoops(_parentLayout);
            // isLoaded belongs to this instance; its first load blocks its InitArgs from
            // resetting CurFloor and ShowFloors until Close.
            if (!isLoaded)
            {
                isLoaded = true;
            }
        }

        public void LoadedView(HoopsVerView sender)
        {
            _verview = sender;
            _parentLayout = sender.LpHoopsContainer;
            _parentWindow = Window.GetWindow(_parentLayout);
        }

        public void FilterHoopsShow(IEnumerable<int> components, IEnumerable<int> floorIds)
        {
            _components = components.ToList();
            // Colours are cleared before the base filter runs, so entities whose type drops out of
            // the filter lose their diff colour.
            _controller.SendCommandMessage(HoopsCommandType.eClearAllColorEnt);
            base.FilterHoopsShow(_curMarjor, _showMode, components, floorIds, ShowWorksegments);
            // Re-applies the stored diff lists against the new _components once ShowDiffEnts
            // has set them.
            if (_addobjs != null && _delobjs != null && _updateobjs != null)
                ShowDiffEnts(_addobjs, _delobjs, _updateobjs);
        }

        public void FilterHoopsData(IEnumerable<int> components, IEnumerable<int> floorIds)
        {
            FilterHoopsShow(components, floorIds);
        }

        public void SelecthoopsData(int floorid, List<string> EntInfos)
        {
            StringBuilder d = new StringBuilder();
            foreach (var item in EntInfos)
            {
                // Keeps only the text after the first underscore and prefixes the floor key:
                // floorid 2 with entry "7_123" gives "{2*FLOORMASK}_123". An entry without an
                // underscore is kept whole, since IndexOf returns -1 and adding 1 makes the start
                // 0. Entries are comma-joined and the trailing comma is trimmed.
                d.Append($"{floorid * FLOORMASK}_{item.Substring(item.IndexOf("_") + 1)},");
            }
            SetComEntHighLight(d.ToString().Trim(','));
        }

        public void SelecthoopsData(int floorid)
        {
            // Reads the floor's entities from the slave database and highlights all of them
            // through the floor-and-list overload.
            DaoSimFloorEntSlave Dao = new DaoSimFloorEntSlave(_slaveDbHelper);
            List<string> Ents = Dao.GetEnts(floorid);
            SetComEntHighLight(floorid, Ents);
        }

        internal void SetComEntHighLight(int objID)
        {
            // Highlights a single object on the current floor.
            SetComEntHighLight(_curfloorid, new List<string>() { objID.ToString() });
        }


        private void _controller_OnHoopsDoubleClick(object sender, HoopsDoubleClickEventArgs e)
        {
            // A double-click opens the property dialog modally, owned by the application's main
            // window, so this handler blocks until the dialog closes.
            var win = CreateRibbonDailog("构件属性", ComEntPropertyViewModel.Create(_modelDbPath, e.ObjID, e.FloorID), new ComEntPropertyView(), Application.Current.MainWindow);
            win.SizeToContent = SizeToContent.WidthAndHeight;
            win.ShowDialog();
        }

        private void _controller_OnHoopsMenuCommand(object sender, HoopsMenuCommandEventArgs e)
        {
            switch (e.Menu)
            {
                case MenuType.ShowComAttribute:
                    // The menu variant opens the same dialog modeless and topmost. Its Win32 owner
                    // is set to the HOOPS main window in SourceInitialized, which fires once the
                    // window handle exists and before the window is shown.
                    var win = CreateRibbonDailog("构件属性", ComEntPropertyViewModel.Create(_modelDbPath, e.ObjID, e.FloorID), new ComEntPropertyView(), Application.Current.MainWindow);
                    win.SizeToContent = SizeToContent.WidthAndHeight;
                    win.Topmost = true;
                    win.SourceInitialized += (s, args) =>
                   {
                       var helper=new WindowInteropHelper(win);
                       helper.Owner= this._controller.GetMainHoopsWndHandle();
                   };
                    win.Show();
                    break;
                case MenuType.ShowComDatum:
                    // Label and cost requests go to the nearest parent view model that implements
                    // the interface; without one, the menu choice does nothing. Menu values not
                    // listed here fall through with no action.
                    var lableparent = this.GetParentViewModel<IHoopsShowLabelInfo>();
                    if (lableparent != null)
                    {
                        lableparent.ShowLabelInfo(e.ObjID, this.CurSubProjectSeq, this._controller.GetMainHoopsWndHandle());
                    }
                    break;
                case MenuType.ShowComCost:
                    var costparent = this.GetParentViewModel<IHoopsShowCostInfo>();
                    if (costparent != null)
                    {
                        costparent.ShowComEntCost(e.ObjID, this.CurSubProjectSeq, this._controller.GetMainHoopsWndHandle());
                    }
                    break;
            }
        }
        public void Load(int ver, int curProjectSeq, int floorID, string modelDbFile)
        {
            // floorID is passed as arg1, the slot InitArgs reads as the current floor. The
            // business database is null and reprocessing is off.
            Load(ver, curProjectSeq, null, modelDbFile, null, false, floorID);

        }

        protected override void FinishGraph()
        {
            // Sends the plane, sky box, update and dynamic-texture commands in that order, then
            // turns all three selection flags on.
            _controller.SendCommandMessage(HoopsCommandType.ePlane);
            _controller.SendCommandMessage(HoopsCommandType.eSkyBox);
            _controller.SendCommandMessage(HoopsCommandType.eUpdate);
            _controller.SendCommandMessage(HoopsCommandType.eStartDynamicTexture);
            _controller.SendSelectMessage(true, true, true);
        }

        public override void InitArgs(int? ver, int curSubProjectSeq, List<ItemObject> subProjects, string modelDbFile, string businessDb, bool isNeedReprocess = false, object arg1 = null, object arg2 = null, object arg3 = null)
        {
            base.InitArgs(ver, curSubProjectSeq, subProjects, modelDbFile, businessDb, isNeedReprocess, arg1, arg2, arg3);
            // A non-int arg1 leaves _curfloorid unchanged. CurFloor is null when no floor has that
            // id. ShowFloors receives the same list object as _floors, not a copy.
            if (arg1 is int)
            {
                _curfloorid = (int)arg1;
                if (!isLoaded)
                {
                    CurFloor = this.Floors.FirstOrDefault(item => item.ItemID == _curfloorid);
                    this.ShowFloors = this._floors;
                }
            }


        }


        protected override void LoadCommponent()
        {
            // Only the current floor's id passes the filter; if that floor is not in _floors, no
            // pre-processing data is sent.
            var ids = this._floors.Where(item => item.ItemID == this._curfloorid).Select(item => item.ItemID);
            if (ids != null && ids.Any())
            {
                DaoProjectModelCoordinate modelDao = new DaoProjectModelCoordinate(this._modelDbHelper);
                var coords = modelDao.Get();
                // A single coordinate is paired with a copy of its BasePoint, so two entries are
                // sent.
                if (coords.Count == 1)
                {
                    coords.Add(new ModelProjectModelCoordinate() { ProGuid = "", BasePoint = coords[0].BasePoint });
                }
                // Pre-processing data goes out with the slave database helper and the worksegment
                // flag, for the current floor's id only.
                _controller.SendPreProcData(this._slaveDbHelper, this._ver, this._isNeedProcessWorksegment, coords, ids, this._modelDbPath);
            }

        }

        public void SetSynHoopsWndHandler(IntPtr SynWinHandler)
        {
            _controller.SetSynHoopsWndHandler(SynWinHandler);
        }

        public IntPtr GetMainHoopsWndHandler()
        {
            return _controller.GetMainHoopsWndHandle();
        }

        private bool isLoaded = false;

        /// <summary>
        /// Resets the load flag, so the next load of this instance takes the first-load path
        /// again.
        /// </summary>
        public override void Close()
        {
            base.Close();
            isLoaded = false;
        }

        public void ShowDiffEnts(List<DiffEnt> addobjs, List<DiffEnt> delobjs, List<DiffEnt> updateobjs)
        {
            // The lists are stored before colouring so that FilterHoopsShow can replay them. Each
            // category goes out as its own eSetEntColor message, in the order update, delete, add.
            // _components must already be set, either at the end of loading or by FilterHoopsShow.
            _addobjs = addobjs;
            _delobjs = delobjs;
            _updateobjs = updateobjs;
            ShowUpdateEnt(_curfloorid, _updateobjs);
            ShowDelEnt(_curfloorid, _delobjs);
            ShowAddEnt(_curfloorid, _addobjs);


        }



        private void ShowUpdateEnt(int floorid, List<DiffEnt> objs)
        {
            StringBuilder d = new StringBuilder();
            // The message starts with the colour triple and a semicolon, then adds one
            // "{floorid*FLOORMASK}_{ObjID};" per entity whose ComType is in _components, keeping
            // the trailing semicolon. With no matching entity, only the colour part is sent.
            d.Append("255_140_0;");
            foreach (var item in objs)
            {
                if (_components.Contains(item.ComType))
                {
                    d.Append($"{floorid * FLOORMASK}_{item.ObjID};");
                }
            }
            _controller.SendCommandMessage(HoopsCommandType.eSetEntColor, d.ToString());
        }

        private void ShowDelEnt(int floorid, List<DiffEnt> objs)
        {
            StringBuilder d = new StringBuilder();

            // Built the same way as in ShowUpdateEnt, with its own colour triple.
            d.Append("255_0_0;");
            foreach (var item in objs)
            {
                if (_components.Contains(item.ComType))
                {
                    d.Append($"{floorid * FLOORMASK}_{item.ObjID};");
                }
            }
            _controller.SendCommandMessage(HoopsCommandType.eSetEntColor, d.ToString());
        }
        private void ShowAddEnt(int floorid, List<DiffEnt> objs)
        {
            StringBuilder d = new StringBuilder();
            // Built the same way as in ShowUpdateEnt, with its own colour triple.
            d.Append("0_255_0;");
            foreach (var item in objs)
            {
                if (_components.Contains(item.ComType))
                {
                    d.Append($"{floorid * FLOORMASK}_{item.ObjID};");
                }
            }

            _controller.SendCommandMessage(HoopsCommandType.eSetEntColor, d.ToString());
        }

    }

    /// <summary>
    /// One changed entity: ObjID forms the key sent with the floor, and ComType is matched against
    /// _components to decide whether the entity is coloured.
    /// </summary>
    public class DiffEnt
    {
        public int ObjID { get; set; }
        public int ComType { get; set; }
    }
}
