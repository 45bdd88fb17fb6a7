/*
 * Defines small data holders for playback control points, per-floor display settings and the
 * identity of a model element, plus a set of WPF routed events for the 3D view. Each event is
 * registered once in a static field and paired with static Add/Remove methods in the
 * attached-event accessor pattern, so any UIElement can subscribe. Menu, click and selection
 * events bubble up the element tree from the raising element. The three model-load events use
 * direct routing and reach only handlers on the raising element itself. The exception event
 * bubbles too, so an ancestor such as a window can receive errors from a nested view.
 */
using System;

using System.Windows;
using System.Windows.Controls;

namespace VeldeVo.TORMEZO.HoopsShow.Common
{
    /// <summary>
    /// Plain data record for one point on a playback timeline; it has no behaviour and does not
    /// validate its values.
    /// </summary>
    public class PlayCtrlPoint
    {

        /// <summary>
        /// 控制点ID
        /// </summary>
        public int ID { get; set; }

        /// <summary>
        /// 控制点名称
        /// </summary>
        public string PointName { get; set; }

        /// <summary>
        /// 控制点日期
        /// </summary>
        public DateTime PointDate { get; set; }


    }

    /// <summary>
    /// Display options for one floor; implementing IComparable lets a list of these be sorted into
    /// ShowId order.
    /// </summary>
    public class VODisplaySetting : IComparable<VODisplaySetting>
    {
        public int Id { get; set; }
        public int ShowId { get; set; }
        public string FloorName { get; set; }
        public bool IsAxisChecked { get; set; }
        public bool IsWorksegChecked { get; set; }

        /// <summary>
        /// Orders ascending by ShowId. Comparing ShowId 3 with ShowId 5 returns 3 - 5 = -2, so
        /// List.Sort places the first before the second, and equal ShowIds return 0.
        /// </summary>
        public int CompareTo(VODisplaySetting other)
        {
            return this.ShowId - other.ShowId;
        }
    }
    /// <summary>
    /// Identifies a model element by its object, floor, work segment and pin IDs, and the event
    /// argument classes carry it for clicks, menus and selections. EntityType is explicitly
    /// initialised to ComponentEntity, so a new instance describes a component unless a caller sets
    /// LabelEntity.
    /// </summary>
    public class ElementInfo
    {

        /// <summary>
        /// 实体类型
        /// </summary>
        public Enums.ElementType EntityType { get; set; } = Enums.ElementType.ComponentEntity;


        /// <summary>
        /// 实体ID
        /// </summary>
        public int ObjID { get; set; }

        /// <summary>
        /// 楼层ID
        /// </summary>
        public int FLoorID { get; set; }

        /// <summary>
        /// 工区ID
        /// </summary>
        public int WorkSegmentID { get; set; }

        /// <summary>
        /// 批注ID
        /// </summary>
        public int PinID { get; set; }

        /// <summary>
        /// 批批类型(计划偏差)
        /// </summary>
        public int PinType { get; set; }
    }

    /// <summary>
    /// Owner type for every routed event below; it holds no instance state, and all of its fields
    /// and methods are static.
    /// </summary>
    public class HoopsOperateEventHelper
    {
        /// <summary>
        /// Registered when the type is first initialised, and WPF rejects a second registration of
        /// the same name for the same owner, so each name string here must stay unique. Handlers
        /// receive HoopsViewElementContextMenuEventArgs, which holds the element plus a menu ID and
        /// menu type.
        /// </summary>
        public static readonly RoutedEvent HoopsMenuClickedEvent =
            EventManager.RegisterRoutedEvent("HoopsMenuClicked", RoutingStrategy.Bubble,
            typeof(EventHandler<HoopsEventArgs.HoopsViewElementContextMenuEventArgs>), typeof(HoopsOperateEventHelper));

        /// <summary>
        /// Expects d to be a UIElement, since AddHandler is a UIElement method. Because the event
        /// bubbles, a handler added here runs when the event is raised on d or on any descendant of
        /// d.
        /// </summary>
        public static void AddHoopsMenuClickedHandler(DependencyObject d, EventHandler<HoopsEventArgs.HoopsViewElementContextMenuEventArgs> handler)
        {
            var uie = d as UIElement;
            uie.AddHandler(HoopsMenuClickedEvent, handler);
        }

        /// <summary>
        /// Must be given the same delegate that was added, or nothing is removed. Pair each Add
        /// call with this method, because the element keeps a reference to the handler, and through
        /// it to the subscriber, until then.
        /// </summary>
        public static void RemoveHoopsMenuClickedHandler(DependencyObject d, EventHandler<HoopsEventArgs.HoopsViewElementContextMenuEventArgs> handler)
        {
            var uie = d as UIElement;
            uie.RemoveHandler(HoopsMenuClickedEvent, handler);
        }

        /// <summary>
        /// Uses the same argument type as the general menu event. One handler method can serve
        /// several of these menu events and tell them apart through e.RoutedEvent.
        /// </summary>
        public static readonly RoutedEvent HoopsEntAttriMenuClickedEvent =
         EventManager.RegisterRoutedEvent("HoopsEntAttriMenuClicked", RoutingStrategy.Bubble,
         typeof(EventHandler<HoopsEventArgs.HoopsViewElementContextMenuEventArgs>), typeof(HoopsOperateEventHelper));

        public static void AddHoopsEntAttriMenuClickedHandler(DependencyObject d, EventHandler<HoopsEventArgs.HoopsViewElementContextMenuEventArgs> handler)
        {
            var uie = d as UIElement;
            uie.AddHandler(HoopsEntAttriMenuClickedEvent, handler);
        }

        public static void RemoveHoopsEntAttriMenuClickedHandler(DependencyObject d, EventHandler<HoopsEventArgs.HoopsViewElementContextMenuEventArgs> handler)
        {
            var uie = d as UIElement;
            uie.RemoveHandler(HoopsEntAttriMenuClickedEvent, handler);
        }


        /// <summary>
        /// Another bubbling menu event with the shared context-menu argument type. Keep the name
        /// string, the field and the accessor names aligned when adding similar events.
        /// </summary>
        public static readonly RoutedEvent HoopsEntCostMenuClickedEvent =
         EventManager.RegisterRoutedEvent("HoopsEntCostMenuClicked", RoutingStrategy.Bubble,
         typeof(EventHandler<HoopsEventArgs.HoopsViewElementContextMenuEventArgs>), typeof(HoopsOperateEventHelper));

        public static void AddHoopsEntCostMenuClickedHandler(DependencyObject d, EventHandler<HoopsEventArgs.HoopsViewElementContextMenuEventArgs> handler)
        {
            var uie = d as UIElement;
            uie.AddHandler(HoopsEntCostMenuClickedEvent, handler);
        }

        public static void RemoveHoopsEntCostMenuClickedHandler(DependencyObject d, EventHandler<HoopsEventArgs.HoopsViewElementContextMenuEventArgs> handler)
        {
            var uie = d as UIElement;
            uie.RemoveHandler(HoopsEntCostMenuClickedEvent, handler);
        }


        /// <summary>
        /// Bubbling menu event with the same argument type as its neighbours; only the registered
        /// name differs.
        /// </summary>
        public static readonly RoutedEvent HoopsEntDatumMenuClickedEvent =
         EventManager.RegisterRoutedEvent("HoopsEntDatumMenuClicked", RoutingStrategy.Bubble,
         typeof(EventHandler<HoopsEventArgs.HoopsViewElementContextMenuEventArgs>), typeof(HoopsOperateEventHelper));

        public static void AddHoopsEntDatumMenuClickedHandler(DependencyObject d, EventHandler<HoopsEventArgs.HoopsViewElementContextMenuEventArgs> handler)
        {
            var uie = d as UIElement;
            uie.AddHandler(HoopsEntDatumMenuClickedEvent, handler);
        }

        public static void RemoveHoopsEntDatumMenuClickedHandler(DependencyObject d, EventHandler<HoopsEventArgs.HoopsViewElementContextMenuEventArgs> handler)
        {
            var uie = d as UIElement;
            uie.RemoveHandler(HoopsEntDatumMenuClickedEvent, handler);
        }

        /// <summary>
        /// Also bubbles with the context-menu argument type; it is registered and subscribed
        /// exactly like the other menu events.
        /// </summary>
        public static readonly RoutedEvent HoopsEntQrCodeMenuClickedEvent =
         EventManager.RegisterRoutedEvent("HoopsEntQrCodeMenuClicked", RoutingStrategy.Bubble,
         typeof(EventHandler<HoopsEventArgs.HoopsViewElementContextMenuEventArgs>), typeof(HoopsOperateEventHelper));

        public static void AddHoopsEntQrCodeMenuClickedHandler(DependencyObject d, EventHandler<HoopsEventArgs.HoopsViewElementContextMenuEventArgs> handler)
        {
            var uie = d as UIElement;
            uie.AddHandler(HoopsEntQrCodeMenuClickedEvent, handler);
        }

        public static void RemoveHoopsEntQrCodeMenuClickedHandler(DependencyObject d, EventHandler<HoopsEventArgs.HoopsViewElementContextMenuEventArgs> handler)
        {
            var uie = d as UIElement;
            uie.RemoveHandler(HoopsEntQrCodeMenuClickedEvent, handler);
        }



        /// <summary>
        /// Double-click and label-click deliver HoopsViewElementHittedEventArgs, the base class of
        /// the menu argument type. Their handlers therefore see EntityInfo but have no MenuID or
        /// Menu.
        /// </summary>
        public static readonly RoutedEvent HoopsEntDoubleClickedEvent =
            EventManager.RegisterRoutedEvent("HoopsEntDoubleClicked", RoutingStrategy.Bubble,
            typeof(EventHandler<HoopsEventArgs.HoopsViewElementHittedEventArgs>), typeof(HoopsOperateEventHelper));

        public static void AddHoopsEntDoubleClickedHandler(DependencyObject d, EventHandler<HoopsEventArgs.HoopsViewElementHittedEventArgs> handler)
        {
            var uie = d as UIElement;
            uie.AddHandler(HoopsEntDoubleClickedEvent, handler);
        }

        public static void RemoveHoopsEntDoubleClickedHandler(DependencyObject d, EventHandler<HoopsEventArgs.HoopsViewElementHittedEventArgs> handler)
        {
            var uie = d as UIElement;
            uie.RemoveHandler(HoopsEntDoubleClickedEvent, handler);
        }

        /// <summary>
        /// Bubbles like the double-click event and uses the same argument type.
        /// </summary>
        public static readonly RoutedEvent HoopsLabelClickedEvent =
            EventManager.RegisterRoutedEvent("HoopsLabelClicked", RoutingStrategy.Bubble,
            typeof(EventHandler<HoopsEventArgs.HoopsViewElementHittedEventArgs>), typeof(HoopsOperateEventHelper));

        public static void AddHoopsLabelClickedHandler(DependencyObject d, EventHandler<HoopsEventArgs.HoopsViewElementHittedEventArgs> handler)
        {
            var uie = d as UIElement;
            uie.AddHandler(HoopsLabelClickedEvent, handler);
        }

        public static void RemoveHoopsLabelClickedHandler(DependencyObject d, EventHandler<HoopsEventArgs.HoopsViewElementHittedEventArgs> handler)
        {
            var uie = d as UIElement;
            uie.RemoveHandler(HoopsLabelClickedEvent, handler);
        }




        /// <summary>
        /// Multi-selection carries a list of ElementInfo instead of a single EntityInfo. Nothing
        /// here checks whether that list is null or empty; handlers get whatever the raiser
        /// supplied.
        /// </summary>
        public static readonly RoutedEvent HoopsEntitiesSelectedEvent =
            EventManager.RegisterRoutedEvent("HoopsEntitiesSelected", RoutingStrategy.Bubble,
            typeof(EventHandler<HoopsEventArgs.HoopsViewElementsSelectedEventArgs>), typeof(HoopsOperateEventHelper));

        public static void AddHoopsEntitiesSelectedHandler(DependencyObject d, EventHandler<HoopsEventArgs.HoopsViewElementsSelectedEventArgs> handler)
        {
            var uie = d as UIElement;
            uie.AddHandler(HoopsEntitiesSelectedEvent, handler);
        }

        public static void RemoveHoopsEntitiesSelectedHandler(DependencyObject d, EventHandler<HoopsEventArgs.HoopsViewElementsSelectedEventArgs> handler)
        {
            var uie = d as UIElement;
            uie.RemoveHandler(HoopsEntitiesSelectedEvent, handler);
        }



        /// <summary>
        /// Direct routing means only handlers added on the element that raises the event will run.
        /// Subscribe on that exact element, not on an ancestor.
        /// </summary>
        public static readonly RoutedEvent HoopsModelLoadedEvent =
            EventManager.RegisterRoutedEvent("HoopsModelLoaded", RoutingStrategy.Direct,
            typeof(EventHandler<HoopsEventArgs.HoopsViewBaseEventArgs>), typeof(HoopsOperateEventHelper));

        public static void AddHoopsModelLoadedHandler(DependencyObject d, EventHandler<HoopsEventArgs.HoopsViewBaseEventArgs> handler)
        {
            var uie = d as UIElement;
            uie.AddHandler(HoopsModelLoadedEvent, handler);
        }

        public static void RemoveHoopsModelLoadedHandler(DependencyObject d, EventHandler<HoopsEventArgs.HoopsViewBaseEventArgs> handler)
        {
            var uie = d as UIElement;
            uie.RemoveHandler(HoopsModelLoadedEvent, handler);
        }



        /// <summary>
        /// Direct-routed with the base argument type, like the loaded event, so handlers get only
        /// the sub-project number, control and window references.
        /// </summary>
        public static readonly RoutedEvent HoopsBeginModelLoadEvent =
            EventManager.RegisterRoutedEvent("HoopsBeginModelLoad", RoutingStrategy.Direct,
            typeof(EventHandler<HoopsEventArgs.HoopsViewBaseEventArgs>), typeof(HoopsOperateEventHelper));

        public static void AddHoopsBeginLoadHandler(DependencyObject d, EventHandler<HoopsEventArgs.HoopsViewBaseEventArgs> handler)
        {
            var uie = d as UIElement;
            uie.AddHandler(HoopsBeginModelLoadEvent, handler);
        }

        public static void RemoveHoopsBeginLoadHandler(DependencyObject d, EventHandler<HoopsEventArgs.HoopsViewBaseEventArgs> handler)
        {
            var uie = d as UIElement;
            uie.RemoveHandler(HoopsBeginModelLoadEvent, handler);
        }


        /// <summary>
        /// Registered under the name HoopsLoadProcess, which is the name WPF reports for this event
        /// regardless of the field name. Handlers receive a process name and a status value.
        /// </summary>
        public static readonly RoutedEvent HoopsModelLoadingEvent =
            EventManager.RegisterRoutedEvent("HoopsLoadProcess", RoutingStrategy.Direct,
            typeof(EventHandler<HoopsEventArgs.HoopsViewModelLoadingEventArgs>), typeof(HoopsOperateEventHelper));

        public static void AddHoopsLoadProcessHandler(DependencyObject d, EventHandler<HoopsEventArgs.HoopsViewModelLoadingEventArgs> handler)
        {
            var uie = d as UIElement;
            uie.AddHandler(HoopsModelLoadingEvent, handler);
        }

        public static void RemoveHoopsLoadProcessHandler(DependencyObject d, EventHandler<HoopsEventArgs.HoopsViewModelLoadingEventArgs> handler)
        {
            var uie = d as UIElement;
            uie.RemoveHandler(HoopsModelLoadingEvent, handler);
        }



        /// <summary>
        /// Bubbles, unlike the load events, so a handler on any ancestor can read the thrown
        /// Exception from Ex.
        /// </summary>
        public static readonly RoutedEvent HoopsViewExceptionEvent =
            EventManager.RegisterRoutedEvent("HoopsViewException", RoutingStrategy.Bubble,
            typeof(EventHandler<HoopsEventArgs.HoopsViewExceptionEventArgs>), typeof(HoopsOperateEventHelper));

        public static void AddHoopsExceptionHandler(DependencyObject d, EventHandler<HoopsEventArgs.HoopsViewExceptionEventArgs> handler)
        {
            var uie = d as UIElement;
            uie.AddHandler(HoopsViewExceptionEvent, handler);
        }

        public static void RemoveHoopsExceptionHandler(DependencyObject d, EventHandler<HoopsEventArgs.HoopsViewExceptionEventArgs> handler)
        {
            var uie = d as UIElement;
            uie.RemoveHandler(HoopsViewExceptionEvent, handler);
        }

    }
}
