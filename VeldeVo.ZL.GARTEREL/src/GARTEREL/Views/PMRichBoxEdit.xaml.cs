/*
 * A WPF user control that pairs a rich-text editor (PmRichEdit) with an edit bar of bold, italic
 * and underline buttons, and exposes their settings as dependency properties for binding. Command
 * and command-parameter values reach the buttons only through change callbacks, which copy each
 * new value onto BtnBold, BtnItalic or BtnUnderLine. Font size reaches the editor through both its
 * CLR setter and its change callback. Font family and height reach the editor only through their
 * CLR setters. Text, weight, style and the Is* flags are stored here, but this class does not
 * forward them to the editor.
 */
using VeldeVo.ZL.Entity.Models;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Xaml;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.Settings;
using DevExpress.Xpf.LayoutControl;
using System.Windows.Markup;

namespace VeldeVo.ZL.GARTEREL.Views
{
    /// <summary>
    /// PMRichBoxEdit.xaml 的交互逻辑
    /// </summary>
    public partial class PMRichBoxEdit : UserControl
    {
        /// <summary>
        /// Registers a Height property owned by this control, separate from the inherited
        /// FrameworkElement.Height, and it has no change callback. Values set by a binding or a
        /// style are stored but do not resize the editor. Only the CLR setter below does that.
        /// </summary>
        public static readonly DependencyProperty HeightProperty = DependencyProperty.Register("Height", typeof(Double), typeof(PMRichBoxEdit), new PropertyMetadata(100.0));

        /// <summary>
        /// Stored only: nothing in this class copies Text into or out of PmRichEdit.
        /// </summary>
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(PMRichBoxEdit), new PropertyMetadata(null));

        public static readonly DependencyProperty FontWeightProperty = DependencyProperty.Register("FontWeight", typeof(FontWeight), typeof(PMRichBoxEdit), new PropertyMetadata(new FontWeight()));

        public static readonly DependencyProperty FontStyleProperty = DependencyProperty.Register("FontStyle", typeof(FontStyle), typeof(PMRichBoxEdit), new PropertyMetadata(new FontStyle()));

        /// <summary>
        /// The default is null, so IsUnderline stays false until the FontDecorations setter runs.
        /// </summary>
        public static readonly DependencyProperty FontDecorationsProperty = DependencyProperty.Register("FontDecorations", typeof(TextDecorationCollection), typeof(PMRichBoxEdit), new PropertyMetadata(null));

        public static readonly DependencyProperty FontFamilyProperty = DependencyProperty.Register("FontFamily", typeof(FontFamily), typeof(PMRichBoxEdit), new PropertyMetadata(null));

        /// <summary>
        /// Holds a FontSizesModal item, not a double. FontSizePropertyChanged turns its Value into
        /// the editor's numeric FontSize.
        /// </summary>
        public static readonly DependencyProperty FontSizeProperty = DependencyProperty.Register("FontSize", typeof(FontSizesModal), typeof(PMRichBoxEdit), new PropertyMetadata(null, new PropertyChangedCallback(FontSizePropertyChanged)));

        /// <summary>
        /// Each command property has a callback because setting the property itself does nothing
        /// visible. The button only gets the command when the callback copies it over.
        /// </summary>
        public static readonly DependencyProperty BoldCommandProperty = DependencyProperty.Register("BoldCommand", typeof(ICommand), typeof(PMRichBoxEdit), new PropertyMetadata(null, new PropertyChangedCallback(BoldCommandPropertyChanged)));

        public static readonly DependencyProperty ItalicCommandProperty = DependencyProperty.Register("ItalicCommand", typeof(ICommand), typeof(PMRichBoxEdit), new PropertyMetadata(null, new PropertyChangedCallback(ItalicCommandPropertyChanged)));

        public static readonly DependencyProperty UnderLineCommandProperty = DependencyProperty.Register("UnderLineCommand", typeof(ICommand), typeof(PMRichBoxEdit), new PropertyMetadata(null, new PropertyChangedCallback(UnderlineCommandPropertyChanged)));

        /// <summary>
        /// The parameter properties are forwarded separately from their commands, so a button's
        /// Command and CommandParameter can be bound independently.
        /// </summary>
        public static readonly DependencyProperty BoldCommandParameterProperty = DependencyProperty.Register("BoldCommandParameter", typeof(object), typeof(PMRichBoxEdit), new PropertyMetadata(null, new PropertyChangedCallback(BoldCommandParameterPropertyChanged)));

        public static readonly DependencyProperty ItalicCommandParameterProperty = DependencyProperty.Register("ItalicCommandParameter", typeof(object), typeof(PMRichBoxEdit), new PropertyMetadata(null, new PropertyChangedCallback(ItalicCommandParameterPropertyChanged)));

        public static readonly DependencyProperty UnderlineCommandParameterProperty = DependencyProperty.Register("UnderlineCommandParameter", typeof(object), typeof(PMRichBoxEdit), new PropertyMetadata(null, new PropertyChangedCallback(UnderlineCommandParameterPropertyChanged)));

        /// <summary>
        /// The three Is* flags have no callbacks. Only IsUnderline is ever written by this class,
        /// from the FontDecorations setter.
        /// </summary>
        public static readonly DependencyProperty IsBoldProperty = DependencyProperty.Register("IsBold", typeof(bool), typeof(PMRichBoxEdit), new PropertyMetadata(false));

        public static readonly DependencyProperty IsItalicProperty = DependencyProperty.Register("IsItalic", typeof(bool), typeof(PMRichBoxEdit), new PropertyMetadata(false));

        public static readonly DependencyProperty IsUnderlineProperty = DependencyProperty.Register("IsUnderline", typeof(bool), typeof(PMRichBoxEdit), new PropertyMetadata(false));

        /// <summary>
        /// InitializeComponent must run first, because it creates the named parts (PmRichEdit,
        /// EditBar and the buttons) that the callbacks and setters dereference.
        /// </summary>
        public PMRichBoxEdit()
        {
            InitializeComponent();
            // FontSizeItemSource is a plain field without change notification, so it is filled
            // here before any binding reads it.
            this.FontSizeItemSource = FontSizesModalFactory.DefaultList;
        }

        #region Event

        /// <summary>
        /// Copies the new command onto the bold button. A null NewValue clears the button's
        /// command.
        /// </summary>
        static void BoldCommandPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var richBoxEdit = d as PMRichBoxEdit;
            richBoxEdit.BtnBold.Command = (ICommand)e.NewValue;
        }

        static void ItalicCommandPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var richBoxEdit = d as PMRichBoxEdit;
            richBoxEdit.BtnItalic.Command = (ICommand)e.NewValue;
        }

        static void UnderlineCommandPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var richBoxEdit = d as PMRichBoxEdit;
            richBoxEdit.BtnUnderLine.Command = (ICommand)e.NewValue;
        }

        /// <summary>
        /// Keeps BtnBold.CommandParameter in step with BoldCommandParameter, including resets to
        /// null.
        /// </summary>
        static void BoldCommandParameterPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var richBoxEdit = d as PMRichBoxEdit;
            richBoxEdit.BtnBold.CommandParameter = e.NewValue;
        }

        static void ItalicCommandParameterPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var richBoxEdit = d as PMRichBoxEdit;
            richBoxEdit.BtnItalic.CommandParameter = e.NewValue;
        }

        static void UnderlineCommandParameterPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var richBoxEdit = d as PMRichBoxEdit;
            richBoxEdit.BtnUnderLine.CommandParameter = e.NewValue;
        }

        /// <summary>
        /// Runs for every effective change, whether it comes from a binding, a style or the CLR
        /// setter, so it is the path that keeps the editor in sync when SetValue is called
        /// directly.
        /// </summary>
        static void FontSizePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var richBoxEdit = d as PMRichBoxEdit;
            var size = e.NewValue as FontSizesModal;
            // A null FontSizesModal, or a control of another type, leaves the editor's current
            // size unchanged rather than resetting it.
            if (richBoxEdit != null && size != null)
            {
                // Example: an item whose Value is 12 sets PmRichEdit.FontSize to 12.0.
                richBoxEdit.PmRichEdit.FontSize = (double)size.Value;
            }
        }

        #endregion

        #region Property

        public bool IsUnderline
        {
            get
            {
                return (bool)this.GetValue(PMRichBoxEdit.IsUnderlineProperty);
            }
            set
            {
                this.SetValue(PMRichBoxEdit.IsUnderlineProperty, value);
            }
        }
        public bool IsItalic
        {
            get
            {
                return (bool)this.GetValue(PMRichBoxEdit.IsItalicProperty);
            }
            set
            {
                this.SetValue(PMRichBoxEdit.IsItalicProperty, value);
            }
        }
        public bool IsBold
        {
            get
            {
                return (bool)this.GetValue(PMRichBoxEdit.IsBoldProperty);
            }
            set
            {
                this.SetValue(PMRichBoxEdit.IsBoldProperty, value);
            }
        }

        public object UnderLineCommandParameter
        {
            get
            {
                return this.GetValue(PMRichBoxEdit.UnderlineCommandParameterProperty);
            }
            set
            {
                this.SetValue(PMRichBoxEdit.UnderlineCommandParameterProperty, value);
            }
        }
        public object ItalicCommandParameter
        {
            get
            {
                return this.GetValue(PMRichBoxEdit.ItalicCommandParameterProperty);
            }
            set
            {
                this.SetValue(PMRichBoxEdit.ItalicCommandParameterProperty, value);
            }
        }
        public object BoldCommandParameter
        {
            get
            {
                return this.GetValue(PMRichBoxEdit.BoldCommandParameterProperty);
            }
            set
            {
                this.SetValue(PMRichBoxEdit.BoldCommandParameterProperty, value);
            }
        }

        public ICommand UnderLineCommand
        {
            get
            {
                return (ICommand)this.GetValue(PMRichBoxEdit.UnderLineCommandProperty);
            }
            set
            {
                this.SetValue(PMRichBoxEdit.UnderLineCommandProperty, value);
            }
        }
        public ICommand ItalicCommand
        {
            get
            {
                return (ICommand)this.GetValue(PMRichBoxEdit.ItalicCommandProperty);
            }
            set
            {
                this.SetValue(PMRichBoxEdit.ItalicCommandProperty, value);
            }
        }
        public ICommand BoldCommand
        {
            get
            {
                return (ICommand)this.GetValue(PMRichBoxEdit.BoldCommandProperty);
            }
            set
            {
                this.SetValue(PMRichBoxEdit.BoldCommandProperty, value);
            }
        }

        /// <summary>
        /// The setter's side effects run only when assigned through this CLR property. WPF bindings
        /// call SetValue directly; the change callback updates the editor for them.
        /// </summary>
        public FontSizesModal FontSize
        {
            get
            {
                return (FontSizesModal)this.GetValue(PMRichBoxEdit.FontSizeProperty);
            }
            set
            {
                // The editor is updated before the value is stored. SetValue then raises
                // FontSizePropertyChanged, which writes the same size again when the value
                // actually changed.
                this.PmRichEdit.FontSize = (double)value.Value;
                this.SetValue(PMRichBoxEdit.FontSizeProperty, value);
            }
        }
        
        public FontFamily FontFamily
        {
            get
            {
                return (FontFamily)this.GetValue(PMRichBoxEdit.FontFamilyProperty);
            }
            set
            {
                // Pushes the family to the editor only on this CLR path. FontFamilyProperty has no
                // callback, so a bound FontFamily is stored without reaching PmRichEdit.
                this.PmRichEdit.FontFamily = (FontFamily)value;
                this.SetValue(PMRichBoxEdit.FontFamilyProperty, value);
            }
        }
        public TextDecorationCollection FontDecorations
        {
            get
            {
                return (TextDecorationCollection)this.GetValue(PMRichBoxEdit.FontDecorationsProperty);
            }
            // Stores the collection and then derives IsUnderline from it, so the underline flag
            // follows decorations assigned through this setter.
            set
            {
                this.SetValue(PMRichBoxEdit.FontDecorationsProperty, value);
                // IsUnderline becomes true only when the assigned collection compares equal with
                // == to TextDecorations.Underline. Any other collection, including null, sets it
                // to false.
                this.IsUnderline = ((TextDecorationCollection)value == TextDecorations.Underline);
            }
        }
        /// <summary>
        /// Like FontWeight below, this only stores the value, and nothing here applies it to the
        /// editor or to IsItalic/IsBold.
        /// </summary>
        public FontStyle FontStyle
        {
            get
            {
                return (FontStyle)this.GetValue(PMRichBoxEdit.FontStyleProperty);
            }
            set
            {
                this.SetValue(PMRichBoxEdit.FontStyleProperty, value);
            }
        }
        public FontWeight FontWeight
        {
            get
            {
                return (FontWeight)this.GetValue(PMRichBoxEdit.FontWeightProperty);
            }
            set
            {
                this.SetValue(PMRichBoxEdit.FontWeightProperty, value);
            }
        }

        public string Text
        {
            get
            {
                return (string)this.GetValue(PMRichBoxEdit.TextProperty);
            }
            set
            {
                this.SetValue(PMRichBoxEdit.TextProperty, value);
            }
        }

        /// <summary>
        /// Declared without override, so it hides the inherited Height. Code that holds the control
        /// as a FrameworkElement uses the base property and skips the resizing below.
        /// </summary>
        public double Height
        {
            get
            {
                return (double)this.GetValue(PMRichBoxEdit.HeightProperty);
            }
            set
            {
                // Sets the control's own layout height through the base member, while this
                // property's value is kept in the separate HeightProperty.
                base.Height = value;
                // The editor takes whatever the edit bar leaves. Example: Height 100 with
                // EditBar.Height 30 makes PmRichEdit 70 high. EditBar.Height must already be a
                // number for this subtraction to give a usable size.
                this.PmRichEdit.Height = value - this.EditBar.Height;
                this.SetValue(PMRichBoxEdit.HeightProperty, value);
            }
        }
        object lo;

        /// <summary>
        /// A plain CLR property over the field lo, with no dependency property behind it, so
        /// reassigning it after load sends no change notification to bindings.
        /// </summary>
        public object FontSizeItemSource
        {
            get { return lo; }
            set { lo = value; }
        }
        #endregion
    }
}
