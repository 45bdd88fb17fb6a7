/*
 * Describes one context-menu entry: header, click handler, report file type and data context.
 * Menus form a tree through the nested Items list.
 */
using System.Collections.Generic;
using System.Windows;
using VeldeVo.CloudCommon.Model;

namespace VeldeVo.CloudClient.Model
{
    public class ContextMenuItemModel
    {
        public string Header { get; set; }

        public RoutedEventHandler Click { get; set; }

        public List<ContextMenuItemModel> Items { get; set; }

        public eFileType ReportType { get; set; }

        public object DataContext { get; set; }
    }
}
