// Stand-in for DevExpress.Xpf.Bars: bar manager, bars, bar items and popup menus, with the members the project uses.
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Markup;

namespace DevExpress.Xpf.Bars
{
    /// <summary>Bar items and links held by a bar, menu, sub-item or ribbon group.</summary>
    public class CommonBarItemCollection : ObservableCollection<object> { }

    public class GalleryCollection<T> : ObservableCollection<T> { }

    public class BarManager : ContentControl
    {
        public static readonly DependencyProperty DXContextMenuProperty = DependencyProperty.RegisterAttached(
            "DXContextMenu", typeof(PopupMenu), typeof(BarManager), new PropertyMetadata(null));

        public ObservableCollection<Bar> Bars { get; } = new ObservableCollection<Bar>();
        public CommonBarItemCollection Items { get; } = new CommonBarItemCollection();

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
        public CommonBarItemCollection Items { get; } = new CommonBarItemCollection();
        public CommonBarItemCollection ItemLinks { get; } = new CommonBarItemCollection();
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
        public ICommand Command { get; set; }
        public object CommandParameter { get; set; }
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

    public class BarCheckItem : BarButtonItem { }

    public class BarEditItem : BarItem
    {
        public DevExpress.Xpf.Editors.Settings.BaseEditSettings EditSettings { get; set; }
        public double EditWidth { get; set; }
        public object EditValue { get; set; }
    }

    public class BarSplitButtonItem : BarButtonItem
    {
        public PopupMenu PopupControl { get; set; }
    }

    [ContentProperty("Items")]
    public class BarSubItem : BarItem
    {
        public CommonBarItemCollection Items { get; } = new CommonBarItemCollection();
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
        public CommonBarItemCollection Items { get; } = new CommonBarItemCollection();
    }

    /// <summary>Sets a property of a named bar element when the owner builds its bars.</summary>
    public class UpdateAction : DependencyObject
    {
        public string ElementName { get; set; }
        public string PropertyName { get; set; }
        public object Value { get; set; }
    }
}
