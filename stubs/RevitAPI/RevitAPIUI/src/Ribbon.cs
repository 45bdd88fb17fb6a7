// Stand-in for Autodesk Revit API (RevitAPIUI): ribbon tabs, panels and buttons that hold what the add-in gives them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;

namespace Autodesk.Revit.UI
{
    /// <summary>What the host hands an add-in at start-up and shut-down.</summary>
    public class UIControlledApplication
    {
        public const string AddInsTab = "附加模块";
        private readonly Dictionary<string, List<RibbonPanel>> tabs = new Dictionary<string, List<RibbonPanel>> { { AddInsTab, new List<RibbonPanel>() } };

        /// <summary>Host-side: made by the host for its UI application.</summary>
        public UIControlledApplication(UIApplication application) { UIApplication = application; }

        internal UIApplication UIApplication { get; private set; }
        public Autodesk.Revit.ApplicationServices.Application ControlledApplication { get { return UIApplication.Application; } }

        public void CreateRibbonTab(string tabName)
        {
            if (string.IsNullOrEmpty(tabName) || tabs.ContainsKey(tabName)) throw new Autodesk.Revit.Exceptions.ArgumentException("Tab name is empty or already exists: " + tabName);
            tabs[tabName] = new List<RibbonPanel>();
        }

        public RibbonPanel CreateRibbonPanel(string panelName) { return CreateRibbonPanel(AddInsTab, panelName); }

        public RibbonPanel CreateRibbonPanel(string tabName, string panelName)
        {
            List<RibbonPanel> panels;
            if (!tabs.TryGetValue(tabName, out panels)) throw new Autodesk.Revit.Exceptions.ArgumentException("No tab named " + tabName);
            if (panels.Any(p => p.Name == panelName)) throw new Autodesk.Revit.Exceptions.ArgumentException("Panel already exists: " + panelName);
            var panel = new RibbonPanel(panelName);
            panels.Add(panel);
            return panel;
        }

        public List<RibbonPanel> GetRibbonPanels() { return GetRibbonPanels(AddInsTab); }
        public List<RibbonPanel> GetRibbonPanels(string tabName)
        {
            List<RibbonPanel> panels;
            return tabs.TryGetValue(tabName, out panels) ? panels.ToList() : new List<RibbonPanel>();
        }

        /// <summary>Host-side: the tabs created so far.</summary>
        public IList<string> GetRibbonTabNames() { return tabs.Keys.ToList(); }
    }

    public class RibbonPanel
    {
        private readonly List<RibbonItem> items = new List<RibbonItem>();
        internal RibbonPanel(string name) { Name = name; Title = name; Visible = true; Enabled = true; }

        public string Name { get; private set; }
        public string Title { get; set; }
        public bool Visible { get; set; }
        public bool Enabled { get; set; }

        public RibbonItem AddItem(RibbonItemData itemData)
        {
            if (items.Any(i => i.Name == itemData.Name)) throw new Autodesk.Revit.Exceptions.ArgumentException("An item named " + itemData.Name + " already exists.");
            RibbonItem item = itemData.CreateItem();
            items.Add(item);
            return item;
        }

        public void AddSeparator() { }
        public IList<RibbonItem> GetItems() { return items.ToList(); }
    }

    public abstract class RibbonItemData
    {
        protected RibbonItemData(string name) { Name = name; }
        public string Name { get; private set; }
        public string ToolTip { get; set; }
        public string LongDescription { get; set; }
        internal abstract RibbonItem CreateItem();
    }

    public abstract class ButtonData : RibbonItemData
    {
        private object image, largeImage;
        protected ButtonData(string name, string text) : base(name) { Text = text; }
        public string Text { get; set; }
        public ImageSource Image { get { return (ImageSource)image; } set { image = value; } }
        public ImageSource LargeImage { get { return (ImageSource)largeImage; } set { largeImage = value; } }
        internal object ImageObject { get { return image; } }
        internal object LargeImageObject { get { return largeImage; } }
    }

    /// <summary>A button that runs the IExternalCommand className from the assembly file assemblyName.</summary>
    public class PushButtonData : ButtonData
    {
        public PushButtonData(string name, string text, string assemblyName, string className) : base(name, text)
        {
            AssemblyName = assemblyName; ClassName = className;
        }
        public string AssemblyName { get; set; }
        public string ClassName { get; set; }
        public string AvailabilityClassName { get; set; }

        internal override RibbonItem CreateItem()
        {
            return new PushButton(this);
        }
    }

    public abstract class RibbonItem
    {
        protected RibbonItem(RibbonItemData data) { Name = data.Name; ToolTip = data.ToolTip; Visible = true; Enabled = true; }
        public string Name { get; private set; }
        public string ItemText { get; set; }
        public string ToolTip { get; set; }
        public bool Visible { get; set; }
        public bool Enabled { get; set; }
    }

    public abstract class RibbonButton : RibbonItem
    {
        private object image, largeImage;
        protected RibbonButton(ButtonData data) : base(data)
        {
            ItemText = data.Text; image = data.ImageObject; largeImage = data.LargeImageObject;
        }
        // Kept as object so the host runs without WPF until an image is actually read.
        public ImageSource Image { get { return (ImageSource)image; } set { image = value; } }
        public ImageSource LargeImage { get { return (ImageSource)largeImage; } set { largeImage = value; } }
    }

    public class PushButton : RibbonButton
    {
        internal PushButton(PushButtonData data) : base(data)
        {
            AssemblyName = data.AssemblyName; ClassName = data.ClassName; AvailabilityClassName = data.AvailabilityClassName;
        }
        public string AssemblyName { get; set; }
        public string ClassName { get; set; }
        public string AvailabilityClassName { get; set; }
    }
}
