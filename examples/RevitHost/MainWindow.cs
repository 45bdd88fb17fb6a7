using System.Windows.Forms;
using Autodesk.Windows;

namespace RevitHost
{
    /// <summary>
    /// The host's main window: a hidden form whose handle ComponentManager.ApplicationWindow hands out, so that the
    /// message boxes and dialogs the add-ins own by that handle have a window the form library knows.
    /// </summary>
    public static class MainWindow
    {
        private static Form form;

        public static void Create()
        {
            if (form != null) return;
            form = new Form { Text = "RevitHost", ShowInTaskbar = false };
            ComponentManager.ApplicationWindow = form.Handle;
        }
    }
}
