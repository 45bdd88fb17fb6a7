// Stand-in for DevExpress.Xpf.Editors: editors on the nearest WPF controls, with the values, settings and events the project uses.
using System;
using System.Collections;
using System.Windows;
using System.Windows.Controls;

namespace DevExpress.Xpf.Editors
{
    /// <summary>
    /// A text editor whose EditValue is its text. A typed change is first offered to
    /// EditValueChanging; a handler that sets IsCancel puts the old text back.
    /// </summary>
    public class TextEdit : TextBox
    {
        public static readonly DependencyProperty EditValueProperty = DependencyProperty.Register(
            "EditValue", typeof(object), typeof(TextEdit), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                (d, e) => ((TextEdit)d).SetTextFromValue(e.NewValue)));

        private bool _syncing;

        public object EditValue
        {
            get { return GetValue(EditValueProperty); }
            set { SetValue(EditValueProperty, value); }
        }

        public MaskType MaskType { get; set; }

        /// <summary>The inner text box that does the editing: this control itself.</summary>
        public Control EditCore { get { return this; } }

        /// <summary>The text as shown.</summary>
        public string DisplayText { get { return Text; } }

        public event EditValueChangingEventHandler EditValueChanging;

        private void SetTextFromValue(object value)
        {
            if (_syncing) return;
            _syncing = true;
            Text = value?.ToString() ?? string.Empty;
            _syncing = false;
        }

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);
            if (_syncing) return;
            var args = new EditValueChangingEventArgs(EditValue, Text);
            EditValueChanging?.Invoke(this, args);
            _syncing = true;
            if (args.IsCancel) Text = EditValue?.ToString() ?? string.Empty; else EditValue = Text;
            _syncing = false;
        }
    }

    /// <summary>A number editor; Value is the edited text read as a number.</summary>
    public class SpinEdit : TextEdit
    {
        public bool IsFloatValue { get; set; } = true;
        public decimal? MinValue { get; set; }

        public decimal Value
        {
            get { decimal v; return decimal.TryParse(EditValue?.ToString(), out v) ? v : 0m; }
            set { EditValue = value; }
        }
    }

    /// <summary>A combo box whose EditValue is its selected item.</summary>
    public class ComboBoxEdit : ComboBox
    {
        public static readonly DependencyProperty EditValueProperty = DependencyProperty.Register(
            "EditValue", typeof(object), typeof(ComboBoxEdit), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                (d, e) => ((ComboBoxEdit)d).SelectedItem = e.NewValue));

        public object EditValue
        {
            get { return GetValue(EditValueProperty); }
            set { SetValue(EditValueProperty, value); }
        }

        public string NullText { get; set; }
        public bool AutoComplete { get; set; }
        public bool ImmediatePopup { get; set; }

        public bool IsTextEditable
        {
            get { return IsEditable; }
            set { IsEditable = value; }
        }

        public event RoutedEventHandler SelectedIndexChanged;

        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            EditValue = SelectedItem;
            SelectedIndexChanged?.Invoke(this, new RoutedEventArgs());
        }
    }

    /// <summary>A date editor; the shown text is the date in the Mask format.</summary>
    public class DateEdit : DatePicker
    {
        public string Mask { get; set; }

        public DateTime DateTime
        {
            get { return SelectedDate ?? DateTime.MinValue; }
            set { SelectedDate = value; }
        }

        public string DisplayText
        {
            get { return SelectedDate.HasValue ? SelectedDate.Value.ToString(string.IsNullOrEmpty(Mask) ? "d" : Mask) : string.Empty; }
        }
    }

    public class CheckEdit : CheckBox { }

    public class ImageEdit : Control
    {
        public bool IsReadOnly { get; set; }
        public bool ShowMenu { get; set; } = true;
    }

    public class ListBoxEdit : ListBox
    {
        public void UnSelectAll() { UnselectAll(); }
    }

    public class ListBoxEditItem : ListBoxItem { }

    /// <summary>The editor a grid cell shows while it is edited.</summary>
    public class InplaceBaseEdit : Control { }

    public class ProgressBarEdit : ProgressBar
    {
        public BaseProgressBarStyleSettings StyleSettings { get; set; }
        public bool ShowBorder { get; set; } = true;
    }

    public class BaseProgressBarStyleSettings { }

    public class ProgressBarStyleSettings : BaseProgressBarStyleSettings { }

    public class ProgressBarMarqueeStyleSettings : BaseProgressBarStyleSettings { }

    public enum MaskType { None, Numeric }

    public class EditValueChangingEventArgs : RoutedEventArgs
    {
        public EditValueChangingEventArgs(object oldValue, object newValue)
        {
            OldValue = oldValue;
            NewValue = newValue;
        }

        public object OldValue { get; }
        public object NewValue { get; }
        public bool IsCancel { get; set; }
    }

    public delegate void EditValueChangingEventHandler(object sender, EditValueChangingEventArgs e);

    public class EditValueChangedEventArgs : RoutedEventArgs
    {
        public EditValueChangedEventArgs(object oldValue, object newValue)
        {
            OldValue = oldValue;
            NewValue = newValue;
        }

        public object OldValue { get; }
        public object NewValue { get; }
    }

    public class ValidationEventArgs : RoutedEventArgs
    {
        public ValidationEventArgs(object value) { Value = value; IsValid = true; }
        public object Value { get; }
        public bool IsValid { get; set; }
        public object ErrorContent { get; set; }
        public DevExpress.XtraEditors.DXErrorProvider.ErrorType ErrorType { get; set; }
    }
}

namespace DevExpress.Xpf.Editors.Settings
{
    public class BaseEditSettings : DependencyObject { }

    public class TextEditSettings : BaseEditSettings { }

    public class ComboBoxEditSettings : TextEditSettings
    {
        public IEnumerable ItemsSource { get; set; }
    }

    public class FontEditSettings : ComboBoxEditSettings { }
}

namespace DevExpress.XtraEditors.DXErrorProvider
{
    public enum ErrorType { None, Information }
}
