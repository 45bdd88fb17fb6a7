// Stand-in for the HOOPS 3D control (renderer): raises start/load/progress/play events and keeps what it is told; draws only the model file name.
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using VeldeVo.TORMEZO.HoopsShow.Enums;
using VeldeVo.TORMEZO.HoopsShow.HoopsEventArgs;

namespace VeldeVo.TORMEZO.HoopsShow
{
    /// <summary>
    /// The viewer control the views host (in a WindowsFormsHost). The HOOPS renderer it would draw
    /// with is not part of this build, so the control keeps what it is told (model, filter,
    /// highlight, menus, play dates), draws the loaded model's name, and raises the engine's
    /// start, load and play events itself.
    /// </summary>
    public class HoopsControl : UserControl
    {
        public event EventHandler<HoopsViewStartedEventArgs> HoopsStarted;
        public event EventHandler<HoopsViewModelLoadingEventArgs> HoopsModelLoading;
        public event EventHandler<HoopsViewBaseEventArgs> LoadDataCompleted;
        public event EventHandler<HoopsViewBaseEventArgs> HoopsException;
        public event EventHandler<HoopsViewElementsSelectedEventArgs> HoopsEntitiesSelected;
        public event EventHandler<HoopsViewElementHittedEventArgs> HoopsEntityDoublClicked;
        public event EventHandler<HoopsViewElementHittedEventArgs> HoopsLabelClicked;
        public event EventHandler<HoopsViewElementContextMenuEventArgs> HoopsMenuClicked;
        public event EventHandler<HoopsViewAnmPlayingEventArgs> HoopsPlayStateChanged;
        public event EventHandler<HoopsViewCommandEventArgs> HoopsViewportOperated;

        private readonly Timer _playTimer = new Timer { Interval = 200 };
        private int _playRate = 1;

        public HoopsControl()
        {
            _playTimer.Tick += PlayTimer_Tick;
        }

        public bool IsStarted { get; private set; }
        public int StartMode { get; private set; }
        public string ModelPath { get; private set; }
        public int FloorID { get; private set; }
        public int Ver { get; private set; }
        public List<string> HighLightHandles { get; private set; } = new List<string>();
        public List<Tuple<int, string>> ContextMenus { get; private set; } = new List<Tuple<int, string>>();
        public DateTime BeginDate { get; set; }
        public DateTime EndDate { get; set; }
        public DateTime PlayDate { get; private set; }

        public void Start(int mode = 0)
        {
            StartMode = mode;
            IsStarted = true;
            HoopsStarted?.Invoke(this, new HoopsViewStartedEventArgs { HoopsCtrl = this, HoopsHwnd = Handle, ProcessID = System.Diagnostics.Process.GetCurrentProcess().Id });
        }

        public void ReStart()
        {
            ClearModelData();
            Start(StartMode);
        }

        public void Close()
        {
            _playTimer.Stop();
            ClearModelData();
            IsStarted = false;
        }

        public void LoadModel(int loadCommandType, int loadType, int floorMark, int floorID, int ver, string modelPath)
        {
            FloorID = floorID;
            Ver = ver;
            ModelPath = modelPath;
            Invalidate();
            HoopsModelLoading?.Invoke(this, new HoopsViewModelLoadingEventArgs { HoopsCtrl = this, ProcessName = Path.GetFileName(modelPath), ProcessValue = 100 });
            LoadDataCompleted?.Invoke(this, new HoopsViewBaseEventArgs { HoopsCtrl = this });
        }

        public void ClearModelData()
        {
            ModelPath = null;
            HighLightHandles.Clear();
            Invalidate();
        }

        public void ClearAnmState()
        {
            _playTimer.Stop();
            PlayDate = BeginDate;
        }

        public void ReSetHoopsView()
        {
            Invalidate();
        }

        public void ClearAllEvents()
        {
            HoopsStarted = null;
            HoopsModelLoading = null;
            LoadDataCompleted = null;
            HoopsException = null;
            HoopsEntitiesSelected = null;
            HoopsEntityDoublClicked = null;
            HoopsLabelClicked = null;
            HoopsMenuClicked = null;
            HoopsPlayStateChanged = null;
            HoopsViewportOperated = null;
        }

        public void Filter(int componentNum, IEnumerable<int> components, int floorNum, IEnumerable<int> floorIds, int displayMode)
        {
        }

        public void SendCommandMessage(int ver, bool isAsyn, HoopsCommandType commandType, params object[] args)
        {
        }

        public void SetHighLight(List<string> handles)
        {
            HighLightHandles = new List<string>(handles);
        }

        public void SetEntColor(List<string> handles, string color)
        {
        }

        public void SetContextMemu(List<Tuple<int, string>> menus)
        {
            ContextMenus = menus;
        }

        public void ShowAxisNetwork(int[] floorIDs)
        {
        }

        public void ShowWorkSegments(string[] floorWorkSegs)
        {
        }

        public void ShowLabels()
        {
        }

        public void ControlViewPort(string viewport)
        {
            HoopsViewportOperated?.Invoke(this, new HoopsViewCommandEventArgs { HoopsCtrl = this, CommandLine = viewport });
        }

        /// <summary>
        /// 从date开始播放：按播放速度每次前进若干天，到EndDate时报告播放结束(3)
        /// </summary>
        public void Play(DateTime date)
        {
            PlayDate = date;
            _playTimer.Start();
        }

        public void Pause(DateTime date)
        {
            _playTimer.Stop();
            PlayDate = date;
        }

        public void SetPlayRate(int rate)
        {
            _playRate = rate;
        }

        private void PlayTimer_Tick(object sender, EventArgs e)
        {
            PlayDate = PlayDate.AddDays(_playRate);
            int state = 1;
            if (PlayDate >= EndDate)
            {
                PlayDate = EndDate;
                state = 3;
                _playTimer.Stop();
            }
            HoopsPlayStateChanged?.Invoke(this, new HoopsViewAnmPlayingEventArgs { HoopsCtrl = this, PlayState = state, PlayDate = PlayDate });
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (ModelPath != null)
            {
                TextRenderer.DrawText(e.Graphics, Path.GetFileName(ModelPath), Font, ClientRectangle, ForeColor,
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            }
        }
    }
}
