/*
 * Defines the argument classes for the view's routed events as one inheritance chain from
 * RoutedEventArgs. The base adds a sub-project number, the control and the window, and the command
 * level adds a command type and text. Further levels add a hit element, menu fields, a selection
 * list, load progress or an exception. The parameterless constructors leave RoutedEvent unset, so
 * the raiser must assign it before calling RaiseEvent, as WPF requires.
 */
using System;
using System.Collections.Generic;
using System.Windows;

namespace VeldeVo.TORMEZO.HoopsShow.HoopsEventArgs
{
    public class HoopsViewCommandEventArgs : HoopsViewBaseEventArgs
    {
        public HoopsViewCommandEventArgs() : base()
        {
        }

        /// <summary>
        /// 命令类别
        /// </summary>
        public Enums.HoopsCommandType CommandType { get; set; }

        /// <summary>
        /// 命令行
        /// </summary>
        public string CommandLine { get; set; }
    }

    /// <summary>
    /// 构件被选中事件参数
    /// </summary>
    public class HoopsViewElementsSelectedEventArgs : HoopsViewCommandEventArgs
    {
        public HoopsViewElementsSelectedEventArgs() : base()
        {
        }

        /// <summary>
        /// 选中的实体
        /// </summary>
        public List<Common.ElementInfo> SelectedEntities { get; set; }
    }

    /// <summary>
    /// Derives from the hit arguments, so a menu handler also gets EntityInfo and the command
    /// fields.
    /// </summary>
    public class HoopsViewElementContextMenuEventArgs : HoopsViewElementHittedEventArgs
    {
        public HoopsViewElementContextMenuEventArgs() : base()
        {
        }

        /// <summary>
        /// 命令参数
        /// </summary>
        public int MenuID { get; set; }

        /// <summary>
        /// 命令ID
        /// </summary>
        public Enums.MenuType Menu { get; set; }
    }

    /// <summary>
    /// 构件被选择交互参数
    /// </summary>
    public class HoopsViewElementHittedEventArgs : HoopsViewCommandEventArgs
    {
        public HoopsViewElementHittedEventArgs() : base()
        {
        }

        /// <summary>
        /// 交互的实体
        /// </summary>
        public Common.ElementInfo EntityInfo { get; set; }
    }

    public class HoopsViewExceptionEventArgs : HoopsViewBaseEventArgs
    {
        public Exception Ex { get; set; }
    }


    /// <summary>
    /// Derives from the command arguments, so it carries CommandType and CommandLine alongside the
    /// progress fields.
    /// </summary>
    public class HoopsViewModelLoadingEventArgs : HoopsViewCommandEventArgs
    {
        /// <summary>
        /// 进程名
        /// </summary>
        public string ProcessName { get; set; }

        /// <summary>
        /// 完成状态(0已启动 1正加载 2加载完成)
        /// </summary>
        public int ProcessValue { get; set; }

        public HoopsViewModelLoadingEventArgs()
            : base()
        {
        }
    }

    public class HoopsViewAnmPlayingEventArgs : HoopsViewBaseEventArgs
    {
        public HoopsViewAnmPlayingEventArgs()
            : base()
        {
        }

        public int PlayState { get; set; }

        public DateTime PlayDate { get; set; }
    }

    public class HoopsViewStartedEventArgs : HoopsViewBaseEventArgs
    {
        public HoopsViewStartedEventArgs()
            : base()
        {
        }

        public IntPtr HoopsHwnd { get; set; }

        public int ProcessID { get; set; }

        public int Temp { get; set; }
    }

    /// <summary>
    /// 统计列表项中实体展示事件参数
    /// </summary>
    public class HoopsViewStatElementInfoEventArgs : HoopsViewBaseEventArgs
    {
        /// <summary>
        /// Unlike most classes here, it takes the routed event and source in its constructor, so
        /// instances can be raised without setting RoutedEvent afterwards.
        /// </summary>
        public HoopsViewStatElementInfoEventArgs(RoutedEvent routedEvent, object source)
          : base(routedEvent, source)
        {
        }

        /// <summary>
        /// Method and the four sequences mirror, one to one, the parameters of
        /// IHoopsBrower.HoopsStaComInfos.
        /// </summary>
        public int Method { get; set; }

        public IEnumerable<string> ObjIDs { get; set; }

        public IEnumerable<int> FloorIDs { get; set; }

        public IEnumerable<int> Comtypes { get; set; }

        public IEnumerable<int> WorksegIDs { get; set; }
    }

    public class HoopsViewBaseEventArgs : RoutedEventArgs
    {

        public HoopsViewBaseEventArgs(RoutedEvent routedEvent, object source)
          : base(routedEvent, source)
        {
        }

        public HoopsViewBaseEventArgs() : base() { }

        public int CurSubProjectSeq { get; set; } = 0;

        /// <summary>
        /// HoopsCtrl and ParentWindow are plain settable references; through them, handlers can
        /// reach the control and window that the raiser supplied.
        /// </summary>
        public HoopsControl HoopsCtrl { set; get; }

        public Window ParentWindow { set; get; }
    }
}
