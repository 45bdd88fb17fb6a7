// Stand-in for DevExpress.Xpf.Bars: bar manager, bars, bar items and popup menus, with the members the project uses.
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Markup;

namespace DevExpress.Xpf.Bars
{
    /// <summary>
    /// Items held by an element; the element adopts each one as a logical child, so the item
    /// inherits its DataContext and finds names in its name scope.
    /// </summary>
    public class LogicalItemCollection<T> : ObservableCollection<T>
    {
        private readonly Action<object> _adopt;

        public LogicalItemCollection(Action<object> adopt) { _adopt = adopt; }

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            if (item is DependencyObject && LogicalTreeHelper.GetParent((DependencyObject)(object)item) == null)
            {
                _adopt(item);
            }
        }
    }

    /// <summary>Bar items and links held by a bar, menu, sub-item or ribbon group.</summary>
    public class CommonBarItemCollection : LogicalItemCollection<object>
    {
        public CommonBarItemCollection(Action<object> adopt) : base(adopt) { }
    }

    public class GalleryCollection<T> : ObservableCollection<T> { }

    public class BarManager : ContentControl
    {
        public static readonly DependencyProperty DXContextMenuProperty = DependencyProperty.RegisterAttached(
            "DXContextMenu", typeof(PopupMenu), typeof(BarManager), new PropertyMetadata(null, OnDXContextMenuChanged));

        public BarManager()
        {
            Bars = new LogicalItemCollection<Bar>(AddLogicalChild);
            Items = new CommonBarItemCollection(AddLogicalChild);
        }

        public ObservableCollection<Bar> Bars { get; }
        public CommonBarItemCollection Items { get; }

        /// <summary>A context menu without a DataContext of its own takes its element's.</summary>
        private static void OnDXContextMenuChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var menu = e.NewValue as PopupMenu;
            if (menu != null && d is FrameworkElement && menu.ReadLocalValue(FrameworkElement.DataContextProperty) == DependencyProperty.UnsetValue)
            {
                menu.SetBinding(FrameworkElement.DataContextProperty, new Binding("DataContext") { Source = d });
            }
        }

        public static PopupMenu GetDXContextMenu(UIElement element) { return (PopupMenu)element.GetValue(DXContextMenuProperty); }
        public static void SetDXContextMenu(UIElement element, PopupMenu value) { element.SetValue(DXContextMenuProperty, value); }
    }

    [ContentProperty("Items")]
    public class Bar : FrameworkContentElement
    {
        public string Caption { get; set; }
        public bool AllowCustomizationMenu { get; set; } = true;
        public bool AllowQuickCustomization { get; set; } = true;
        public BarDockInfo DockInfo { get; set; }
        public CommonBarItemCollection Items { get; }
        public CommonBarItemCollection ItemLinks { get; }

        public Bar()
        {
            Items = new CommonBarItemCollection(AddLogicalChild);
            ItemLinks = new CommonBarItemCollection(AddLogicalChild);
        }
    }

    public enum BarContainerType { None, Top }

    public class BarDockInfo : DependencyObject
    {
        public BarContainerType ContainerType { get; set; }
    }

    public class BarItem : FrameworkContentElement
    {
        public static readonly DependencyProperty ContentProperty = DependencyProperty.Register(
            "Content", typeof(object), typeof(BarItem), new PropertyMetadata(null));
        public static readonly DependencyProperty IsVisibleProperty = DependencyProperty.Register(
            "IsVisible", typeof(bool), typeof(BarItem), new PropertyMetadata(true));
        public static readonly DependencyProperty CommandProperty = DependencyProperty.Register(
            "Command", typeof(ICommand), typeof(BarItem), new PropertyMetadata(null));
        public static readonly DependencyProperty CommandParameterProperty = DependencyProperty.Register(
            "CommandParameter", typeof(object), typeof(BarItem), new PropertyMetadata(null));

        public object Content
        {
            get { return GetValue(ContentProperty); }
            set { SetValue(ContentProperty, value); }
        }

        public bool IsVisible
        {
            get { return (bool)GetValue(IsVisibleProperty); }
            set { SetValue(IsVisibleProperty, value); }
        }

        public object Hint { get; set; }
        public string BarItemName { get { return Name; } }
        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        public object CommandParameter
        {
            get { return GetValue(CommandParameterProperty); }
            set { SetValue(CommandParameterProperty, value); }
        }
        public KeyGesture KeyGesture { get; set; }

        public event ItemClickEventHandler BeforeCommandExecute;

        /// <summary>The item's picture.</summary>
        public System.Windows.Media.ImageSource Glyph { get; set; }
    }

    public class ItemClickEventArgs : RoutedEventArgs
    {
        public ItemClickEventArgs(BarItem item) { Item = item; }
        public BarItem Item { get; }
    }

    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    public class BarButtonItem : BarItem { }

    public class BarCheckItem : BarButtonItem
    {
        public static readonly DependencyProperty IsCheckedProperty = DependencyProperty.Register(
            "IsChecked", typeof(bool?), typeof(BarCheckItem), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public bool? IsChecked
        {
            get { return (bool?)GetValue(IsCheckedProperty); }
            set { SetValue(IsCheckedProperty, value); }
        }
    }

    public class BarEditItem : BarItem
    {
        public DevExpress.Xpf.Editors.Settings.BaseEditSettings EditSettings { get; set; }
        public static readonly DependencyProperty EditValueProperty = DependencyProperty.Register(
            "EditValue", typeof(object), typeof(BarEditItem), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public double EditWidth { get; set; }

        public object EditValue
        {
            get { return GetValue(EditValueProperty); }
            set { SetValue(EditValueProperty, value); }
        }
    }

    public class BarSplitButtonItem : BarButtonItem
    {
        private PopupMenu _popupControl;

        /// <summary>The drop-down menu, adopted as a logical child like the items of a sub-item.</summary>
        public PopupMenu PopupControl
        {
            get { return _popupControl; }
            set
            {
                _popupControl = value;
                if (value != null && value.Parent == null)
                {
                    AddLogicalChild(value);
                }
            }
        }
    }

    [ContentProperty("Items")]
    public class BarSubItem : BarItem
    {
        public BarSubItem() { Items = new CommonBarItemCollection(AddLogicalChild); }

        public CommonBarItemCollection Items { get; }
    }

    public class BarItemLink : FrameworkContentElement
    {
        public string BarItemName { get; set; }
    }

    public class BarCheckItemLink : BarItemLink { }

    public class BarEditItemLink : BarItemLink { }

    /// <summary>The control that shows a sub-item link; its popup holds the sub-item's items.</summary>
    public class BarSubItemLinkControl : Control
    {
        /// <summary>Nothing is drawn here, so the popup is never open.</summary>
        public bool IsPopupOpen { get; private set; }

        public void ClosePopup() { IsPopupOpen = false; }
    }

    public class BarSplitButtonItemLinkControl : BarSubItemLinkControl { }

    [ContentProperty("Items")]
    public class PopupMenu : Popup
    {
        public PopupMenu() { Items = new CommonBarItemCollection(AddLogicalChild); }

        public CommonBarItemCollection Items { get; }
        public event System.ComponentModel.CancelEventHandler Opening;
    }

    /// <summary>Sets a property of a named bar element when the owner builds its bars.</summary>
    public class UpdateAction : DependencyObject
    {
        public string ElementName { get; set; }
        public string PropertyName { get; set; }
        public object Value { get; set; }
    }
}
