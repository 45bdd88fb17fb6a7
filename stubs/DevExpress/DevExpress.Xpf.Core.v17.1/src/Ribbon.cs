// Stand-in for DevExpress.Xpf.Ribbon: ribbon window, control, page categories, pages and groups.
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using DevExpress.Xpf.Bars;

namespace DevExpress.Xpf.Ribbon
{
    public class DXRibbonWindow : DevExpress.Xpf.Core.DXWindow { }

    [ContentProperty("Categories")]
    public class RibbonControl : Control
    {
        public ObservableCollection<RibbonPageCategoryBase> Categories { get; } = new ObservableCollection<RibbonPageCategoryBase>();
    }

    [ContentProperty("Pages")]
    public class RibbonPageCategoryBase : FrameworkContentElement
    {
        public ObservableCollection<RibbonPage> Pages { get; } = new ObservableCollection<RibbonPage>();
    }

    public class RibbonDefaultPageCategory : RibbonPageCategoryBase { }

    [ContentProperty("Groups")]
    public class RibbonPage : FrameworkContentElement
    {
        public object Caption { get; set; }
        public ObservableCollection<RibbonPageGroup> Groups { get; } = new ObservableCollection<RibbonPageGroup>();
    }

    [ContentProperty("Items")]
    public class RibbonPageGroup : FrameworkContentElement
    {
        public static readonly DependencyProperty IsVisibleProperty = DependencyProperty.Register(
            "IsVisible", typeof(bool), typeof(RibbonPageGroup), new PropertyMetadata(true));

        public string Caption { get; set; }
        public CommonBarItemCollection Items { get; } = new CommonBarItemCollection();

        public bool IsVisible
        {
            get { return (bool)GetValue(IsVisibleProperty); }
            set { SetValue(IsVisibleProperty, value); }
        }
    }
}
