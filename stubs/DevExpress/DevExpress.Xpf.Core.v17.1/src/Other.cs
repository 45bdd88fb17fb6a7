// Stand-in for DevExpress.Xpf (layout control, rich edit, docking, message box): the controls and members the project uses.
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using DevExpress.Xpf.Bars;
using DevExpress.XtraRichEdit;

namespace DevExpress.Xpf.LayoutControl
{
    public class GroupBox : HeaderedContentControl { }
}

namespace DevExpress.XtraRichEdit
{
    public enum DocumentFormat { Undefined, OpenXml }

    public class DocumentSaveOptions
    {
        public DocumentFormat CurrentFormat { get; set; }
        public string CurrentFileName { get; set; }
    }
}

namespace DevExpress.Xpf.RichEdit
{
    public static class DefaultBarItemNames
    {
        public const string File_Print = "File_Print";
        public const string File_PrintPreview = "File_PrintPreview";
    }

    /// <summary>
    /// Holds the loaded document as its bytes and writes them back on save; nothing is drawn.
    /// An OpenXml document must be a zip package.
    /// </summary>
    public class RichEditControl : Control
    {
        private byte[] _document = new byte[0];

        public bool ReadOnly { get; set; }
        public DocumentSaveOptions DocumentSaveOptions { get; } = new DocumentSaveOptions();
        public ObservableCollection<UpdateAction> RibbonActions { get; } = new ObservableCollection<UpdateAction>();
        public RichEditCommandProvider CommandProvider { get; } = new RichEditCommandProvider();
        public event PopupMenuShowingEventHandler PopupMenuShowing;

        public void LoadDocument(Stream stream, DocumentFormat format)
        {
            var copy = new MemoryStream();
            stream.CopyTo(copy);
            var bytes = copy.ToArray();
            if (format == DocumentFormat.OpenXml && (bytes.Length < 4 || bytes[0] != 'P' || bytes[1] != 'K' || bytes[2] != 3 || bytes[3] != 4))
                throw new InvalidDataException("The document is not an OpenXml package.");
            _document = bytes;
            DocumentSaveOptions.CurrentFormat = format;
        }

        /// <summary>Saves to the current file; false when the document has none.</summary>
        public bool SaveDocument()
        {
            if (string.IsNullOrEmpty(DocumentSaveOptions.CurrentFileName)) return false;
            SaveDocument(DocumentSaveOptions.CurrentFileName, DocumentSaveOptions.CurrentFormat);
            return true;
        }

        public void SaveDocument(string fileName, DocumentFormat format)
        {
            File.WriteAllBytes(fileName, _document);
            DocumentSaveOptions.CurrentFileName = fileName;
            DocumentSaveOptions.CurrentFormat = format;
        }
    }

    /// <summary>Printing needs the rendered document, which is not made here: the commands cannot run.</summary>
    public class RichEditCommandProvider
    {
        public ICommand Print { get; } = new UnavailableCommand();
        public ICommand PrintPreview { get; } = new UnavailableCommand();

        private class UnavailableCommand : ICommand
        {
            public event EventHandler CanExecuteChanged { add { } remove { } }
            public bool CanExecute(object parameter) { return false; }
            public void Execute(object parameter) { }
        }
    }

    public class PopupMenuShowingEventArgs : RoutedEventArgs
    {
        public PopupMenuShowingEventArgs(PopupMenu menu) { Menu = menu; }
        public PopupMenu Menu { get; }
    }

    public delegate void PopupMenuShowingEventHandler(object sender, PopupMenuShowingEventArgs e);
}

namespace DevExpress.Xpf.Docking
{
    [ContentProperty("Items")]
    public class DockLayoutManager : Control
    {
        public ObservableCollection<BaseLayoutItem> Items { get; } = new ObservableCollection<BaseLayoutItem>();
    }

    public class BaseLayoutItem : HeaderedContentControl { }

    public class LayoutPanel : BaseLayoutItem { }

    [ContentProperty("Items")]
    public class LayoutGroup : BaseLayoutItem
    {
        public ObservableCollection<BaseLayoutItem> Items { get; } = new ObservableCollection<BaseLayoutItem>();
    }
}

namespace DevExpress.Xpf.Docking.Platform
{
    /// <summary>The window that holds a panel floated out of its dock layout.</summary>
    public class FloatingPaneWindow : Window { }
}

namespace DevExpress.Xpf.Core
{
    public static class DXMessageBox
    {
        public static MessageBoxResult Show(string messageBoxText)
        {
            return MessageBox.Show(messageBoxText);
        }

        public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon)
        {
            return MessageBox.Show(messageBoxText, caption, button, icon);
        }
    }
}

namespace DevExpress.XtraPrinting
{
    public class RibbonPage
    {
        public string Caption { get; set; }
        public Collection<object> Groups { get; } = new Collection<object>();
    }

    public class RibbonPageCategory
    {
        public string Caption { get; set; }
        public Collection<RibbonPage> Pages { get; } = new Collection<RibbonPage>();
    }
}

namespace DevExpress.Xpf.Printing
{
    /// <summary>A ribbon page category shown in the print preview.</summary>
    public class RibbonPageCategoryViewModel
    {
        public RibbonPageCategoryViewModel(DevExpress.XtraPrinting.RibbonPageCategory category) { Category = category; }
        public DevExpress.XtraPrinting.RibbonPageCategory Category { get; }
        public bool Visible { get; set; }
    }
}
