/*
 * ListView that stripes its rows when its View is a GridView. As each item container is prepared,
 * it gets a background from its index: even indexes get #f8f8f8 and odd ones white. For example,
 * the first row (index 0) is light grey and the second (index 1) is white. Other views are left
 * unchanged.
 */
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media;
using System.Windows.Automation.Peers;

namespace VeldeVo.Common.CloudLink.Controls
{
    public class SubListView : ListView
    {
        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            base.PrepareContainerForItemOverride(element, item);
            if (this.View is GridView)
            {
                int num_index = this.ItemContainerGenerator.IndexFromContainer(element);
                ListViewItem li=element as ListViewItem;
                if (num_index % 2==0)
                {
                    li.Background = new SolidColorBrush((Color)(ColorConverter.ConvertFromString("#f8f8f8")));
                }
                else
                {
                    li.Background = new SolidColorBrush((Color)(ColorConverter.ConvertFromString("#ffffff")));
                }
            }
        }
    }
}
