// Stand-in for Autodesk Revit API (AdWindows): gives the host's main window handle to add-ins that own their windows by it.
using System;
using System.Diagnostics;

namespace Autodesk.Windows
{
    public static class ComponentManager
    {
        private static IntPtr applicationWindow;

        /// <summary>Main window of the running host: the one the host set (the example host's hidden form), else the process's main window (IntPtr.Zero for a console host).</summary>
        public static IntPtr ApplicationWindow
        {
            get { return applicationWindow != IntPtr.Zero ? applicationWindow : Process.GetCurrentProcess().MainWindowHandle; }
            set { applicationWindow = value; }
        }
    }
}
