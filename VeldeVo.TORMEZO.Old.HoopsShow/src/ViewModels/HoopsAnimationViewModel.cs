/*
 * Drives a HOOPS animation view over a date range. LoadView binds the view and its container,
 * InitArgs reads the schedule type from arg1, and LoadCommponent sends pre-processing data for
 * every floor, passing the start and end dates by ref. Those dates then bound SetPlayPoint and
 * gate SetPlayTimes. Play-state changes from the controller become routed events raised on the
 * bound view, with state 3 reported as play-over. The HOOPS window is hidden in InitViews and
 * shown again with scene commands in FinishGraph.
 */
using DevExpress.Mvvm;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Mvvm.POCO;
using VeldeVo.TORMEZO.Old.HoopsShow.Commands;
using VeldeVo.TORMEZO.Old.HoopsShow.Common;
using VeldeVo.TORMEZO.Old.HoopsShow.Models;
using VeldeVo.TORMEZO.Old.HoopsShow.Utils;
using VeldeVo.TORMEZO.Old.HoopsShow.Views;
using VeldeVo.TORMEZO.Old.HoopsShow.WinMessages;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using VeldeVo.TORMEZO.Old.Data;
using VeldeVo.Log;

namespace VeldeVo.TORMEZO.Old.HoopsShow.ViewModels
{
    [POCOViewModel]
    public class HoopsAnimationViewModel : HoopsBaseViewModel
    {

        UserControl _anmView = null;
        string _controlPosition;
        /// <summary>
        /// Both dates start at DateTime.MinValue and are passed by ref to SendPreProcDataOfAnm in
        /// LoadCommponent. SetPlayPoint and SetPlayTimes read whatever the dates hold afterwards,
        /// so while both stay at MinValue, SetPlayTimes refuses.
        /// </summary>
        DateTime _startDate = DateTime.MinValue;
        DateTime _endDate = DateTime.MinValue;
        /// <summary>
        /// Defaults to 1 and is replaced by InitArgs only when arg1 is a boxed int. It is forwarded
        /// to SendPreProcDataOfAnm.
        /// </summary>
        int _scheduleType = 1;

        /// <summary>
        /// Has no backing field: reads and writes go straight to the controller, so the
        /// constructor's value of 3 is stored on _controller.
        /// </summary>
        public int StartMode { get { return this._controller.StartMode; } set { this._controller.StartMode = value; } }
        public DateTime StartDate { get { return _startDate; } }
        public DateTime EndDate { get { return _endDate; } }
        public string ControlPosition { get { return _controlPosition; } set { _controlPosition = value; } }
        public int ScheduleType { get { return _scheduleType; } set { _scheduleType = value; } }
        /// <summary>
        /// Protected, so instances come from Create, where DevExpress ViewModelSource builds the
        /// POCO proxy. Each instance hooks its load-end, ready and play-state handlers once.
        /// </summary>
        protected HoopsAnimationViewModel()
        {
            StartMode = 3;
            this.OnEndHoopsLoad += HoopsAnimationViewModel_OnHoopsLoaded;
            _controller.OnHoopsReady += _controller_OnHoopsReady;
            _controller.OnHoopsAnmPlayStateChanged += _controller_OnHoopsAnmPlayStateChanged;
        }

        private void HoopsAnimationViewModel_OnHoopsLoaded(object sender, EventArgs e)
        {
            // Close sets _isHoopsFirstLoad back to true, so the control-bar message goes out on
            // the first load after each close. Resizing runs on every load.
            if (_isHoopsFirstLoad)
            {
                _isHoopsFirstLoad = false;
                Messenger.Default.Send(new HoopsAnmViewShowControlBarMessage());
            }
            _controller.ResizeHoops(_parentLayout);
        }

        private void _controller_OnHoopsAnmPlayStateChanged(object sender, HoopsAnmPlayStateChangedEventArgs e)
        {
            Console.WriteLine($"HoopsAnmPlayStateChangedEventArgs:{e.PlayDate},PlaysTate:{e.PlayState}");
            // Play state 3 becomes PlayOverEvent; any other state becomes GetedPlayDateEvent with
            // the state attached. Both are raised on the view stored by LoadView, so LoadView must
            // have run before the controller reports play states.
            if (e.PlayState == 3)
            {
                PlayOverEventArgs playOver = new PlayOverEventArgs(HoopsAnimation.PlayOverEvent, _anmView);
                playOver.PlayDate = e.PlayDate;
                _anmView.RaiseEvent(playOver);
            }
            else
            {
                PlayDateEventArgs playdate = new PlayDateEventArgs(HoopsAnimation.GetedPlayDateEvent, _anmView);
                playdate.PlayDate = e.PlayDate;
                playdate.PlayState = e.PlayState;
                _anmView.RaiseEvent(playdate);
            }

        }

        private void _controller_OnHoopsReady(object sender, EventArgs e)
        {
            _controller.ResizeHoops(_parentLayout);
        }

        public static HoopsAnimationViewModel Create() { return ViewModelSource.Create(() => new HoopsAnimationViewModel()); }

        /// <summary>
        /// Must run before loading: it records the view that receives the routed play events and
        /// the container the controller resizes into. Window.GetWindow returns null if the
        /// container is not yet in a window.
        /// </summary>
        public void LoadView(HoopsAnimation sender)
        {

            Console.WriteLine(sender.Name + "  LoadView");
            _anmView = sender;
            _parentLayout = sender.LpHoopsContainer;
            _parentWindow = Window.GetWindow(_parentLayout);
        }

        public void Load(int curSubProjectSeq, string modelDbFile, string businessDb, object arg1 = null, object arg2 = null, object arg3 = null)
        {
            // Forwards with version 0, no sub-project list and reprocessing off. arg1 goes through
            // unchanged, and InitArgs reads it as the schedule type.
            Load(0, curSubProjectSeq, null, modelDbFile, businessDb, false, arg1, arg2, arg3);
        }

        protected override void LoadCommponent()
        {
            var ids = this._floors.Select(item => item.ItemID);
            // ids is a deferred query over the floors; with no floors, Any is false and nothing is
            // sent.
            if (ids != null && ids.Any())
            {

                DaoProjectModelCoordinate modelDao = new DaoProjectModelCoordinate(this._modelDbHelper);
                var coords = modelDao.Get();
                // When exactly one coordinate exists, a second entry copying its BasePoint is
                // appended, so the list passed on holds two entries.
                if (coords.Count == 1)
                {
                    coords.Add(new ModelProjectModelCoordinate() { ProGuid = "", BasePoint = coords[0].BasePoint });
                }

                _controller?.SendPreProcDataOfAnm(this._businessDbHelper, this._ver, coords, ids, CurSubProjectSeq, _modelDbPath, this._slaveDbPath, _scheduleType, ref _startDate, ref _endDate
                    );

            }
        }

        public void ResizeHoopsAnmControl(string position)
        {
            ControlPosition = position;
            string controlPosition = "0,0,0,0;" + ControlPosition;
        }

        protected override void InitViews()
        {
            // The window stays hidden from here until FinishGraph shows it again.
            _controller.HideHoopsWindow();
        }

        protected override void FinishGraph()
        {
            // Shows the window, then sends the scene commands in this order, including capture
            // analysis, and ends with all three selection flags off.
            _controller.ShowHoopsWindow();
            _controller.SendCommandMessage(HoopsCommandType.ePlane);
            _controller.SendCommandMessage(HoopsCommandType.eSkyBox);
            _controller.SendCommandMessage(HoopsCommandType.eUpdate);
            _controller.SendCommandMessage(HoopsCommandType.eStartDynamicTexture);
            _controller.SendCommandMessage(HoopsCommandType.eCatureAnalyse);
            _controller.SendSelectMessage(false, false, false);
        }

        protected override void HoopsReady(object sender, EventArgs e)
        {
            base.HoopsReady(sender, e);
        }

        public void SendAnmCacheProcess(DateTime curdate)
        {
            try
            {
                // The date is first converted to the database format. A failure in the conversion
                // or the send is logged and swallowed, so callers never see an exception.
                _controller.SendAnmCacheProcess(DateProcess.ConvertToDBDateFormat(curdate));
            }
            catch (Exception ex)
            {
                PmLog.Instance.Error(typeof(HoopsAnimationViewModel), "命令发送出错！" + ex);

            }
        }

        public override void InitArgs(int? ver, int curSubProjectSeq, List<ItemObject> subProjects, string modelDbFile, string businessDb, bool isNeedReprocess = false, object arg1 = null, object arg2 = null, object arg3 = null)
        {
            base.InitArgs(ver, curSubProjectSeq, subProjects, modelDbFile, businessDb, isNeedReprocess, arg1, arg2, arg3);
            // A non-int arg1, including null, leaves the previous ScheduleType in place.
            if (_arg1 != null && _arg1 is int)
            {
                this.ScheduleType = (int)_arg1;
            }
        }

        public override void InitLoadOpr()
        {
        }


        public void SetPlayPoint(DateTime date)
        {
            // Clamps into the loaded range: a date before _startDate seeks to the start, and one
            // after _endDate seeks to the end. The controller's return value is ignored here.
            if (date < _startDate)
            {
                date = _startDate;
            }
            else if (date > _endDate)
            {
                date = _endDate;
            }
            _controller.SetHoopsAnmPlayPoint(date);
        }

        public bool SetPlayTimes(int times)
        {
            // Refuses when both bounds are at or before the 1970 cutoff, as with the MinValue
            // defaults before any load, or when start equals end, which leaves an empty range.
            // Otherwise times goes out as text with eForwardAnimation.
            if ((_startDate <= DateTime.Parse("1970-01-01") && _endDate <= DateTime.Parse("1970-01-01")) || _startDate == _endDate)
            {
                return false;
            }
            else
            {
                _controller.SendCommandMessage(HoopsCommandType.eForwardAnimation, times.ToString());
                return true;
            }
        }


        public bool SetPlayState(bool isPlay, DateTime date)
        {
            // The seek always runs. Playback starts only when the seek succeeded and isPlay is
            // true, and callers get the seek result even when isPlay is false.
            bool seekSucceeded = _controller.SetHoopsAnmPlayPoint(date);
            if (seekSucceeded && isPlay)
            {
                _controller.SendCommandMessage(HoopsCommandType.eBeginPlayAnimation);
            }
            return seekSucceeded;
        }

        public void RecordVideo(string videoPath)
        {
            _controller.RecordVideo(videoPath);
        }

        public override void Close()
        {
            base.Close();
            _isHoopsFirstLoad = true;
        }

        public override void Closing()
        {
            // The capture-dialog close command goes out before base.Closing; with a null
            // controller only the base runs.
            if (_controller != null)
            {
                _controller.SendCommandMessage(HoopsCommandType.eCloseCatureHoopsDlg);
            }
            base.Closing();
        }
    }

    /// <summary>
    /// Routed event arguments that carry a date range next to the source element; both dates are
    /// plain settable properties.
    /// </summary>
    public class LoadedAnmDataEventArgs : System.Windows.RoutedEventArgs
    {
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public LoadedAnmDataEventArgs(System.Windows.RoutedEvent routedEvent, object source) : base(routedEvent, source)
        {
        }
    }

}
