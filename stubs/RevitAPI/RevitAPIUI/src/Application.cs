// Stand-in for Autodesk Revit API (RevitAPIUI): the UI side of the host: active document, command data, external events and task dialogs.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Events;

namespace Autodesk.Revit.UI
{
    public enum Result { Succeeded, Failed, Cancelled }

    public interface IExternalCommand
    {
        Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements);
    }

    public interface IExternalApplication
    {
        Result OnStartup(UIControlledApplication application);
        Result OnShutdown(UIControlledApplication application);
    }

    public class ExternalCommandData
    {
        /// <summary>Host-side: the data a command gets when the host runs it.</summary>
        public ExternalCommandData(UIApplication application)
        {
            Application = application;
            JournalData = new Dictionary<string, string>();
        }

        public UIApplication Application { get; private set; }
        public IDictionary<string, string> JournalData { get; set; }
        public View View { get { return Application.ActiveUIDocument == null ? null : Application.ActiveUIDocument.ActiveView; } }
    }

    public class UIApplication
    {
        internal static UIApplication Current;
        private UIDocument active;

        public UIApplication(Autodesk.Revit.ApplicationServices.Application application)
        {
            Application = application;
            Current = this;
        }

        public Autodesk.Revit.ApplicationServices.Application Application { get; private set; }
        public UIDocument ActiveUIDocument { get { return active != null && active.Document.IsValidObject ? active : null; } }
        public IntPtr MainWindowHandle { get { return Process.GetCurrentProcess().MainWindowHandle; } }

        public event EventHandler<DialogBoxShowingEventArgs> DialogBoxShowing;

        /// <summary>Host-side: makes the document the active one (as if the user opened it).</summary>
        public UIDocument ActivateDocument(Document document)
        {
            active = new UIDocument(document);
            return active;
        }

        /// <summary>Activates the open document saved at this path (this host cannot read model files).</summary>
        public UIDocument OpenAndActivateDocument(string modelPath)
        {
            return ActivateDocument(Application.OpenDocumentFile(modelPath));
        }

        /// <summary>Host-side: a dialog of the host is about to show; handlers may answer it. Returns their answer (0 = none).</summary>
        public int ShowHostDialog(string dialogId, string message)
        {
            var args = new TaskDialogShowingEventArgs(dialogId, message);
            var handler = DialogBoxShowing;
            if (handler != null) handler(this, args);
            return args.OverriddenResult;
        }
    }

    public class UIView
    {
        internal UIView(View view) { ViewId = view.Id; }
        public ElementId ViewId { get; private set; }
        public bool IsZoomedToFit { get; private set; }
        public void ZoomToFit() { IsZoomedToFit = true; }
        public void Close() { }
    }

    public class UIDocument
    {
        private readonly List<UIView> openViews = new List<UIView>();

        public UIDocument(Document document)
        {
            Document = document;
            Selection = new Autodesk.Revit.UI.Selection.Selection(document);
            if (document.ActiveView != null) openViews.Add(new UIView(document.ActiveView));
        }

        public Document Document { get; private set; }
        public Autodesk.Revit.UI.Selection.Selection Selection { get; private set; }

        public View ActiveView
        {
            get { return Document.ActiveView; }
            set
            {
                if (value == null || value.Document != Document) throw new Autodesk.Revit.Exceptions.ArgumentException("The view is not in this document.");
                if (value.IsTemplate) throw new Autodesk.Revit.Exceptions.ArgumentException("A view template cannot be made active.");
                Document.ActiveView = value;
                if (!openViews.Any(v => v.ViewId == value.Id)) openViews.Add(new UIView(value));
            }
        }

        public View ActiveGraphicalView { get { return ActiveView; } }

        public IList<UIView> GetOpenUIViews()
        {
            openViews.RemoveAll(v => Document.GetElement(v.ViewId) == null);
            return openViews.ToList();
        }

        public void RefreshActiveView() { }
    }

    public enum ExternalEventRequest { Accepted, Pending, Denied, TimedOut }

    public interface IExternalEventHandler
    {
        void Execute(UIApplication app);
        string GetName();
    }

    /// <summary>An event an add-in raises from outside the API context; this host runs the handler at once.</summary>
    public class ExternalEvent : IDisposable
    {
        private readonly IExternalEventHandler handler;
        private bool disposed;
        private ExternalEvent(IExternalEventHandler handler) { this.handler = handler; }

        public static ExternalEvent Create(IExternalEventHandler handler) { return new ExternalEvent(handler); }

        public bool IsPending { get { return false; } }

        public ExternalEventRequest Raise()
        {
            if (disposed || UIApplication.Current == null) return ExternalEventRequest.Denied;
            handler.Execute(UIApplication.Current);
            return ExternalEventRequest.Accepted;
        }

        public void Dispose() { disposed = true; }
    }

    public enum TaskDialogResult { None, Ok, Cancel, Retry, Yes, No, Close, CommandLink1, CommandLink2, CommandLink3, CommandLink4 }

    [Flags]
    public enum TaskDialogCommonButtons { None = 0, Ok = 1, Yes = 2, No = 4, Cancel = 8, Retry = 16, Close = 32 }

    /// <summary>This host has no screen for dialogs: the text goes to the console and the first offered button is taken.</summary>
    public class TaskDialog
    {
        public static TaskDialogResult Show(string title, string mainInstruction)
        {
            return Show(title, mainInstruction, TaskDialogCommonButtons.Close);
        }

        public static TaskDialogResult Show(string title, string mainInstruction, TaskDialogCommonButtons buttons)
        {
            Console.WriteLine("[TaskDialog] " + title + ": " + mainInstruction);
            if ((buttons & TaskDialogCommonButtons.Ok) != 0) return TaskDialogResult.Ok;
            if ((buttons & TaskDialogCommonButtons.Yes) != 0) return TaskDialogResult.Yes;
            if ((buttons & TaskDialogCommonButtons.Retry) != 0) return TaskDialogResult.Retry;
            if ((buttons & TaskDialogCommonButtons.No) != 0) return TaskDialogResult.No;
            if ((buttons & TaskDialogCommonButtons.Cancel) != 0) return TaskDialogResult.Cancel;
            return TaskDialogResult.Close;
        }
    }
}

namespace Autodesk.Revit.UI.Events
{
    public class DialogBoxShowingEventArgs : EventArgs
    {
        internal DialogBoxShowingEventArgs(string dialogId) { DialogId = dialogId; }
        public string DialogId { get; private set; }
        internal int OverriddenResult;
        public bool OverrideResult(int resultCode) { OverriddenResult = resultCode; return true; }
    }

    public class TaskDialogShowingEventArgs : DialogBoxShowingEventArgs
    {
        internal TaskDialogShowingEventArgs(string dialogId, string message) : base(dialogId) { Message = message; }
        public string Message { get; private set; }
    }
}
