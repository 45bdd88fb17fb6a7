using VeldeVo.Log;
using VeldeVo.TORMEZO.Old.HoopsShow.Common;
using VeldeVo.TORMEZO.Old.HoopsShow.Views;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;

namespace VeldeVo.TORMEZO.Old.HoopsShow.WinMessages
{
    using VeldeVo.TORMEZO.Old.Data;

    /// <summary>
    /// 图形显示方式
    /// </summary>
    public enum FilterTypeOpertaor
    {
        Set = 0
    }

    /// <summary>
    /// Drives the external viewer process (HoopsShow.exe beside the program): starts it with the
    /// handle of a message window, takes its handshake, embeds its window in the layout, and
    /// exchanges WM_COPYDATA messages built and parsed by MessageHelper.
    /// </summary>
    public class HoopsController
    {
        [DllImport("user32.dll")]
        private static extern IntPtr SetParent(IntPtr hWndChild, IntPtr hWndNewParent);
        [DllImport("user32.dll")]
        private static extern bool MoveWindow(IntPtr hWnd, int x, int y, int width, int height, bool repaint);
        [DllImport("user32.dll")]
        private static extern bool EnableWindow(IntPtr hWnd, bool enable);
        [DllImport("user32.dll")]
        private static extern bool PostMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        private const int WM_CLOSE = 0x0010;
        private const string HOOPS_EXE_NAME = "HoopsShow.exe";

        private readonly MessageHelper _msgHelper = MessageHelper.GetInstance();
        private MessageWindow _msgWindow;
        private IntPtr _hoopsHandle = IntPtr.Zero;
        private IntPtr _synHoopsHandle = IntPtr.Zero;
        private FrameworkElement _parentLayout;
        private DateTime _playDate = DateTime.MinValue;

        public event EventHandler<EventArgs> OnHoopsReady;
        public event EventHandler<EventArgs> OnHoopsDivideEnd;
        public event EventHandler<HoopsLoadingProgressEventArgs> OnHoopsLoading;
        public event EventHandler<HoopsSelCommponentEventArgs> OnHoopsSelCommponent;
        public event EventHandler<HoopsMenuCommandEventArgs> OnHoopsMenuCommand;
        public event EventHandler<HoopsDoubleClickEventArgs> OnHoopsDoubleClick;
        public event EventHandler<HoopsClickLabelEventArgs> OnHoopsClickLabel;
        public event EventHandler<HoopsAnmPlayStateChangedEventArgs> OnHoopsAnmPlayStateChanged;

        public Process HoopsProcess { get; private set; }
        public bool IsHoopsStarted { get { return _hoopsHandle != IntPtr.Zero && HoopsProcess != null && !HoopsProcess.HasExited; } }
        public bool IsHoopsClosed { get; private set; }
        /// <summary>
        /// 图形窗口在父窗口中的位置 "x,y,宽,高"
        /// </summary>
        public string HoopsPos { get; private set; } = "";
        public int FloorMask { get; set; } = 100000;
        /// <summary>
        /// 启动方式，传给图形进程（动画为3）
        /// </summary>
        public int StartMode { get; set; }
        public bool IsFullScreeShow { get; private set; }
        public Window WinFullScreen { get; private set; }

        #region 进程
        /// <summary>
        /// 启动图形进程；握手消息到达后嵌入layout并触发OnHoopsReady
        /// </summary>
        public bool ShowHoops(FrameworkElement layout, string modelDir, string appDir)
        {
            _parentLayout = layout;
            string exe = Path.Combine(appDir, HOOPS_EXE_NAME);
            if (!File.Exists(exe))
            {
                PmLog.Instance.Error(typeof(HoopsController), "图形引擎不存在：" + exe);
                return false;
            }
            if (_msgWindow == null)
            {
                _msgWindow = new MessageWindow(this);
            }
            IsHoopsClosed = false;
            HoopsProcess = Process.Start(new ProcessStartInfo(exe, string.Format("{0} {1} \"{2}\"", _msgWindow.Handle, StartMode, modelDir))
            {
                WorkingDirectory = appDir,
                UseShellExecute = false
            });
            return true;
        }

        public void ExitHoops()
        {
            if (HoopsProcess != null && !HoopsProcess.HasExited)
            {
                if (_hoopsHandle != IntPtr.Zero)
                {
                    PostMessage(_hoopsHandle, WM_CLOSE, IntPtr.Zero, IntPtr.Zero);
                }
                if (!HoopsProcess.WaitForExit(2000))
                {
                    HoopsProcess.Kill();
                }
            }
            HoopsProcess = null;
            _hoopsHandle = IntPtr.Zero;
            IsHoopsClosed = true;
        }

        /// <summary>
        /// 清空图形进程中的模型数据，进程继续运行
        /// </summary>
        public void ResetHoops()
        {
            SendCommandMessage(HoopsCommandType.eClearAllMemoryData);
        }

        public void ClearAll()
        {
            SendCommandMessage(HoopsCommandType.eClear);
        }

        public IntPtr GetMainHoopsWndHandle()
        {
            return _hoopsHandle;
        }

        public void SetSynHoopsWndHandler(IntPtr synWinHandler)
        {
            _synHoopsHandle = synWinHandler;
        }
        #endregion

        #region 窗口
        public void ResizeHoops(DependencyObject layout)
        {
            var element = layout as FrameworkElement;
            Window window = element == null ? null : Window.GetWindow(element);
            if (_hoopsHandle == IntPtr.Zero || window == null || IsFullScreeShow)
            {
                return;
            }
            Matrix toDevice = PresentationSource.FromVisual(window).CompositionTarget.TransformToDevice;
            Point pos = toDevice.Transform(element.TranslatePoint(new Point(0, 0), window));
            Vector size = toDevice.Transform(new Vector(element.ActualWidth, element.ActualHeight));
            SetParent(_hoopsHandle, new WindowInteropHelper(window).Handle);
            MoveWindow(_hoopsHandle, (int)pos.X, (int)pos.Y, (int)size.X, (int)size.Y, true);
            HoopsPos = string.Format("{0},{1},{2},{3}", (int)pos.X, (int)pos.Y, (int)size.X, (int)size.Y);
            Send(() => _msgHelper.GetResizeCommandMessage(HoopsPos));
        }

        public void HideHoopsWindow()
        {
            MessageHelper.ShowWindow(_hoopsHandle, 0);
        }

        public void ShowHoopsWindow()
        {
            MessageHelper.ShowWindow(_hoopsHandle, 5);
        }

        public void SetHoopsEnable(bool isEnabled)
        {
            EnableWindow(_hoopsHandle, isEnabled);
        }

        /// <summary>
        /// 让子窗口显示在图形窗口之上
        /// </summary>
        public void AttachSubWindow(Window subWindow)
        {
            new WindowInteropHelper(subWindow).Owner = _hoopsHandle;
        }

        /// <summary>
        /// 显示图形进程自己的工具条
        /// </summary>
        public void ShowToolBar()
        {
            Send(() => _msgHelper.GetShowWindow(1));
        }

        public Window FullScreenShow(Window toolWnd)
        {
            var win = new FullScreenWnd { WindowStyle = WindowStyle.None, WindowState = WindowState.Maximized };
            win.Show();
            SetParent(_hoopsHandle, new WindowInteropHelper(win).Handle);
            Matrix toDevice = PresentationSource.FromVisual(win).CompositionTarget.TransformToDevice;
            Vector size = toDevice.Transform(new Vector(win.ActualWidth, win.ActualHeight));
            MoveWindow(_hoopsHandle, 0, 0, (int)size.X, (int)size.Y, true);
            if (toolWnd != null)
            {
                toolWnd.Owner = win;
            }
            WinFullScreen = win;
            IsFullScreeShow = true;
            return win;
        }

        public void ExitFullScreenShow(Window toolWnd)
        {
            IsFullScreeShow = false;
            if (toolWnd != null)
            {
                toolWnd.Owner = null;
            }
            WinFullScreen?.Close();
            WinFullScreen = null;
            ResizeHoops(_parentLayout);
        }
        #endregion

        #region 命令
        public void SendCommandMessage(HoopsCommandType command, string content = null)
        {
            Send(() => _msgHelper.GetHoopsCommandMessage(command, content));
        }

        /// <summary>
        /// 右键菜单：属性、资料、成本是否显示
        /// </summary>
        public void SendSelectMessage(bool isShowProperty, bool isShowDatum, bool isShowCost)
        {
            SendCommandMessage(HoopsCommandType.eSendDlgInfo,
                string.Format("{0}_{1}_{2}", isShowProperty ? 1 : 0, isShowDatum ? 1 : 0, isShowCost ? 1 : 0));
        }

        public void SendSetComEntHighLight(string handles)
        {
            Send(() => _msgHelper.GetComEntHighLightMessage(handles));
        }

        /// <summary>
        /// 高亮楼层中的构件，objIds为实体ObjID
        /// </summary>
        public void SendSetComEntHighLight(int floorid, List<string> objIds)
        {
            SendSetComEntHighLight(string.Join(",", objIds.Select(id => floorid * FloorMask + "_" + id)));
        }

        public void SendSetLabelsMessage(List<ComEntLabel> labels)
        {
            Send(() => _msgHelper.GetComEntLabelMessage(labels.Count, labels));
        }

        public void FilterHoops(int componentNum, IEnumerable<int> components, int floorNum, IEnumerable<int> floorIds,
            FilterTypeOpertaor filterType = FilterTypeOpertaor.Set)
        {
            Send(() => _msgHelper.GetComponentFilterMessage(componentNum, components, floorNum, floorIds, (int)filterType));
        }

        public void ShowWorkSeg(List<ModelBasementEntX> workSegs)
        {
            Send(() => _msgHelper.GetWorkSegmentMessage(workSegs));
        }

        public void ShowAxisNetwork(List<ModelSimFloorDetailBufX> axisNetwork, int height)
        {
            Send(() => _msgHelper.GetAxisNetworkMessage(axisNetwork, height));
        }

        public void ClearAxisDisplay()
        {
            Send(() => _msgHelper.GetClearAxisMessage("axis"));
        }

        public void HoopsSnapshot(string strPicPath, int width, int height)
        {
            Send(() => _msgHelper.GetHoopsSnapshotMessage(strPicPath, width, height));
        }

        public void SendAnmCacheProcess(string curDate)
        {
            Send(() => _msgHelper.GetAnmCacheMessage(curDate));
        }

        public bool SetHoopsAnmPlayPoint(DateTime date)
        {
            if (!IsHoopsStarted)
            {
                return false;
            }
            Send(() => _msgHelper.GetSetHoopsAnmControlPointMessage(date.ToString("yyyy-MM-dd")));
            return true;
        }

        public void RecordVideo(string videoPath)
        {
            SendCommandMessage(HoopsCommandType.eRecord, videoPath);
        }
        #endregion

        #region 构件数据
        /// <summary>
        /// 把各楼层的构件发给图形进程做施工段切分，切分结果由WM_DIVIDE_WORK_SEGMENT_RESULT通知
        /// </summary>
        public bool SendDivideComponents(bool isNeedProcessWorkseg, int? ver, AppTypeDef appId, IEnumerable<int> floorIds,
            string slaveDbPath, DbHelper modelDbHelper)
        {
            bool isSent = false;
            var dao = new DaoSimFloorEntX(modelDbHelper);
            foreach (int floorId in floorIds)
            {
                if (!dao.IsExistSimFloorEnt(floorId.ToString()))
                {
                    continue;
                }
                var ds = dao.GetAllEntInfoByFloorId(floorId);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    isSent |= Send(() => _msgHelper.GetSegmentCalcMessage(ds, floorId));
                }
            }
            return isSent;
        }

        /// <summary>
        /// 发送模型分析结果(slave)中各楼层的构件；同一专业、施工段的构件一起发送，
        /// 楼层键为 楼层*FloorMask (+ 专业*FloorMask/100 + 施工段)
        /// </summary>
        public void SendPreProcData(DbHelper slaveDbHelper, int? ver, bool isNeedProcessWorkseg,
            List<ModelProjectModelCoordinate> coords, IEnumerable<int> floorIds, string modelDbPath)
        {
            if (slaveDbHelper == null)
            {
                return;
            }
            var dao = new DaoSimFloorEntSlave(slaveDbHelper);
            using (DbConnection conn = slaveDbHelper.CreateConnection())
            {
                foreach (int floorId in floorIds)
                {
                    if (!dao.IsExistSimFloorSlaveEnt(floorId.ToString()))
                    {
                        continue;
                    }
                    foreach (System.Data.DataRow group in dao.GetEntGroups(floorId).Rows)
                    {
                        int majorType = Convert.ToInt32(group["MajorType"]);
                        int workSegmentID = Convert.ToInt32(group["WorkSegmentID"]);
                        int floorKey = floorId * FloorMask + (isNeedProcessWorkseg ? majorType * FloorMask / 100 + workSegmentID : 0);
                        using (DbDataReader dr = dao.GetEnts(conn, floorId, majorType, workSegmentID, group["BasePoint"]))
                        {
                            Send(() => _msgHelper.GetBim5DEntMessage(dr, floorKey, group["BasePoint"].ToString(), Convert.ToInt32(group["Num"]), false, ProtocelId.eHoops_MSG_ID_BIM5DENT));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 只发送开始日期不晚于date的构件（日期取自业务库的ComponentEntityRel）
        /// </summary>
        public void SendPreProcDataOnDate(DbHelper businessDbHelper, int? ver, bool isNeedProcessWorkseg,
            List<ModelProjectModelCoordinate> coords, IEnumerable<int> floorIds, DateTime date, int subProjSeq,
            string modelDbPath, string slaveDbPath)
        {
            SendCutEnts(businessDbHelper, coords, floorIds, modelDbPath, (dao, conn, floorId, proGuid) =>
                dao.GetDateCutEntByFloorId(conn, DateProcess.ConvertToDBDateFormat(date), floorId, proGuid, "business"),
                (dt, floorKey, basePoint) => _msgHelper.GetBim5DEntMessage(dt.CreateDataReader(), floorKey, basePoint, dt.Rows.Count, false, ProtocelId.eHoops_MSG_ID_BIM5DENT));
        }

        /// <summary>
        /// 发送有工期的构件做动画；startDate/endDate返回这些构件的工期范围
        /// </summary>
        public void SendPreProcDataOfAnm(DbHelper businessDbHelper, int? ver, List<ModelProjectModelCoordinate> coords,
            IEnumerable<int> floorIds, int subProjSeq, string modelDbPath, string slaveDbPath, int scheduleType,
            ref DateTime startDate, ref DateTime endDate)
        {
            var dates = new List<DateTime>();
            SendCutEnts(businessDbHelper, coords, floorIds, modelDbPath, (dao, conn, floorId, proGuid) =>
                dao.GetAllCutEntByFloorId(conn, floorId, proGuid, "business"),
                (dt, floorKey, basePoint) =>
                {
                    foreach (System.Data.DataRow row in dt.Rows)
                    {
                        dates.Add(DateProcess.ToDateTime(row["StartDate"].ToString()));
                        dates.Add(DateProcess.ToDateTime(row["FinishDate"].ToString()));
                    }
                    return _msgHelper.GetBim5DAnmMessage(dt.CreateDataReader(), floorKey, basePoint, dt.Rows.Count);
                });
            if (dates.Count > 0)
            {
                startDate = dates.Min();
                endDate = dates.Max();
            }
        }

        /// <summary>
        /// 发送脚手架（模型中的SimFloorEnt_AllFloor）
        /// </summary>
        public void SendPreProcDataOfScaffold(DbHelper slaveDbHelper, List<ModelProjectModelCoordinate> coords, string modelDbPath)
        {
            DbHelper modelHelper = GetDbHelper(modelDbPath);
            var dao = new DaoSimFloorEntX(modelHelper);
            if (!dao.IsExistSimFloorEnt("AllFloor"))
            {
                return;
            }
            using (DbConnection conn = modelHelper.CreateConnection())
            {
                foreach (var coord in coords)
                {
                    int count = dao.GetAllScffoldCount(coord.ProGuid);
                    if (count > 0)
                    {
                        using (DbDataReader dr = dao.GetAllScffold(conn, coord.ProGuid))
                        {
                            Send(() => _msgHelper.GetBim5DEntMessage(dr, 0, coord.BasePoint, count, false, ProtocelId.eHoops_MSG_ID_BIM5DENT));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reads each floor's cut entities (SimFloorEnt_WorkSegment_{floor}) on a model connection
        /// with the business database attached as "business", and sends what buildMessage makes of
        /// them.
        /// </summary>
        private void SendCutEnts(DbHelper businessDbHelper, List<ModelProjectModelCoordinate> coords, IEnumerable<int> floorIds, string modelDbPath,
            Func<DaoSimFloorEntWorkSegment, DbConnection, int, string, DbDataReader> read, Func<System.Data.DataTable, int, string, byte[]> buildMessage)
        {
            DbHelper modelHelper = GetDbHelper(modelDbPath);
            var dao = new DaoSimFloorEntWorkSegment(modelHelper);
            using (DbConnection conn = modelHelper.CreateConnection())
            {
                var builder = new DbConnectionStringBuilder { ConnectionString = businessDbHelper.ConnectionString };
                modelHelper.AttachDatabase(conn, builder["data source"].ToString(), "business");
                foreach (int floorId in floorIds)
                {
                    if (!modelHelper.IsExist("SimFloorEnt_WorkSegment_" + floorId))
                    {
                        continue;
                    }
                    foreach (var coord in coords)
                    {
                        var dt = new System.Data.DataTable();
                        using (DbDataReader dr = read(dao, conn, floorId, coord.ProGuid))
                        {
                            dt.Load(dr);
                        }
                        if (dt.Rows.Count > 0)
                        {
                            Send(() => buildMessage(dt, floorId * FloorMask, coord.BasePoint));
                        }
                    }
                }
            }
        }

        private DbHelper GetDbHelper(string dbFile)
        {
            return new DbHelper("System.Data.SQLite", "Data source=" + dbFile);
        }
        #endregion

        #region 消息
        /// <summary>
        /// Builds and sends one WM_COPYDATA message to the viewer window; false (and nothing built)
        /// before the viewer's handshake.
        /// </summary>
        private bool Send(Func<byte[]> build)
        {
            return Send(_hoopsHandle, build);
        }

        private bool Send(IntPtr hwnd, Func<byte[]> build)
        {
            if (hwnd == IntPtr.Zero)
            {
                return false;
            }
            CopyData copyData = _msgHelper.BuildSendOutCopyData(_msgWindow.Handle, build());
            _msgHelper.SendMessage(hwnd, ref copyData);
            return true;
        }

        private int ToFloorId(int floorKey)
        {
            return floorKey / FloorMask;
        }

        /// <summary>
        /// Messages that the viewer sends to the message window.
        /// </summary>
        private void OnMessage(int msg, IntPtr wParam, IntPtr lParam)
        {
            switch (msg)
            {
                case WindowsMessages.WM_COPYDATA:
                    OnCopyData((CopyData)Marshal.PtrToStructure(lParam, typeof(CopyData)));
                    break;
                case WindowsMessages.WM_DIVIDE_WORK_SEGMENT_RESULT:
                    OnHoopsDivideEnd?.Invoke(this, EventArgs.Empty);
                    break;
                case WindowsMessages.WM_ANMPLAYSTATECHANGED:
                    OnHoopsAnmPlayStateChanged?.Invoke(this, new HoopsAnmPlayStateChangedEventArgs { PlayState = wParam.ToInt32(), PlayDate = _playDate });
                    break;
            }
        }

        private void OnCopyData(CopyData copyData)
        {
            MessageBodyBase body = _msgHelper.ParseMessage(copyData);
            if (body is MessageBodyShake)
            {
                _hoopsHandle = ((MessageBodyShake)body).HoopsHandle;
                ResizeHoops(_parentLayout);
                OnHoopsReady?.Invoke(this, EventArgs.Empty);
            }
            else if (body is MessageBodyProgress)
            {
                var progress = (MessageBodyProgress)body;
                OnHoopsLoading?.Invoke(this, new HoopsLoadingProgressEventArgs { CurProgress = progress.CurrProgress, MaxProgress = progress.TotalProgress, Text = progress.Info });
            }
            else if (body is MessageBodySelectEnt)
            {
                // "楼层_构件,楼层_构件"
                var keys = ((MessageBodySelectEnt)body).ComObjs.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
                    .Select(item => item.Split('_')).Where(item => item.Length == 2).ToList();
                OnHoopsSelCommponent?.Invoke(this, new HoopsSelCommponentEventArgs
                {
                    ComObjIDs = keys.Select(item => item[1]).ToList(),
                    FloorIDs = keys.Select(item => ToFloorId(int.Parse(item[0])).ToString()).ToList(),
                    EntInfos = keys.Select(item => string.Join("_", item))
                });
            }
            else if (body is MessageBodyCaturePlay)
            {
                _playDate = DateProcess.ToDateTime(((MessageBodyCaturePlay)body).CurTime);
            }
            else if (body is MessageBodyMenuCommad)
            {
                var menu = (MessageBodyMenuCommad)body;
                OnHoopsMenuCommand?.Invoke(this, new HoopsMenuCommandEventArgs { Menu = menu.Menu, FloorID = ToFloorId(menu.FloorID), ObjID = menu.ObjID });
            }
            else if (body is MessageBodyShowEntAttribute)
            {
                var ent = (MessageBodyShowEntAttribute)body;
                OnHoopsDoubleClick?.Invoke(this, new HoopsDoubleClickEventArgs { FloorID = ToFloorId(ent.FloorID), ObjID = ent.ObjID });
            }
            else if (body is MessageBodyShowEntLabel)
            {
                var label = (MessageBodyShowEntLabel)body;
                OnHoopsClickLabel?.Invoke(this, new HoopsClickLabelEventArgs { FloorID = ToFloorId(label.FloorID), ObjID = label.ObjID });
            }
            else if (body is MessageBodySynOrbitCommand)
            {
                // 同步另一个图形窗口的视角
                Send(_synHoopsHandle, () => _msgHelper.GetHoopsCommandMessage(HoopsCommandType.eSynchronizeOrbit, ((MessageBodySynOrbitCommand)body).CommandLine));
            }
        }

        /// <summary>
        /// 接收图形进程消息的窗口
        /// </summary>
        private class MessageWindow : System.Windows.Forms.NativeWindow
        {
            private readonly HoopsController _owner;

            public MessageWindow(HoopsController owner)
            {
                _owner = owner;
                CreateHandle(new System.Windows.Forms.CreateParams());
            }

            protected override void WndProc(ref System.Windows.Forms.Message m)
            {
                try
                {
                    _owner.OnMessage(m.Msg, m.WParam, m.LParam);
                }
                catch (Exception ex)
                {
                    PmLog.Instance.Error(typeof(HoopsController), ex);
                }
                base.WndProc(ref m);
            }
        }
        #endregion
    }
}
