using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using VeldeVo.TORMEZO.Old.HoopsShow.Common;

namespace VeldeVo.TORMEZO.Old.HoopsShow.Views
{
    public class NodeSelectChangedEventArgs : EventArgs
    {
        public object CurrentSelectItem { get; set; }
    }

    public class NodeCheckStateChangedEventArgs : EventArgs
    {
        public List<ItemObject> CheckedItems { get; set; }
    }

    public class CustomShowTextEventArgs : EventArgs
    {
        public object CurrentItem { get; set; }
        public string ShowText { get; set; }
    }

    /// <summary>
    /// 树形下拉框：ItemsSource是平铺的项(ItemID, ItemName, ParentType, Checked)，ParentType指向父项的ItemID。
    /// 下拉列表按层级缩进；IsShowCheckBox时每项带勾选框，勾选父项同时勾选其子项。
    /// </summary>
    public class TreeComboBox : ComboBox
    {
        public static readonly DependencyProperty CurrentItemProperty = DependencyProperty.Register("CurrentItem", typeof(object), typeof(TreeComboBox),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((TreeComboBox)d).OnCurrentItemChanged()));
        public object CurrentItem
        {
            get { return GetValue(CurrentItemProperty); }
            set { SetValue(CurrentItemProperty, value); }
        }

        public static readonly RoutedEvent PopupClosedEvent = EventManager.RegisterRoutedEvent("PopupClosed", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(TreeComboBox));
        public event RoutedEventHandler PopupClosed
        {
            add { AddHandler(PopupClosedEvent, value); }
            remove { RemoveHandler(PopupClosedEvent, value); }
        }

        public event EventHandler<NodeSelectChangedEventArgs> NodeSelectChanged;
        public event EventHandler<NodeCheckStateChangedEventArgs> NodeCheckStateChanged;
        public event EventHandler<CustomShowTextEventArgs> CustomShowText;

        public bool IsShowCheckBox { get; set; } = true;
        public string AllSelectedShowText { get; set; } = "全部";
        public string MultiSelectShowText { get; set; } = "多选";
        public string NullSelectedShowText { get; set; } = "";

        /// <summary>
        /// 勾选的项
        /// </summary>
        public List<ItemObject> CheckedSelectItems
        {
            get { return Items.OfType<ItemObject>().Where(item => item.Checked).ToList(); }
        }

        public TreeComboBox()
        {
            IsEditable = true;
            IsReadOnly = true;
        }

        private static object GetProp(object item, string name)
        {
            return TypeDescriptor.GetProperties(item)[name]?.GetValue(item);
        }

        private bool IsChecked(object item)
        {
            return Equals(GetProp(item, "Checked"), true);
        }

        private IEnumerable<object> Children(object item)
        {
            object id = GetProp(item, "ItemID");
            return Items.Cast<object>().Where(child => child != item && Equals(GetProp(child, "ParentType"), id));
        }

        private int Depth(object item)
        {
            int depth = 0;
            var items = Items.Cast<object>().ToList();
            for (object parent = item; depth < items.Count; depth++)
            {
                object parentType = GetProp(parent, "ParentType");
                parent = items.FirstOrDefault(p => p != parent && Equals(GetProp(p, "ItemID"), parentType));
                if (parent == null)
                    break;
            }
            return depth;
        }

        private void SetChecked(object item, bool isChecked)
        {
            TypeDescriptor.GetProperties(item)["Checked"]?.SetValue(item, isChecked);
            foreach (var child in Children(item))
            {
                SetChecked(child, isChecked);
            }
        }

        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            base.PrepareContainerForItemOverride(element, item);
            var container = (ComboBoxItem)element;
            string name = Convert.ToString(GetProp(item, "ItemName"));
            container.Padding = new Thickness(4 + Depth(item) * 16, 2, 4, 2);
            if (IsShowCheckBox)
            {
                var box = new CheckBox { Content = name, IsChecked = IsChecked(item) };
                box.Click += (s, e) =>
                {
                    SetChecked(item, box.IsChecked == true);
                    RefreshData();
                    NodeCheckStateChanged?.Invoke(this, new NodeCheckStateChangedEventArgs { CheckedItems = CheckedSelectItems });
                };
                container.Content = box;
            }
            else
            {
                container.Content = name;
            }
        }

        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            if (SelectedItem != null && SelectedItem != CurrentItem)
            {
                CurrentItem = SelectedItem;
                NodeSelectChanged?.Invoke(this, new NodeSelectChangedEventArgs { CurrentSelectItem = SelectedItem });
            }
            UpdateShowText();
        }

        protected override void OnItemsSourceChanged(IEnumerable oldValue, IEnumerable newValue)
        {
            base.OnItemsSourceChanged(oldValue, newValue);
            UpdateShowText();
        }

        protected override void OnDropDownClosed(EventArgs e)
        {
            base.OnDropDownClosed(e);
            RaiseEvent(new RoutedEventArgs(PopupClosedEvent, this));
        }

        private void OnCurrentItemChanged()
        {
            SelectedItem = CurrentItem;
            UpdateShowText();
        }

        /// <summary>
        /// 按项的当前勾选状态重建下拉列表并更新显示文字
        /// </summary>
        public void RefreshData()
        {
            Items.Refresh();
            UpdateShowText();
        }

        public void ClosePopup()
        {
            IsDropDownOpen = false;
        }

        private void UpdateShowText()
        {
            string text;
            if (IsShowCheckBox)
            {
                var items = Items.Cast<object>().ToList();
                var checkedItems = items.Where(IsChecked).ToList();
                if (checkedItems.Count == 0)
                    text = NullSelectedShowText;
                else if (checkedItems.Count == items.Count)
                    text = AllSelectedShowText;
                else if (checkedItems.Count == 1)
                    text = Convert.ToString(GetProp(checkedItems[0], "ItemName"));
                else
                    text = MultiSelectShowText;
            }
            else
            {
                text = CurrentItem == null ? NullSelectedShowText : Convert.ToString(GetProp(CurrentItem, "ItemName"));
            }
            var args = new CustomShowTextEventArgs { CurrentItem = CurrentItem, ShowText = text };
            CustomShowText?.Invoke(this, args);
            Text = args.ShowText;
        }
    }
}
