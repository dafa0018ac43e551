// Stand-in for Revit's user-interface API (RevitAPIUI.dll): external applications and commands,
// the ribbon and the task dialog, with only the members that the add-ins and the stand-in host use.
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace Autodesk.Revit.UI
{
    public enum Result { Failed = -1, Succeeded = 0 }

    public interface IExternalApplication
    {
        Result OnStartup(UIControlledApplication application);
        Result OnShutdown(UIControlledApplication application);
    }

    public interface IExternalCommand
    {
        Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements);
    }

    public interface IExternalCommandAvailability
    {
        bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories);
    }

    public class UIDocument
    {
        public UIDocument(Document document) { Document = document; }
        public Document Document { get; }
        public View ActiveView { get { return Document.ActiveView; } }
        public Autodesk.Revit.UI.Selection.Selection Selection { get; } = new Autodesk.Revit.UI.Selection.Selection();
    }

    public class UIApplication
    {
        public UIApplication(UIDocument activeUIDocument) { ActiveUIDocument = activeUIDocument; }
        public UIDocument ActiveUIDocument { get; }
        /// <summary>
        /// Here this goes through the active document and throws when ActiveUIDocument is null,
        /// whereas in Revit the application is available even with no document open.
        /// </summary>
        public Autodesk.Revit.ApplicationServices.Application Application { get { return ActiveUIDocument.Document.Application; } }
    }

    public class ExternalCommandData
    {
        public ExternalCommandData(UIApplication application) { Application = application; }
        public UIApplication Application { get; }
    }

    public class UIControlledApplication
    {
        private readonly Dictionary<string, List<RibbonPanel>> tabs = new Dictionary<string, List<RibbonPanel>>();

        public event EventHandler<Autodesk.Revit.UI.Events.IdlingEventArgs> Idling;
        public event EventHandler<Autodesk.Revit.UI.Events.ApplicationClosingEventArgs> ApplicationClosing;

        public IEnumerable<string> TabNames { get { return tabs.Keys; } }

        public void CreateRibbonTab(string tabName)
        {
            if (tabs.ContainsKey(tabName))
                throw new ArgumentException("A tab with the name " + tabName + " already exists.");
            tabs[tabName] = new List<RibbonPanel>();
        }

        public RibbonPanel CreateRibbonPanel(string tabName, string panelName)
        {
            List<RibbonPanel> panels = GetRibbonPanels(tabName);
            if (panels.Exists(p => p.Name == panelName))
                throw new ArgumentException("A panel with the name " + panelName + " already exists in the tab " + tabName + ".");
            RibbonPanel panel = new RibbonPanel(panelName);
            panels.Add(panel);
            return panel;
        }

        public List<RibbonPanel> GetRibbonPanels(string tabName)
        {
            if (!tabs.ContainsKey(tabName))
                throw new ArgumentException("There is no tab with the name " + tabName + ".");
            return tabs[tabName];
        }

        /// <summary>
        /// Revit raises Idling itself, repeatedly; in this stub it fires only when the host calls
        /// this method.
        /// </summary>
        public void RaiseIdling(UIApplication application)
        {
            Idling?.Invoke(application, new Autodesk.Revit.UI.Events.IdlingEventArgs());
        }

        /// <summary>
        /// Likewise, ApplicationClosing fires here only on this call, not when Revit shuts down.
        /// </summary>
        public void RaiseApplicationClosing()
        {
            ApplicationClosing?.Invoke(this, new Autodesk.Revit.UI.Events.ApplicationClosingEventArgs());
        }
    }

    public abstract class RibbonItemData
    {
        protected RibbonItemData(string name, string text) { Name = name; Text = text; }
        public string Name { get; }
        public string Text { get; }
    }

    public class PushButtonData : RibbonItemData
    {
        public PushButtonData(string name, string text, string assemblyName, string className) : base(name, text)
        {
            AssemblyName = assemblyName;
            ClassName = className;
        }
        public string AssemblyName { get; }
        public string ClassName { get; }
        public string AvailabilityClassName { get; set; }
    }

    public class SplitButtonData : RibbonItemData
    {
        public SplitButtonData(string name, string text) : base(name, text) { }
    }

    public abstract class RibbonItem
    {
        protected RibbonItem(RibbonItemData data) { Name = data.Name; ItemText = data.Text; }
        public string Name { get; }
        public string ItemText { get; }
        public string ToolTip { get; set; }
        public string LongDescription { get; set; }
        // Revit types the images ImageSource; kept as object so that no WPF type is needed to load this class.
        public object Image { get; set; }
        public object LargeImage { get; set; }
        public object ToolTipImage { get; set; }
        /// <summary>
        /// Does nothing here, whereas in Revit it attaches the help that F1 opens for the item.
        /// </summary>
        public void SetContextualHelp(ContextualHelp help) { }
    }

    public class PushButton : RibbonItem
    {
        public PushButton(PushButtonData data) : base(data) { Data = data; }
        public PushButtonData Data { get; }
    }

    public class SplitButton : RibbonItem
    {
        public SplitButton(SplitButtonData data) : base(data) { }
        public List<PushButton> Items { get; } = new List<PushButton>();

        public PushButton AddPushButton(PushButtonData data)
        {
            PushButton button = new PushButton(data);
            Items.Add(button);
            return button;
        }
    }

    public class RibbonPanel
    {
        public RibbonPanel(string name) { Name = name; }
        public string Name { get; }
        public List<RibbonItem> Items { get; } = new List<RibbonItem>();

        public RibbonItem AddItem(RibbonItemData data)
        {
            RibbonItem item;
            if (data is SplitButtonData)
                item = new SplitButton((SplitButtonData)data);
            else
                item = new PushButton((PushButtonData)data);
            Items.Add(item);
            return item;
        }
    }

    public enum ContextualHelpType { Url }

    public class ContextualHelp
    {
        /// <summary>
        /// Both arguments are discarded here, unlike Revit, where they define the help target.
        /// </summary>
        public ContextualHelp(ContextualHelpType type, string path) { }
    }

    public static class TaskDialog
    {
        // Revit shows a dialog; the stand-in writes the title and text to the console.
        public static Result Show(string title, string mainInstruction)
        {
            Console.WriteLine("[TaskDialog] " + title + ": " + mainInstruction);
            return Result.Succeeded;
        }
    }
}

namespace Autodesk.Revit.UI.Events
{
    public class IdlingEventArgs : EventArgs { }
    public class ApplicationClosingEventArgs : EventArgs { }
}

namespace Autodesk.Revit.UI.Selection
{
    public class Selection { }
}
