/*
 * A WPF user control that hosts the hoops animation and hands almost every call on to a view model
 * it creates in its constructor and keeps as its DataContext. When Loaded fires, it gives itself
 * to the view model, turns the view model's end-of-load event into the bubbling LoadDataCompleted
 * routed event, and starts resizing the LpHoopsContainer on size changes. Public methods reach the
 * view model by casting DataContext to HoopsBaseViewModel or HoopsAnimationViewModel, so they
 * assume the DataContext is still the object created here.
 */
using DevExpress.Xpf.Core;
using VeldeVo.TORMEZO.Old.HoopsShow.Models;
using VeldeVo.TORMEZO.Old.HoopsShow.Demo;
using VeldeVo.TORMEZO.Old.HoopsShow.Common;
using VeldeVo.TORMEZO.Old.HoopsShow.ViewModels;
using System.Windows;
using System.Windows.Controls;
using System;
using System.Windows.Forms;

namespace VeldeVo.TORMEZO.Old.HoopsShow.Views
{
    public partial class HoopsAnimation : System.Windows.Controls.UserControl,IHoopsView
    {
        /// <summary>
        /// Registered with bubbling routing, so any ancestor element can handle it.
        /// HoopsAnimation_OnEndHoopsLoad raises it with this control as the source.
        /// </summary>
        public static readonly RoutedEvent LoadDataCompletedEvent = EventManager.RegisterRoutedEvent("DataLoadCompleted", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(HoopsAnimation));
        public event RoutedEventHandler LoadDataCompleted
        {
            add { AddHandler(LoadDataCompletedEvent, value); }
            remove { RemoveHandler(LoadDataCompletedEvent, value); }
        }

        /// <summary>
        /// Handlers take PlayDateEventArgs, which carries a PlayDate and an integer PlayState.
        /// </summary>
        public static readonly RoutedEvent GetedPlayDateEvent = EventManager.RegisterRoutedEvent("GetedPlayDate", RoutingStrategy.Bubble, typeof(EventHandler<PlayDateEventArgs>), typeof(HoopsAnimation));

        public event EventHandler<PlayDateEventArgs> GetedPlayDate
        {
            add { AddHandler(GetedPlayDateEvent, value); }
            remove { RemoveHandler(GetedPlayDateEvent, value); }
        }

        /// <summary>
        /// Handlers take PlayOverEventArgs, which carries the PlayDate.
        /// </summary>
        public static readonly RoutedEvent PlayOverEvent = EventManager.RegisterRoutedEvent("PlayOver", RoutingStrategy.Bubble, typeof(EventHandler<PlayOverEventArgs>), typeof(HoopsAnimation));

        public event EventHandler<PlayOverEventArgs> PlayOver
        {
            add { AddHandler(PlayOverEvent, value); }
            remove { RemoveHandler(PlayOverEvent, value); }
        }

        /// <summary>
        /// One view model is created for each control instance, and every public method below works
        /// on it.
        /// </summary>
        public HoopsAnimation()
        {
            InitializeComponent();
            this.DataContext = HoopsAnimationViewModel.Create();
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            (DataContext as HoopsAnimationViewModel).IsNeedProcessWorksegment = true;
        }

        public void Close()
        {
            ((HoopsBaseViewModel)DataContext).Close();
        }

        public void Closing()
        {
            ((HoopsBaseViewModel)DataContext).Closing();
        }

        /// <summary>
        /// Makes the same resize call as HoopsAnimation_SizeChanged, but without that handler's
        /// minimized-window check.
        /// </summary>
        public void ResizeHoops()
        {
            ((HoopsBaseViewModel)DataContext).ResizeHoops(LpHoopsContainer);
        }

        /// <summary>
        /// The three optional arguments default to null and are passed on unchanged.
        /// </summary>
        public void Load(int curSubProjectSeq, string modelDbFile, string businessDb,object arg1 = null, object arg2 = null ,object arg3 = null)
        {
            ((HoopsAnimationViewModel)DataContext).Load(curSubProjectSeq, modelDbFile, businessDb,arg1,arg2,arg3);
        }
        public void ShowHoops(bool hidden)
        {
            ((HoopsBaseViewModel)DataContext).ShowHoops(hidden);
        }

        public void ResizeHoopsAnmControl(string position)
        {
            ((HoopsAnimationViewModel)DataContext).ResizeHoopsAnmControl(position);
        }

        public bool Play(DateTime date)
        {
            // Starts playback by calling SetPlayState with true and the given date, and returns
            // the view model's result.
            return ((HoopsAnimationViewModel)DataContext).SetPlayState(true, date);
        }

        /// <summary>
        /// Pause calls only SetPlayPoint with the date and does not change any play state here.
        /// </summary>
        public void Pause(DateTime date)
        {
            ((HoopsAnimationViewModel)DataContext).SetPlayPoint(date);
        }

        public bool SetPlayTimes(int times)
        {
            return ((HoopsAnimationViewModel)DataContext).SetPlayTimes(times);
        }

        public void RecordVideo()
        {
            string strPath = "";
            // Opens a modal Windows Forms folder picker. If the user cancels, nothing is recorded.
            FolderBrowserDialog dialog = new FolderBrowserDialog();
            dialog.Description = "请选择一个文件夹";
            if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // Trimming every trailing backslash and adding exactly one gives a folder
                // path with a single trailing separator, e.g. "C:\Videos\" becomes "C:\Videos\".
                // The leading side is kept, so a UNC path such as "\\server\share" stays intact.
                strPath = dialog.SelectedPath.TrimEnd('\\') + "\\" ;
                ((HoopsAnimationViewModel)DataContext).RecordVideo(strPath);
            }
        }

        /// <summary>
        /// Wiring is done on Loaded rather than in the constructor. LoadView runs before the
        /// end-of-load subscription, and any exception is swallowed, so if LoadView throws, neither
        /// the subscription nor the SizeChanged hook is made.
        /// </summary>
        private void ucHoopsAnimation_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                (DataContext as HoopsAnimationViewModel).LoadView(this);
                (DataContext as HoopsAnimationViewModel).OnEndHoopsLoad += HoopsAnimation_OnEndHoopsLoad;
                SizeChanged += HoopsAnimation_SizeChanged;
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Turns the view model's plain .NET event into the LoadDataCompleted routed event, so
        /// containers can listen for it through the element tree.
        /// </summary>
        private void HoopsAnimation_OnEndHoopsLoad(object sender, EventArgs e)
        {
            var args = new RoutedEventArgs(LoadDataCompletedEvent, this);
            RaiseEvent(args);
        }

        private void HoopsAnimation_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            try
            {
                // Returns early while the application's main window is minimized, so the container
                // is resized only for a visible window. Any exception from this check or from the
                // resize is swallowed.
                if (System.Windows.Application.Current.MainWindow.WindowState == WindowState.Minimized) return;
                ((HoopsBaseViewModel)DataContext).ResizeHoops(LpHoopsContainer);
            }
            catch (Exception)
            {
            }
        }

        public int GetHoopsStatus()
        {
            // Returns the view model's status code unchanged.
            return ((HoopsBaseViewModel)DataContext).GetHoopsStatus();
        }

    }

    /// <summary>
    /// The constructor only passes the routed event and source to RoutedEventArgs, and the caller
    /// sets both properties afterwards.
    /// </summary>
    public class PlayDateEventArgs : RoutedEventArgs
    {
        public PlayDateEventArgs(RoutedEvent routedEvent, object source) : base(routedEvent, source)
        {
        }

        public DateTime PlayDate { get; set; }

        public int PlayState { get; set; }
    }

    /// <summary>
    /// Used with PlayOverEvent. Like PlayDateEventArgs, it leaves PlayDate for the caller to set
    /// after construction.
    /// </summary>
    public class PlayOverEventArgs : RoutedEventArgs
    {
        public PlayOverEventArgs(RoutedEvent routedEvent, object source) : base(routedEvent, source)
        {
        }

        public DateTime PlayDate { get; set; }
    }
}
