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
        public RibbonControl() { Categories = new LogicalItemCollection<RibbonPageCategoryBase>(AddLogicalChild); }

        public ObservableCollection<RibbonPageCategoryBase> Categories { get; }
    }

    [ContentProperty("Pages")]
    public class RibbonPageCategoryBase : FrameworkContentElement
    {
        public RibbonPageCategoryBase() { Pages = new LogicalItemCollection<RibbonPage>(AddLogicalChild); }

        public ObservableCollection<RibbonPage> Pages { get; }
    }

    public class RibbonDefaultPageCategory : RibbonPageCategoryBase { }

    [ContentProperty("Groups")]
    public class RibbonPage : FrameworkContentElement
    {
        public RibbonPage() { Groups = new LogicalItemCollection<RibbonPageGroup>(AddLogicalChild); }

        public object Caption { get; set; }
        public ObservableCollection<RibbonPageGroup> Groups { get; }
    }

    [ContentProperty("Items")]
    public class RibbonPageGroup : FrameworkContentElement
    {
        public static readonly DependencyProperty IsVisibleProperty = DependencyProperty.Register(
            "IsVisible", typeof(bool), typeof(RibbonPageGroup), new PropertyMetadata(true));

        public RibbonPageGroup() { Items = new CommonBarItemCollection(AddLogicalChild); }

        public string Caption { get; set; }
        public CommonBarItemCollection Items { get; }

        public bool IsVisible
        {
            get { return (bool)GetValue(IsVisibleProperty); }
            set { SetValue(IsVisibleProperty, value); }
        }
    }
}
