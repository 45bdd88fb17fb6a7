/*
 * Hosts two HOOPS viewer controls side by side so that two versions of one model (FirstVer in
 * HoopsCtrM, SecondVer in HoopsCtrS) can be compared. Work runs as chains: StartHoops starts M,
 * and M's started event starts S. LoadComponent loads M, and M's load-completed event loads S. The
 * shared counters _startedCount and _loadedCount raise HoopsStarted and HoopsLoadDataCompleted
 * once both controls report. Camera operations in either control are replayed in the other.
 * Difference lists arriving through the "ShowDiffEnts" message are painted onto the two controls,
 * and a filter can narrow them.
 */
using DevExpress.Mvvm;
using VeldeVo.TORMEZO.HoopsShow.Common;
using VeldeVo.TORMEZO.HoopsShow.ContextMenu;
using VeldeVo.TORMEZO.HoopsShow.Data.DataEntity;
using VeldeVo.TORMEZO.HoopsShow.Enums;
using VeldeVo.TORMEZO.HoopsShow.HoopsEventArgs;
using VeldeVo.TORMEZO.HoopsShow.Interface;
using VeldeVo.TORMEZO.HoopsShow.Modle;
using VeldeVo.TORMEZO.HoopsShow.ViewModel;
using VeldeVo.TORMEZO.Old.HoopsShow.Views;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace VeldeVo.TORMEZO.HoopsShow.View
{
	public partial class HoopsVerCompView : UserControl, IHoopsVerComp, IHoopsContainer
	{
		/// <summary>
		/// Created in the constructor and set as DataContext. Methods that cast DataContext to
		/// HoopsBaseViewModel or HoopsVerCompViewModel rely on that assignment.
		/// </summary>
		private HoopsVerCompViewModel _viewModel;

		/// <summary>
		/// LoadComponent stores the load type so HoopsCtrM_LoadDataCompleted can load the second
		/// control with the same argument.
		/// </summary>
		private int _loadtype;

		/// <summary>
		/// Stored with _loadtype by LoadComponent and passed on to the second control's LoadModel.
		/// </summary>
		private int _FloorMark;

		/// <summary>
		/// Floor id held by StartLoad until the control's Loaded event replays it through Load.
		/// </summary>
		private int _newfloorid;

		/// <summary>
		/// Object id held with _newfloorid until Loaded fires; it may be null.
		/// </summary>
		private int? _newObjID;

		/// <summary>
		/// Last payload received through the "ShowDiffEnts" message, kept so FilterHoops and Load
		/// can repaint without a new message. Item1, Item2 and Item3 hold underscore-separated
		/// entry strings.
		/// </summary>
		private Tuple<List<string>, List<string>, List<string>> diffEnts;

		/// <summary>
		/// Owner type shared by every Register and AddOwner call in the static constructor.
		/// </summary>
		private static readonly Type _typeofThis;

		/// <summary>
		/// This flag and the three below default to true. OnApplyTemplate copies them into the view
		/// model; they have no change callback, so that is the only point where they reach it.
		/// </summary>
		public static readonly DependencyProperty AllowShowPropertyMenuProperty;

		public static readonly DependencyProperty AllowShowDatumMenuProperty;

		public static readonly DependencyProperty AllowShowCostMenuProperty;

		public static readonly DependencyProperty AllowShowQrCodeMenuProperty;

		/// <summary>
		/// The change callback writes the new value to the view model's Ver1. LoadComponent loads
		/// this version into HoopsCtrM.
		/// </summary>
		public static readonly DependencyProperty FirstVerProperty;

		/// <summary>
		/// The change callback writes the new value to Ver2. HoopsCtrM_LoadDataCompleted loads this
		/// version into HoopsCtrS.
		/// </summary>
		public static readonly DependencyProperty SecondVerProperty;

		public static readonly DependencyProperty CurSubProjectSeqProperty;

		public static readonly DependencyProperty ModelPathProperty;

		public static readonly DependencyProperty BusinessPathProperty;

		/// <summary>
		/// Any change resets LoadStatus to None, so UserControl_Loaded will not reopen the viewport
		/// windows until a new load completes.
		/// </summary>
		public static readonly DependencyProperty FloorIDProperty;

		public static readonly DependencyProperty SelectedObjIDProperty;

		/// <summary>
		/// These routed events are taken from HoopsOperateEventHelper through AddOwner. AddOwner
		/// returns the same RoutedEvent instance, so the handlers attached in the event accessors
		/// below receive what this control raises.
		/// </summary>
		public static readonly RoutedEvent HoopsEntAttriMenuClickedEvent;

		public static readonly RoutedEvent HoopsEntCostMenuClickedEvent;

		public static readonly RoutedEvent HoopsEntDatumMenuClickedEvent;

		public static readonly RoutedEvent HoopsEntQrCodeMenuClickedEvent;

		public static readonly RoutedEvent HoopsEntDoubleClickedEvent;

		public static readonly RoutedEvent HoopsModelLoadedEvent;

		public static readonly RoutedEvent HoopsBeginModelLoadEvent;

		public static readonly RoutedEvent HoopsViewExceptionEvent;

		/// <summary>
		/// Viewport window for HoopsCtrM. ShowViewPortWnd creates it; Unloaded, PreviewLoading and
		/// Close close it.
		/// </summary>
		private HoopsViewPortWnd _viewPortWndM;

		/// <summary>
		/// Viewport window for HoopsCtrS, handled the same way as _viewPortWndM.
		/// </summary>
		private HoopsViewPortWnd _viewPortWndS;

		/// <summary>
		/// Loading window opened by BeforeLoad or PreviewLoading. AfterLoad, the exception handlers
		/// and Unloaded close it and set it back to null.
		/// </summary>
		private LoadingWnd _loadindWnd;

		/// <summary>
		/// Owner window. It is disabled while a load runs and is the owner of the loading window.
		/// UserControl_Loaded picks it, and it becomes the main window when the owner starts
		/// closing.
		/// </summary>
		private Window _parentWnd;

		/// <summary>
		/// Counts started events from both controls. It reaches 2 only through HoopsCtrM_Started
		/// followed by HoopsCtrS_Started, and resets to 0 after the event fires or on an exception.
		/// </summary>
		private int _startedCount;

		/// <summary>
		/// Counts load completions from both controls. HoopsCtrS_LoadDataCompleted resets it at 2,
		/// and both exception handlers reset it.
		/// </summary>
		private int _loadedCount;

		/// <summary>
		/// Holds a HoopViewLoadStatus value cast to int. It is None after construction or a FloorID
		/// change, and Loaded once both controls have finished loading.
		/// </summary>
		public int LoadStatus
		{
			get;
			set;
		}

		/// <summary>
		/// CloseHoops and Close clear this flag.
		/// </summary>
		public bool IsStarted
		{
			get;
			set;
		}

		public bool AllowShowPropertyMenu
		{
			get
			{
				return (bool)this.GetValue(HoopsVerCompView.AllowShowPropertyMenuProperty);
			}
			set
			{
				this.SetValue(HoopsVerCompView.AllowShowPropertyMenuProperty, value);
			}
		}

		public bool AllowShowDatumMenu
		{
			get
			{
				return (bool)this.GetValue(HoopsVerCompView.AllowShowDatumMenuProperty);
			}
			set
			{
				this.SetValue(HoopsVerCompView.AllowShowDatumMenuProperty, value);
			}
		}

		public bool AllowShowCostMenu
		{
			get
			{
				return (bool)this.GetValue(HoopsVerCompView.AllowShowCostMenuProperty);
			}
			set
			{
				this.SetValue(HoopsVerCompView.AllowShowCostMenuProperty, value);
			}
		}

		public bool AllowShowQrCodeMenu
		{
			get
			{
				return (bool)this.GetValue(HoopsVerCompView.AllowShowQrCodeMenuProperty);
			}
			set
			{
				this.SetValue(HoopsVerCompView.AllowShowQrCodeMenuProperty, value);
			}
		}

		public int FirstVer
		{
			get
			{
				return (int)this.GetValue(HoopsVerCompView.FirstVerProperty);
			}
			set
			{
				this.SetValue(HoopsVerCompView.FirstVerProperty, value);
			}
		}

		public int SecondVer
		{
			get
			{
				return (int)this.GetValue(HoopsVerCompView.SecondVerProperty);
			}
			set
			{
				this.SetValue(HoopsVerCompView.SecondVerProperty, value);
			}
		}

		public int CurSubProjectSeq
		{
			get
			{
				return (int)this.GetValue(HoopsVerCompView.CurSubProjectSeqProperty);
			}
			set
			{
				this.SetValue(HoopsVerCompView.CurSubProjectSeqProperty, value);
			}
		}

		public string ModelPath
		{
			get
			{
				return (string)this.GetValue(HoopsVerCompView.ModelPathProperty);
			}
			set
			{
				this.SetValue(HoopsVerCompView.ModelPathProperty, value);
			}
		}

		public string BusinessPath
		{
			get
			{
				return (string)this.GetValue(HoopsVerCompView.BusinessPathProperty);
			}
			set
			{
				this.SetValue(HoopsVerCompView.BusinessPathProperty, value);
			}
		}

		public int FloorID
		{
			get
			{
				return (int)this.GetValue(HoopsVerCompView.FloorIDProperty);
			}
			set
			{
				this.SetValue(HoopsVerCompView.FloorIDProperty, value);
			}
		}

		public int? SelectedObjID
		{
			get
			{
				return (int?)this.GetValue(HoopsVerCompView.SelectedObjIDProperty);
			}
			set
			{
				base.SetValue(HoopsVerCompView.SelectedObjIDProperty, value);
			}
		}

		/// <summary>
		/// Raised once per start cycle, when the second control has started.
		/// </summary>
		public event EventHandler<HoopsViewStartedEventArgs> HoopsStarted;

		/// <summary>
		/// Raised once both controls have finished loading, with the second control's event args.
		/// </summary>
		public event EventHandler<HoopsViewBaseEventArgs> HoopsLoadDataCompleted;

		/// <summary>
		/// Attaches directly to the helper's routed event. That is the same instance as
		/// HoopsEntAttriMenuClickedEvent, which HoopsCtr_HoopsMenuClicked raises for menu id 1.
		/// </summary>
		public event EventHandler<HoopsViewElementContextMenuEventArgs> HoopsEntAttriMenuClicked
		{
			add
			{
				base.AddHandler(HoopsOperateEventHelper.HoopsEntAttriMenuClickedEvent, value);
			}
			remove
			{
				base.RemoveHandler(HoopsOperateEventHelper.HoopsEntAttriMenuClickedEvent, value);
			}
		}

		public event EventHandler<HoopsViewElementContextMenuEventArgs> HoopsEntCostMenuClicked
		{
			add
			{
				base.AddHandler(HoopsOperateEventHelper.HoopsEntCostMenuClickedEvent, value);
			}
			remove
			{
				base.RemoveHandler(HoopsOperateEventHelper.HoopsEntCostMenuClickedEvent, value);
			}
		}

		public event EventHandler<HoopsViewElementContextMenuEventArgs> HoopsEntDatumMenuClicked
		{
			add
			{
				base.AddHandler(HoopsOperateEventHelper.HoopsEntDatumMenuClickedEvent, value);
			}
			remove
			{
				base.RemoveHandler(HoopsOperateEventHelper.HoopsEntDatumMenuClickedEvent, value);
			}
		}

		public event EventHandler<HoopsViewElementContextMenuEventArgs> HoopsEntQrCodeMenuClicked
		{
			add
			{
				base.AddHandler(HoopsOperateEventHelper.HoopsEntQrCodeMenuClickedEvent, value);
			}
			remove
			{
				base.RemoveHandler(HoopsOperateEventHelper.HoopsEntQrCodeMenuClickedEvent, value);
			}
		}

		/// <summary>
		/// Receives the double-click that HoopsCtr_HoopsEntityDoublClicked re-raises from either
		/// control.
		/// </summary>
		public event EventHandler<HoopsViewElementHittedEventArgs> HoopsEntDoubleClicked
		{
			add
			{
				base.AddHandler(HoopsOperateEventHelper.HoopsEntDoubleClickedEvent, value);
			}
			remove
			{
				base.RemoveHandler(HoopsOperateEventHelper.HoopsEntDoubleClickedEvent, value);
			}
		}

		/// <summary>
		/// Raised by AfterLoad after the viewport windows are shown.
		/// </summary>
		public event EventHandler<HoopsViewBaseEventArgs> HoopsModelLoaded
		{
			add
			{
				base.AddHandler(HoopsOperateEventHelper.HoopsModelLoadedEvent, value);
			}
			remove
			{
				base.RemoveHandler(HoopsOperateEventHelper.HoopsModelLoadedEvent, value);
			}
		}

		/// <summary>
		/// Raised by BeforeLoad after the toolbar is rebuilt.
		/// </summary>
		public event EventHandler<HoopsViewBaseEventArgs> HoopsBeginModelLoad
		{
			add
			{
				base.AddHandler(HoopsOperateEventHelper.HoopsBeginModelLoadEvent, value);
			}
			remove
			{
				base.RemoveHandler(HoopsOperateEventHelper.HoopsBeginModelLoadEvent, value);
			}
		}

		public event EventHandler<HoopsViewBaseEventArgs> HoopsClosed;

		/// <summary>
		/// Raised by both control exception handlers and by ProcLoadException, which leaves
		/// HoopsCtrl null and sets Ex.
		/// </summary>
		public event EventHandler<HoopsViewExceptionEventArgs> HoopsViewException
		{
			add
			{
				base.AddHandler(HoopsOperateEventHelper.HoopsViewExceptionEvent, value);
			}
			remove
			{
				base.RemoveHandler(HoopsOperateEventHelper.HoopsViewExceptionEvent, value);
			}
		}

		public event EventHandler<EventArgs> HoopsCtrlCtreated;

		/// <summary>
		/// Plain CLR counterpart raised by the control exception handlers before the routed
		/// HoopsViewException.
		/// </summary>
		public event EventHandler<HoopsViewBaseEventArgs> HoopsException;

		/// <summary>
		/// Registers the dependency properties and re-owns the routed events. _typeofThis must be
		/// assigned first because every later call uses it as the owner.
		/// </summary>
		static HoopsVerCompView()
		{
			HoopsVerCompView._typeofThis = typeof(HoopsVerCompView);
			HoopsVerCompView.AllowShowPropertyMenuProperty = DependencyProperty.Register("AllowShowPropertyMenu", typeof(bool), HoopsVerCompView._typeofThis, new PropertyMetadata(true));
			HoopsVerCompView.AllowShowDatumMenuProperty = DependencyProperty.Register("AllowShowDatumMenu", typeof(bool), HoopsVerCompView._typeofThis, new PropertyMetadata(true));
			HoopsVerCompView.AllowShowCostMenuProperty = DependencyProperty.Register("AllowShowCostMenu", typeof(bool), HoopsVerCompView._typeofThis, new PropertyMetadata(true));
			HoopsVerCompView.AllowShowQrCodeMenuProperty = DependencyProperty.Register("AllowShowQrCodeMenu", typeof(bool), HoopsVerCompView._typeofThis, new PropertyMetadata(true));
			// The callback casts DataContext to HoopsVerCompViewModel and writes Ver1. It depends
			// on the constructor having set DataContext before any non-default value is assigned.
			HoopsVerCompView.FirstVerProperty = DependencyProperty.Register("FirstVer", typeof(int), HoopsVerCompView._typeofThis, new PropertyMetadata(0, (DependencyObject o, DependencyPropertyChangedEventArgs e) => {
				HoopsVerCompViewModel dataContext = (o as HoopsVerCompView).DataContext as HoopsVerCompViewModel;
				dataContext.Ver1 = (int)e.NewValue;
			}));
			HoopsVerCompView.SecondVerProperty = DependencyProperty.Register("SecondVer", typeof(int), HoopsVerCompView._typeofThis, new PropertyMetadata(0, (DependencyObject o, DependencyPropertyChangedEventArgs e) => {
				HoopsVerCompViewModel dataContext = (o as HoopsVerCompView).DataContext as HoopsVerCompViewModel;
				dataContext.Ver2 = (int)e.NewValue;
			}));
			HoopsVerCompView.CurSubProjectSeqProperty = DependencyProperty.Register("CurSubProjectSeq", typeof(int), HoopsVerCompView._typeofThis, new PropertyMetadata(0));
			HoopsVerCompView.ModelPathProperty = DependencyProperty.Register("ModelPath", typeof(string), HoopsVerCompView._typeofThis, new PropertyMetadata(null));
			HoopsVerCompView.BusinessPathProperty = DependencyProperty.Register("BusinessPath", typeof(string), HoopsVerCompView._typeofThis, new PropertyMetadata(null));
			// A floor change marks the view as not loaded, so stale viewport windows are not
			// reopened for the new floor.
			HoopsVerCompView.FloorIDProperty = DependencyProperty.Register("FloorID", typeof(int), HoopsVerCompView._typeofThis, new PropertyMetadata(0, (DependencyObject o, DependencyPropertyChangedEventArgs e) => {
				(o as HoopsVerCompView).LoadStatus = (int)HoopViewLoadStatus.None;
			}));
			HoopsVerCompView.SelectedObjIDProperty = DependencyProperty.Register("SelectedObjID", typeof(int?), HoopsVerCompView._typeofThis, new PropertyMetadata(null));
			// AddOwner returns the helper's own RoutedEvent, so these static fields and the helper
			// fields refer to the same events.
			HoopsVerCompView.HoopsEntAttriMenuClickedEvent = HoopsOperateEventHelper.HoopsEntAttriMenuClickedEvent.AddOwner(HoopsVerCompView._typeofThis);
			HoopsVerCompView.HoopsEntCostMenuClickedEvent = HoopsOperateEventHelper.HoopsEntCostMenuClickedEvent.AddOwner(HoopsVerCompView._typeofThis);
			HoopsVerCompView.HoopsEntDatumMenuClickedEvent = HoopsOperateEventHelper.HoopsEntDatumMenuClickedEvent.AddOwner(HoopsVerCompView._typeofThis);
			HoopsVerCompView.HoopsEntQrCodeMenuClickedEvent = HoopsOperateEventHelper.HoopsEntQrCodeMenuClickedEvent.AddOwner(HoopsVerCompView._typeofThis);
			HoopsVerCompView.HoopsEntDoubleClickedEvent = HoopsOperateEventHelper.HoopsEntDoubleClickedEvent.AddOwner(HoopsVerCompView._typeofThis);
			HoopsVerCompView.HoopsModelLoadedEvent = HoopsOperateEventHelper.HoopsModelLoadedEvent.AddOwner(HoopsVerCompView._typeofThis);
			HoopsVerCompView.HoopsBeginModelLoadEvent = HoopsOperateEventHelper.HoopsBeginModelLoadEvent.AddOwner(HoopsVerCompView._typeofThis);
			HoopsVerCompView.HoopsViewExceptionEvent = HoopsOperateEventHelper.HoopsViewExceptionEvent.AddOwner(HoopsVerCompView._typeofThis);
		}

		/// <summary>
		/// The counters start at zero and the windows at null. InitializeComponent must run before
		/// InitHoopsCtrlEvents because HoopsCtrM and HoopsCtrS are created by the XAML.
		/// </summary>
		public HoopsVerCompView()
		{
			this.LoadStatus = (int)HoopViewLoadStatus.None;
			this._viewPortWndM = null;
			this._viewPortWndS = null;
			this._loadindWnd = null;
			this._parentWnd = null;
			this._startedCount = 0;
			this._loadedCount = 0;
			this.InitializeComponent();
			this._viewModel = HoopsVerCompViewModel.Create();
			base.DataContext = this._viewModel;
			this.InitHoopsCtrlEvents();
		}

		private void HoopsCtrM_HandleDestroyed(object sender, EventArgs e)
		{
		}

		private void HoopsCtrS_HandleDestroyed(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Pushes the four menu-visibility flags into the view model once the template is applied.
		/// Values set later through the properties do not reach the view model.
		/// </summary>
		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();
			this._viewModel.ShowCostMenu = this.AllowShowCostMenu;
			this._viewModel.ShowDatumMenu = this.AllowShowDatumMenu;
			this._viewModel.ShowPropertyMenu = this.AllowShowPropertyMenu;
			this._viewModel.ShowQrCodeMenu = this.AllowShowQrCodeMenu;
		}

		/// <summary>
		/// Wires both viewer controls. Each control has its own load, start, viewport and exception
		/// handler because those chain into or name the other control. Menu and double-click events
		/// share one handler that uses the sender.
		/// </summary>
		private void InitHoopsCtrlEvents()
		{
			this.HoopsCtrM.LoadDataCompleted += new EventHandler<HoopsViewBaseEventArgs>(this.HoopsCtrM_LoadDataCompleted);
			this.HoopsCtrS.LoadDataCompleted += new EventHandler<HoopsViewBaseEventArgs>(this.HoopsCtrS_LoadDataCompleted);
			this.HoopsCtrM.HoopsStarted += new EventHandler<HoopsViewStartedEventArgs>(this.HoopsCtrM_Started);
			this.HoopsCtrS.HoopsStarted += new EventHandler<HoopsViewStartedEventArgs>(this.HoopsCtrS_Started);
			this.HoopsCtrM.HoopsViewportOperated += new EventHandler<HoopsViewCommandEventArgs>(this.HoopsCtrM_HoopsViewportOperated);
			this.HoopsCtrS.HoopsViewportOperated += new EventHandler<HoopsViewCommandEventArgs>(this.HoopsCtrS_HoopsViewportOperated);
			this.HoopsCtrM.HoopsMenuClicked += new EventHandler<HoopsViewElementContextMenuEventArgs>(this.HoopsCtr_HoopsMenuClicked);
			this.HoopsCtrS.HoopsMenuClicked += new EventHandler<HoopsViewElementContextMenuEventArgs>(this.HoopsCtr_HoopsMenuClicked);
			this.HoopsCtrM.HoopsEntityDoublClicked += new EventHandler<HoopsViewElementHittedEventArgs>(this.HoopsCtr_HoopsEntityDoublClicked);
			this.HoopsCtrS.HoopsEntityDoublClicked += new EventHandler<HoopsViewElementHittedEventArgs>(this.HoopsCtr_HoopsEntityDoublClicked);
			this.HoopsCtrM.HoopsException += new EventHandler<HoopsViewBaseEventArgs>(this.HoopsCtrM_HoopsException);
			this.HoopsCtrS.HoopsException += new EventHandler<HoopsViewBaseEventArgs>(this.HoopsCtrS_HoopsException);
			this.HoopsCtrM.HandleDestroyed += new EventHandler(this.HoopsCtrM_HandleDestroyed);
			this.HoopsCtrS.HandleDestroyed += new EventHandler(this.HoopsCtrS_HandleDestroyed);
		}

		/// <summary>
		/// Mirrors InitHoopsCtrlEvents. Removing a freshly created delegate works because delegates
		/// compare equal by target and method.
		/// </summary>
		private void RemoveHoopsCtrlEvents()
		{
			this.HoopsCtrM.LoadDataCompleted -= new EventHandler<HoopsViewBaseEventArgs>(this.HoopsCtrM_LoadDataCompleted);
			this.HoopsCtrS.LoadDataCompleted -= new EventHandler<HoopsViewBaseEventArgs>(this.HoopsCtrS_LoadDataCompleted);
			this.HoopsCtrM.HoopsStarted -= new EventHandler<HoopsViewStartedEventArgs>(this.HoopsCtrM_Started);
			this.HoopsCtrS.HoopsStarted -= new EventHandler<HoopsViewStartedEventArgs>(this.HoopsCtrS_Started);
			this.HoopsCtrM.HoopsViewportOperated -= new EventHandler<HoopsViewCommandEventArgs>(this.HoopsCtrM_HoopsViewportOperated);
			this.HoopsCtrS.HoopsViewportOperated -= new EventHandler<HoopsViewCommandEventArgs>(this.HoopsCtrS_HoopsViewportOperated);
			this.HoopsCtrM.HoopsMenuClicked -= new EventHandler<HoopsViewElementContextMenuEventArgs>(this.HoopsCtr_HoopsMenuClicked);
			this.HoopsCtrS.HoopsMenuClicked -= new EventHandler<HoopsViewElementContextMenuEventArgs>(this.HoopsCtr_HoopsMenuClicked);
			this.HoopsCtrM.HoopsEntityDoublClicked -= new EventHandler<HoopsViewElementHittedEventArgs>(this.HoopsCtr_HoopsEntityDoublClicked);
			this.HoopsCtrS.HoopsEntityDoublClicked -= new EventHandler<HoopsViewElementHittedEventArgs>(this.HoopsCtr_HoopsEntityDoublClicked);
			this.HoopsCtrM.HoopsException -= new EventHandler<HoopsViewBaseEventArgs>(this.HoopsCtrM_HoopsException);
			this.HoopsCtrS.HoopsException -= new EventHandler<HoopsViewBaseEventArgs>(this.HoopsCtrS_HoopsException);
			this.HoopsCtrM.HandleDestroyed -= new EventHandler(this.HoopsCtrM_HandleDestroyed);
			this.HoopsCtrS.HandleDestroyed -= new EventHandler(this.HoopsCtrS_HandleDestroyed);
		}

		/// <summary>
		/// Messenger callback for "ShowDiffEnts". A payload of any other type leaves diffEnts null.
		/// </summary>
		private void OnShowDiffEnts(object obj)
		{
			this.diffEnts = (obj as Tuple<List<string>, List<string>, List<string>>);
			this.ShowDiffEnts(this.diffEnts, null, null);
		}

		/// <summary>
		/// Each entry is split on '_': part 0 is the handle, part 1 is compared with components,
		/// and part 2 is compared with floorids divided by FLoorMark. With both filters null, every
		/// handle is kept once. If only one filter is null, the method returns without painting. A
		/// part that is not numeric makes Convert.ToInt32 throw, and an entry with fewer than three
		/// parts throws an index error.
		/// </summary>
		private void ShowDiffEnts(Tuple<List<string>, List<string>, List<string>> diffEnts, IEnumerable<int> floorids = null, IEnumerable<int> components = null)
		{
			Tuple<List<string>, List<string>, List<string>> tuple;
			if (floorids == null && components == null)
			{
				// The unfiltered path keeps only the text before the first '_' and removes
				// duplicates. For example, "A1_7_3" and "A1_8_4" both give a single "A1".
				tuple = new Tuple<List<string>, List<string>, List<string>>((from o in diffEnts.Item1.Select<string, string>((string o) => o.Split(new char[]
				{
					'_'
				})[0])
				select o).Distinct<string>().ToList<string>(), (from o in diffEnts.Item2.Select<string, string>((string o) => o.Split(new char[]
				{
					'_'
				})[0])
				select o).Distinct<string>().ToList<string>(), (from o in diffEnts.Item3.Select<string, string>((string o) => o.Split(new char[]
				{
					'_'
				})[0])
				select o).Distinct<string>().ToList<string>());
			}
			else
			{
				if (floorids == null || components == null)
				{
					return;
				}
				List<string> addedHandles = new List<string>();
				using (IEnumerator<string> addedEnumerator = diffEnts.Item1.GetEnumerator())
				{
					while (addedEnumerator.MoveNext())
					{
						string addedEntry = addedEnumerator.Current;
						string[] addedParts = addedEntry.Split(new char[]
						{
							'_'
						});
						// Integer division maps floor ids to the value held in part 2. For
						// example, with FLoorMark 1000, floor id 3005 gives 3, so "A1_7_3" is kept
						// when components contains 7. The projection is evaluated again for every
						// entry.
						if (floorids.Select((int floor) => floor / this._viewModel.FLoorMark).Contains(Convert.ToInt32(addedParts[2])) && components.Contains(Convert.ToInt32(addedParts[1])))
						{
							// The same handle can appear with several component or floor parts, so
							// a handle is added only the first time it is seen.
							if (!addedHandles.Contains(addedParts[0]))
							{
								addedHandles.Add(addedParts[0]);
							}
						}
					}
				}
				List<string> removedHandles = new List<string>();
				using (IEnumerator<string> removedEnumerator = diffEnts.Item2.GetEnumerator())
				{
					while (removedEnumerator.MoveNext())
					{
						string removedEntry = removedEnumerator.Current;
						string[] removedParts = removedEntry.Split(new char[]
						{
							'_'
						});
						// Applies the same floor and component test as the first loop to the Item2
						// entries.
						if (floorids.Select((int floor) => floor / this._viewModel.FLoorMark).Contains(Convert.ToInt32(removedParts[2])) && components.Contains(Convert.ToInt32(removedParts[1])))
						{
							if (!removedHandles.Contains(removedParts[0]))
							{
								removedHandles.Add(removedParts[0]);
							}
						}
					}
				}
				List<string> changedHandles = new List<string>();
				using (IEnumerator<string> changedEnumerator = diffEnts.Item3.GetEnumerator())
				{
					while (changedEnumerator.MoveNext())
					{
						string changedEntry = changedEnumerator.Current;
						string[] changedParts = changedEntry.Split(new char[]
						{
							'_'
						});
						// Applies the same test to the Item3 entries.
						if (floorids.Select((int floor) => floor / this._viewModel.FLoorMark).Contains(Convert.ToInt32(changedParts[2])) && components.Contains(Convert.ToInt32(changedParts[1])))
						{
							if (!changedHandles.Contains(changedParts[0]))
							{
								changedHandles.Add(changedParts[0]);
							}
						}
					}
				}
				tuple = new Tuple<List<string>, List<string>, List<string>>(addedHandles, removedHandles, changedHandles);
			}
			// Item3 is painted in both controls with the same colour string. Item1 is painted only
			// in HoopsCtrS and Item2 only in HoopsCtrM, each with its own colour string.
			this.HoopsCtrM.SetEntColor(tuple.Item3, "255_255_0");
			this.HoopsCtrS.SetEntColor(tuple.Item3, "255_255_0");
			this.HoopsCtrS.SetEntColor(tuple.Item1, "0_255_0");
			this.HoopsCtrM.SetEntColor(tuple.Item2, "255_0_0");
		}

		/// <summary>
		/// Runs every time the control is loaded, including after an Unloaded. It tells the view
		/// model about the view, chooses the owner window and reopens the viewport windows only if
		/// a load has already completed.
		/// </summary>
		private void UserControl_Loaded(object sender, RoutedEventArgs e)
		{
			Console.WriteLine("模型对比 加载:UserControl_Loaded");
			this._viewModel.LoadedView(this);
			// Takes the first FloatingPaneWindow in the application, if one exists, before falling
			// back to the window that contains this control.
			foreach (Window window in Application.Current.Windows)
			{
				if (window is DevExpress.Xpf.Docking.Platform.FloatingPaneWindow)
				{
					this._parentWnd = window;
					break;
				}
			}
			if (this._parentWnd == null)
			{
				this._parentWnd = Window.GetWindow(this);
			}
			// Both viewer controls get the owner window in their Tag.
			this.HoopsCtrM.Tag = this._parentWnd;
			this.HoopsCtrS.Tag = this._parentWnd;
			this._parentWnd.Closing += new CancelEventHandler(this._parentWnd_Closing);
			if (this.LoadStatus == (int)HoopViewLoadStatus.Loaded)
			{
				this.ShowViewPortWnd();
			}
			// Unregistering first keeps repeated Loaded events from registering "ShowDiffEnts"
			// more than once.
			Messenger.Default.Unregister(this);
			Messenger.Default.Register<object>(this, "ShowDiffEnts", new Action<object>(this.OnShowDiffEnts));
		}

		/// <summary>
		/// When the owner starts closing, later enable/disable calls and loading-window owners
		/// switch to the application's main window.
		/// </summary>
		private void _parentWnd_Closing(object sender, CancelEventArgs e)
		{
			this._parentWnd = Application.Current.MainWindow;
		}

		/// <summary>
		/// Closes the loading window and both viewport windows and clears their fields. It also
		/// stops listening for "ShowDiffEnts", so differences sent while the control is unloaded
		/// are not received.
		/// </summary>
		private void UserControl_Unloaded(object sender, RoutedEventArgs e)
		{
			this._viewModel.UnloadView();
			this._parentWnd = null;
			if (this._loadindWnd != null)
			{
				this._loadindWnd.Close();
				this._loadindWnd = null;
			}
			if (this._viewPortWndM != null)
			{
				this._viewPortWndM.Close();
				this._viewPortWndM = null;
			}
			if (this._viewPortWndS != null)
			{
				this._viewPortWndS.Close();
				this._viewPortWndS = null;
			}
			Messenger.Default.Unregister(this);
		}

		/// <summary>
		/// Re-tags the control's args with this view's routed event, source, originating control
		/// and current sub-project, then raises them from this element.
		/// </summary>
		private void HoopsCtr_HoopsEntityDoublClicked(object sender, HoopsViewElementHittedEventArgs e)
		{
			HoopsControl hoopsCtrl = sender as HoopsControl;
			e.RoutedEvent = HoopsVerCompView.HoopsEntDoubleClickedEvent;
			e.Source = this;
			e.HoopsCtrl = hoopsCtrl;
			e.CurSubProjectSeq = (this.DataContext as HoopsBaseViewModel).CurSubProjectSeq;
			base.RaiseEvent(e);
		}

		/// <summary>
		/// Maps menu ids to routed events: 1 is attribute, 2 is datum, 3 is cost and 4 is QR code.
		/// Any other id is dropped without raising anything.
		/// </summary>
		private void HoopsCtr_HoopsMenuClicked(object sender, HoopsViewElementContextMenuEventArgs e)
		{
			HoopsControl hoopsCtrl = sender as HoopsControl;
			switch (e.MenuID)
			{
				case 1:
					e.RoutedEvent = HoopsVerCompView.HoopsEntAttriMenuClickedEvent;
					e.Source = this;
					e.HoopsCtrl = hoopsCtrl;
					e.CurSubProjectSeq = (this.DataContext as HoopsBaseViewModel).CurSubProjectSeq;
					base.RaiseEvent(e);
					break;
				case 2:
					e.RoutedEvent = HoopsVerCompView.HoopsEntDatumMenuClickedEvent;
					e.Source = this;
					e.HoopsCtrl = hoopsCtrl;
					e.CurSubProjectSeq = (this.DataContext as HoopsBaseViewModel).CurSubProjectSeq;
					base.RaiseEvent(e);
					break;
				case 3:
					e.RoutedEvent = HoopsVerCompView.HoopsEntCostMenuClickedEvent;
					e.Source = this;
					e.HoopsCtrl = hoopsCtrl;
					e.CurSubProjectSeq = (this.DataContext as HoopsBaseViewModel).CurSubProjectSeq;
					base.RaiseEvent(e);
					break;
				case 4:
					e.RoutedEvent = HoopsVerCompView.HoopsEntQrCodeMenuClickedEvent;
					e.Source = this;
					e.HoopsCtrl = hoopsCtrl;
					e.CurSubProjectSeq = (this.DataContext as HoopsBaseViewModel).CurSubProjectSeq;
					base.RaiseEvent(e);
					break;
			}
		}

		/// <summary>
		/// Second step of the load chain. When M finishes, S loads with command type 3, the stored
		/// load type and floor mark, the current FloorID property, SecondVer and ModelPath.
		/// </summary>
		private void HoopsCtrM_LoadDataCompleted(object sender, HoopsViewBaseEventArgs e)
		{
			this._loadedCount++;
			this.HoopsCtrS.LoadModel(3, this._loadtype, this._FloorMark, this.FloorID, this.SecondVer, this.ModelPath);
		}

		/// <summary>
		/// Example: M's completion makes the count 1 and S's makes it 2. The count then resets,
		/// LoadStatus becomes Loaded and HoopsLoadDataCompleted fires once.
		/// </summary>
		private void HoopsCtrS_LoadDataCompleted(object sender, HoopsViewBaseEventArgs e)
		{
			this._loadedCount++;
			if (this._loadedCount == 2)
			{
				this._loadedCount = 0;
				this.LoadStatus = (int)HoopViewLoadStatus.Loaded;
				EventHandler<HoopsViewBaseEventArgs> hoopsLoadDataCompleted = this.HoopsLoadDataCompleted;
				if (hoopsLoadDataCompleted != null)
				{
					hoopsLoadDataCompleted(this, e);
				}
			}
		}

		/// <summary>
		/// Enables orbit sync on S. HoopsStarted fires only when the count reaches 2, which
		/// requires M to have started first in this cycle.
		/// </summary>
		private void HoopsCtrS_Started(object sender, HoopsViewStartedEventArgs e)
		{
			this._startedCount++;
			this.HoopsCtrS.SendCommandMessage(1, false, HoopsCommandType.eStartSynchronizeOrbit, new object[]
			{
				"1"
			});
			if (this._startedCount == 2)
			{
				EventHandler<HoopsViewStartedEventArgs> hoopsStarted = this.HoopsStarted;
				if (hoopsStarted != null)
				{
					hoopsStarted(this, e);
				}
				this._startedCount = 0;
			}
		}

		/// <summary>
		/// Enables orbit sync on M and then starts S. This is how StartHoops, which starts only M,
		/// ends up starting both controls.
		/// </summary>
		private void HoopsCtrM_Started(object sender, HoopsViewStartedEventArgs e)
		{
			this._startedCount++;
			this.HoopsCtrM.SendCommandMessage(1, false, HoopsCommandType.eStartSynchronizeOrbit, new object[]
			{
				"1"
			});
			this.HoopsCtrS.Start(0);
		}

		/// <summary>
		/// Replays S's viewport command line on M, so both cameras move together. The M handler
		/// below does the reverse.
		/// </summary>
		private void HoopsCtrS_HoopsViewportOperated(object sender, HoopsViewCommandEventArgs e)
		{
			this.HoopsCtrM.SendCommandMessage(1, false, HoopsCommandType.eSynchronizeOrbit, new object[]
			{
				e.CommandLine
			});
		}

		private void HoopsCtrM_HoopsViewportOperated(object sender, HoopsViewCommandEventArgs e)
		{
			this.HoopsCtrS.SendCommandMessage(1, false, HoopsCommandType.eSynchronizeOrbit, new object[]
			{
				e.CommandLine
			});
		}

		/// <summary>
		/// Resets both counters so a later start or load counts from zero, re-enables the owner
		/// window and closes the loading window. It then raises the CLR event and the routed event
		/// with HoopsCtrS as the failing control.
		/// </summary>
		private void HoopsCtrS_HoopsException(object sender, HoopsViewBaseEventArgs e)
		{
			this._startedCount = 0;
			this._loadedCount = 0;
			if (this._parentWnd != null)
			{
				this._parentWnd.IsEnabled = true;
			}
			if (this._loadindWnd != null)
			{
				this._loadindWnd.Close();
				this._loadindWnd = null;
			}
			EventHandler<HoopsViewBaseEventArgs> hoopsException = this.HoopsException;
			if (hoopsException != null)
			{
				hoopsException(this, e);
			}
			HoopsViewExceptionEventArgs hoopsViewExceptionEventArgs = new HoopsViewExceptionEventArgs();
			hoopsViewExceptionEventArgs.RoutedEvent = HoopsVerCompView.HoopsViewExceptionEvent;
			hoopsViewExceptionEventArgs.Source = this;
			hoopsViewExceptionEventArgs.HoopsCtrl = this.HoopsCtrS;
			hoopsViewExceptionEventArgs.CurSubProjectSeq = (this.DataContext as HoopsBaseViewModel).CurSubProjectSeq;
			base.RaiseEvent(hoopsViewExceptionEventArgs);
		}

		/// <summary>
		/// Same recovery as the S handler, but it reports HoopsCtrM as the failing control.
		/// </summary>
		private void HoopsCtrM_HoopsException(object sender, HoopsViewBaseEventArgs e)
		{
			this._startedCount = 0;
			this._loadedCount = 0;
			if (this._parentWnd != null)
			{
				this._parentWnd.IsEnabled = true;
			}
			if (this._loadindWnd != null)
			{
				this._loadindWnd.Close();
				this._loadindWnd = null;
			}
			EventHandler<HoopsViewBaseEventArgs> hoopsException = this.HoopsException;
			if (hoopsException != null)
			{
				hoopsException(this, e);
			}
			HoopsViewExceptionEventArgs hoopsViewExceptionEventArgs = new HoopsViewExceptionEventArgs();
			hoopsViewExceptionEventArgs.RoutedEvent = HoopsVerCompView.HoopsViewExceptionEvent;
			hoopsViewExceptionEventArgs.Source = this;
			hoopsViewExceptionEventArgs.HoopsCtrl = this.HoopsCtrM;
			hoopsViewExceptionEventArgs.CurSubProjectSeq = (this.DataContext as HoopsBaseViewModel).CurSubProjectSeq;
			base.RaiseEvent(hoopsViewExceptionEventArgs);
		}

		/// <summary>
		/// Handles a load failure outside the controls. It re-enables the owner window, closes the
		/// loading window and both controls, then raises the routed exception with no control and
		/// the exception attached.
		/// </summary>
		public void ProcLoadException(Exception ex)
		{
			if (this._parentWnd != null)
			{
				this._parentWnd.IsEnabled = true;
			}
			if (this._loadindWnd != null)
			{
				this._loadindWnd.Close();
				this._loadindWnd = null;
			}
			this.CloseHoops();
			HoopsViewExceptionEventArgs hoopsViewExceptionEventArgs = new HoopsViewExceptionEventArgs();
			hoopsViewExceptionEventArgs.RoutedEvent = HoopsVerCompView.HoopsViewExceptionEvent;
			hoopsViewExceptionEventArgs.Source = this;
			hoopsViewExceptionEventArgs.HoopsCtrl = null;
			hoopsViewExceptionEventArgs.Ex = ex;
			hoopsViewExceptionEventArgs.CurSubProjectSeq = (this.DataContext as HoopsBaseViewModel).CurSubProjectSeq;
			base.RaiseEvent(hoopsViewExceptionEventArgs);
		}

		public void ExitFullScreen()
		{
		}

		public void GoFullScreen()
		{
		}

		/// <summary>
		/// Clears IsStarted and closes both viewer controls.
		/// </summary>
		public void CloseHoops()
		{
			this.IsStarted = false;
			this.HoopsCtrM.Close();
			this.HoopsCtrS.Close();
		}

		/// <summary>
		/// Clears the selection in both controls, applies the same filter to each, then repaints
		/// the stored differences limited to the given floors and components.
		/// </summary>
		public void FilterHoops(int componentNum, IEnumerable<int> components, int floorNum, IEnumerable<int> floorIds, int displayMode)
		{
			this.HoopsCtrM.SendCommandMessage(1, true, HoopsCommandType.eDelSelect, new object[0]);
			this.HoopsCtrS.SendCommandMessage(1, true, HoopsCommandType.eDelSelect, new object[0]);
			this.HoopsCtrM.Filter(componentNum, components, floorNum, floorIds, displayMode);
			this.HoopsCtrS.Filter(componentNum, components, floorNum, floorIds, displayMode);
			this.ShowDiffEnts(this.diffEnts, floorIds, components);
		}

		public void HideHoops()
		{
			base.Visibility = Visibility.Collapsed;
		}

		public void ShowHoops()
		{
			base.Visibility = Visibility.Visible;
		}

		/// <summary>
		/// Forwards the same command to both controls with the same arguments.
		/// </summary>
		public void SendCommandMessage(int ver, bool isAsyn, HoopsCommandType CommandType, params object[] args)
		{
			this.HoopsCtrM.SendCommandMessage(ver, isAsyn, CommandType, args);
			this.HoopsCtrS.SendCommandMessage(ver, isAsyn, CommandType, args);
		}

		/// <summary>
		/// Starts only M. HoopsCtrM_Started then starts S. Nothing starts in the designer.
		/// </summary>
		public void StartHoops()
		{
			if (!DesignerProperties.GetIsInDesignMode(this))
			{
				this.HoopsCtrM.Start(0);
			}
		}

		/// <summary>
		/// Stores the load type and floor mark for the second control and starts the load chain
		/// with M. M is loaded with FirstVer, not the Ver argument.
		/// </summary>
		public void LoadComponent(int LoadCommandType, int LoadType, int FloorMark, int FloorID, int Ver, string ModelPath)
		{
			this._loadtype = LoadType;
			this._FloorMark = FloorMark;
			this.HoopsCtrM.LoadModel(LoadCommandType, LoadType, FloorMark, FloorID, this.FirstVer, ModelPath);
		}

		/// <summary>
		/// Closes S and restarts M.
		/// </summary>
		public void ReStartHoops()
		{
			this.HoopsCtrS.Close();
			this.HoopsCtrM.ReStart();
		}

		public void SetHighLight(List<string> handles)
		{
			this.HoopsCtrM.SetHighLight(handles);
			this.HoopsCtrS.SetHighLight(handles);
		}

		public void SwitchProject(int subProjectSeq)
		{
		}

		public void SetContextMenu(List<Tuple<int, string>> menus)
		{
			this.HoopsCtrM.SetContextMemu(menus);
			this.HoopsCtrS.SetContextMemu(menus);
		}

		/// <summary>
		/// Returns only the first control, HoopsCtrM.
		/// </summary>
		public HoopsControl GetHoopsCtrl()
		{
			return this.HoopsCtrM;
		}

		public void LoadHoopsCtrlCache(int key)
		{
		}

		public void RemoveHoopsCtrlCache(int key)
		{
		}

		/// <summary>
		/// Opens the loading window once, disables the owner window and rebuilds the toolbar, then
		/// raises HoopsBeginModelLoad with the current sub-project.
		/// </summary>
		public void BeforeLoad()
		{
			if (this._loadindWnd == null)
			{
				this._loadindWnd = new LoadingWnd();
				this._loadindWnd.Show(this._parentWnd);
			}
			if (this._parentWnd != null)
			{
				this._parentWnd.IsEnabled = false;
			}
			this.CreateToolCtrl();
			HoopsViewBaseEventArgs hoopsViewBaseEventArgs = new HoopsViewBaseEventArgs(HoopsVerCompView.HoopsBeginModelLoadEvent, this);
			hoopsViewBaseEventArgs.CurSubProjectSeq = (this.DataContext as HoopsBaseViewModel).CurSubProjectSeq;
			base.RaiseEvent(hoopsViewBaseEventArgs);
		}

		/// <summary>
		/// Undoes BeforeLoad, shows the control and a new pair of viewport windows, then raises
		/// HoopsModelLoaded.
		/// </summary>
		public void AfterLoad()
		{
			if (this._parentWnd != null)
			{
				this._parentWnd.IsEnabled = true;
			}
			if (this._loadindWnd != null)
			{
				this._loadindWnd.Close();
				this._loadindWnd = null;
			}
			this.ShowHoops();
			this.ShowViewPortWnd();
			if (this._parentWnd != null)
			{
				this._parentWnd.WindowStartupLocation = WindowStartupLocation.CenterScreen;
			}
			HoopsViewBaseEventArgs hoopsViewBaseEventArgs = new HoopsViewBaseEventArgs(HoopsVerCompView.HoopsModelLoadedEvent, this);
			hoopsViewBaseEventArgs.CurSubProjectSeq = (this.DataContext as HoopsBaseViewModel).CurSubProjectSeq;
			base.RaiseEvent(hoopsViewBaseEventArgs);
		}

		public void ChangedFloor(int floorid)
		{
		}

		/// <summary>
		/// Disables the owner window, closes the viewport windows and shows the loading window. It
		/// always returns true.
		/// </summary>
		public bool PreviewLoading(int? ver, int curSubProjectSeq, int floorid)
		{
			if (this._parentWnd != null)
			{
				this._parentWnd.IsEnabled = false;
			}
			if (this._viewPortWndM != null)
			{
				this._viewPortWndM.Close();
				this._viewPortWndM = null;
			}
			if (this._viewPortWndS != null)
			{
				this._viewPortWndS.Close();
				this._viewPortWndS = null;
			}
			if (this._loadindWnd == null)
			{
				this._loadindWnd = new LoadingWnd();
				this._loadindWnd.Show(this._parentWnd);
			}
			return true;
		}

		/// <summary>
		/// For a new floor, it sets FloorID, which resets LoadStatus, and reloads through the view
		/// model. On the same floor with an object id, it repaints all differences and highlights
		/// that object. On the same floor with a null id, it does nothing.
		/// </summary>
		public void Load(int floorID, int? objid)
		{
			if (this.FloorID != floorID)
			{
				this.FloorID = floorID;
				this.SelectedObjID = objid;
				(this.DataContext as HoopsVerCompViewModel).Load(null, this.CurSubProjectSeq, null, this.ModelPath, this.BusinessPath, floorID, 1, objid, null, null);
				return;
			}
			if (objid.HasValue)
			{
				this.SelectedObjID = objid;
				this.ShowDiffEnts(this.diffEnts, null, null);
				(this.DataContext as HoopsVerCompViewModel).ShowHighLight(this.SelectedObjID.Value);
			}
		}

		/// <summary>
		/// Defers the load until the control's Loaded event and keeps the arguments in fields until
		/// then.
		/// </summary>
		public void StartLoad(int floorID, int? objid)
		{
			this._newfloorid = floorID;
			this._newObjID = objid;
			base.Loaded += new RoutedEventHandler(this.HoopsVerCompView_StartedLoaded);
		}

		/// <summary>
		/// Unsubscribes itself first, so the deferred load runs only on the next Loaded event.
		/// </summary>
		private void HoopsVerCompView_StartedLoaded(object sender, RoutedEventArgs e)
		{
			base.Loaded -= new RoutedEventHandler(this.HoopsVerCompView_StartedLoaded);
			this.Load(this._newfloorid, this._newObjID);
		}

		/// <summary>
		/// Sets FloorID to -1 so the next Load for a real floor takes the reload branch. It closes
		/// the viewport windows and both controls.
		/// </summary>
		public void Close()
		{
			this.FloorID = -1;
			this.IsStarted = false;
			if (this._viewPortWndM != null)
			{
				this._viewPortWndM.Close();
			}
			if (this._viewPortWndS != null)
			{
				this._viewPortWndS.Close();
			}
			this.CloseHoops();
		}

		/// <summary>
		/// Clears the toolbar before adding controls, so repeated BeforeLoad calls do not stack
		/// combo boxes. The floor box is single-select and two-way bound to CurShowFloorItem; the
		/// component-type box is fed from CurShowComTypes.
		/// </summary>
		private void CreateToolCtrl()
		{
			this.ToolBarPanel.Children.Clear();
			TreeComboBox floorsComboBox = new TreeComboBox();
			floorsComboBox.IsShowCheckBox = false;
			floorsComboBox.Width = 80.0;
			floorsComboBox.Height = 25.0;
			floorsComboBox.Margin = new Thickness(5.0, 0.0, 5.0, 0.0);
			floorsComboBox.SetBinding(TreeComboBox.CurrentItemProperty, new Binding("CurShowFloorItem")
			{
				Source = this._viewModel,
				Mode = BindingMode.TwoWay
			});
			floorsComboBox.SetBinding(TreeComboBox.ItemsSourceProperty, new Binding("CurShowFloors")
			{
				Source = this._viewModel
			});
			floorsComboBox.NodeSelectChanged += new EventHandler<NodeSelectChangedEventArgs>(this.TcbFloors_NodeSelectChanged);
			this.ToolBarPanel.Children.Add(floorsComboBox);
			TreeComboBox comTypesComboBox = new TreeComboBox();
			comTypesComboBox.Width = 80.0;
			comTypesComboBox.Height = 25.0;
			comTypesComboBox.Margin = new Thickness(0.0, 0.0, 5.0, 0.0);
			comTypesComboBox.AllSelectedShowText = "全部构件";
			comTypesComboBox.MultiSelectShowText = "多构件";
			comTypesComboBox.NullSelectedShowText = "空";
			comTypesComboBox.SetBinding(TreeComboBox.ItemsSourceProperty, new Binding("CurShowComTypes")
			{
				Source = this._viewModel
			});
			comTypesComboBox.NodeCheckStateChanged += new EventHandler<NodeCheckStateChangedEventArgs>(this.TcbComTypes_NodeCheckStateChanged);
			this.ToolBarPanel.Children.Add(comTypesComboBox);
		}

		/// <summary>
		/// Copies the chosen floor into FloorID, which resets LoadStatus, and then tells the view
		/// model the floor changed.
		/// </summary>
		private void TcbFloors_NodeSelectChanged(object sender, NodeSelectChangedEventArgs e)
		{
			this.FloorID = this._viewModel.CurShowFloorItem.ItemID;
			this._viewModel.ChangedFloor();
		}

		/// <summary>
		/// Any check change in the component-type box triggers the view model's filter.
		/// </summary>
		private void TcbComTypes_NodeCheckStateChanged(object sender, NodeCheckStateChangedEventArgs e)
		{
			this._viewModel.FilterHoopsEntShow();
		}

		/// <summary>
		/// Creates, positions and shows a new viewport window for each control, M first.
		/// PreviewLoading and Unloaded close the previous pair.
		/// </summary>
		public void ShowViewPortWnd()
		{
			this._viewPortWndM = new HoopsViewPortWnd(this, this.HoopsCtrM, this._viewModel, this.ViewPortPlaceM);
			this._viewPortWndM.ChangeToolBarPos(this._parentWnd, this.ViewPortPlaceM);
			this._viewPortWndM.Show();
			this._viewPortWndS = new HoopsViewPortWnd(this, this.HoopsCtrS, this._viewModel, this.ViewPortPlaceS);
			this._viewPortWndS.ChangeToolBarPos(this._parentWnd, this.ViewPortPlaceS);
			this._viewPortWndS.Show();
		}
	}
}
