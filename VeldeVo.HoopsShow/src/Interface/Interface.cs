/*
 * Declares the contracts for hosts of the 3D graphics control. A shared container interface covers
 * start, restart, close, show and hide, model loading, commands, filtering, highlighting and its
 * own lifecycle events. Each derived interface adds one capability: sub-project switching, floor
 * change for version comparison, statistics display for browsing, or date-based playback. A
 * separate cache interface addresses control instances by integer key. All of these interfaces are
 * internal, so only this assembly implements or calls them.
 */
using System;
using System.Collections.Generic;

using VeldeVo.TORMEZO.HoopsShow.HoopsEventArgs;
using VeldeVo.TORMEZO.HoopsShow.Enums;

namespace VeldeVo.TORMEZO.HoopsShow.Interface
{
    /// <summary>
    /// Hoops容器接口
    /// </summary>
    internal interface IHoopsContainer
    {
        /// <summary>
        /// 状态
        /// </summary>
        bool IsStarted { get; set; }

        /// <summary>
        /// 加载状态
        /// </summary>
        int LoadStatus
        {
            get;
            set;
        }

        /// <summary>
        /// 启动
        /// </summary>
        void StartHoops();

        /// <summary>
        /// 重启
        /// </summary>
        void ReStartHoops();

        /// <summary>
        /// 关闭
        /// </summary>
        void CloseHoops();

        void ShowHoops();

        void HideHoops();

        /// <summary>
        /// 加载构件模型
        /// </summary>
        void LoadComponent(int LoadCommandType, int LoadType, int FloorMark, int FloorID, int Ver, string ModelPath);

        /// <summary>
        /// args is a params array of untyped values, so this signature does not enforce the
        /// argument shape for each CommandType.
        /// </summary>
        void SendCommandMessage(int ver, bool isAsyn, HoopsCommandType CommandType, params object[] args);

        /// <summary>
        /// 构件过滤
        /// </summary>
        void FilterHoops(int componentNum, IEnumerable<int> components, int floorNum, IEnumerable<int> floorIds, int displayMode);

        void SetHighLight(List<string> handles);

        void SetContextMenu(List<Tuple<int, string>> menus);

        HoopsControl GetHoopsCtrl();
        void GoFullScreen();
        void ExitFullScreen();

        bool PreviewLoading(int? ver, int curSubProjectSeq, int floorid);

        void BeforeLoad();
        void AfterLoad();
        void ProcLoadException(Exception ex);
        event EventHandler<HoopsViewStartedEventArgs> HoopsStarted;
        event EventHandler<HoopsViewBaseEventArgs> HoopsClosed;
        event EventHandler<HoopsViewBaseEventArgs> HoopsException;

        event EventHandler<EventArgs> HoopsCtrlCtreated;
        event EventHandler<HoopsViewBaseEventArgs> HoopsLoadDataCompleted;


    }

    /// <summary>
    /// 视图
    /// </summary>
    internal interface IHoopsView : IHoopsContainer
    {
        void SwitchProject(int subProjectSeq);
    }

    /// <summary>
    /// 版本对比
    /// </summary>
    internal interface IHoopsVerComp : IHoopsContainer
    {
        void ChangedFloor(int floorid);
    }

    /// <summary>
    /// 浏览器
    /// </summary>
    internal interface IHoopsBrower : IHoopsContainer
    {
        /// <summary>
        /// The parameters match the properties of HoopsViewStatElementInfoEventArgs one to one.
        /// </summary>
        void HoopsStaComInfos(int method, IEnumerable<String> ObjIDs,
            IEnumerable<int> FloorIDs, IEnumerable<int> Comtypes, IEnumerable<int> WorksegIDs);
    }

    /// <summary>
    /// 动画播放器
    /// </summary>
    internal interface IHoopsAnmPlayer : IHoopsContainer
    {
        /// <summary>
        /// Three date properties plus PlayToDate; the interface itself enforces no ordering between
        /// StartDate, FinishDate and CurDate.
        /// </summary>
        DateTime StartDate { get; set; }
        DateTime FinishDate { get; set; }
        DateTime CurDate { get; set; }
        void PlayToDate(DateTime date);
    }

    /// <summary>
    /// hoops缓存数据接口
    /// </summary>
    internal interface IHoopsCache
    {
        /// <summary>
        /// Every member takes an int key, so closing, storing, fetching, checking, loading and
        /// removing all address a cached control through the same key.
        /// </summary>
        void Close(int key);

        void SetHoopsCtrlCache(int key, HoopsControl hoopsCtrl);

        HoopsControl GetHoopsCtrlCache(int key, bool isClearEvents);

        bool CheckHoopsCtrl(int key);

        void LoadHoopsCtrlCache(int key);

        void RemoveHoopsCtrlCache(int key);
    }

}
