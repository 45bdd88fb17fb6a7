// Stand-in for Autodesk Revit API (AdWindows): gives the host's main window handle to add-ins that own their windows by it.
using System;
using System.Diagnostics;

namespace Autodesk.Windows
{
    public static class ComponentManager
    {
        /// <summary>Main window of the running host process (IntPtr.Zero for a console host).</summary>
        public static IntPtr ApplicationWindow
        {
            get { return Process.GetCurrentProcess().MainWindowHandle; }
        }
    }
}
