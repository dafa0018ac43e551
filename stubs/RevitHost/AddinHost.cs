// Stand-in for Revit as the program that loads add-ins. It does Revit's part and no more: reads an add-in's
// .addin manifest, loads the assembly, creates the application class and calls OnStartup, raises Idling once,
// clicks ribbon buttons (availability class first, then the command's Execute), and at the end raises
// ApplicationClosing and calls OnShutdown.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace RevitHost
{
    public class AddinHost
    {
        public Assembly Assembly { get; private set; }
        public IExternalApplication Application { get; private set; }
        public UIControlledApplication ControlledApplication { get; } = new UIControlledApplication();

        // Reads the manifest's AddIn of Type "Application", loads its assembly and creates its FullClassName.
        public static AddinHost Load(string manifestPath)
        {
            XElement addin = XDocument.Load(manifestPath).Root.Elements("AddIn")
                .First(e => (string)e.Attribute("Type") == "Application");
            string assemblyPath = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(manifestPath)), (string)addin.Element("Assembly"));
            AddinHost host = new AddinHost();
            host.Assembly = Assembly.LoadFrom(assemblyPath);
            Type appType = host.Assembly.GetType((string)addin.Element("FullClassName"), true);
            host.Application = (IExternalApplication)Activator.CreateInstance(appType, true);
            return host;
        }

        // The document that Revit has open: a project or family document with a 3D or plan view active.
        public static UIApplication OpenDocument(string title, bool family, bool view3D, string versionName)
        {
            View view = view3D ? new View3D("{3D}") : new View("Level 1");
            Document document = new Document(title, family, new Application(versionName), view);
            return new UIApplication(new UIDocument(document));
        }

        public Result Startup()
        {
            return Application.OnStartup(ControlledApplication);
        }

        public IEnumerable<PushButton> Buttons()
        {
            foreach (string tab in ControlledApplication.TabNames)
                foreach (RibbonPanel panel in ControlledApplication.GetRibbonPanels(tab))
                    foreach (RibbonItem item in panel.Items)
                    {
                        if (item is SplitButton)
                            foreach (PushButton button in ((SplitButton)item).Items)
                                yield return button;
                        else
                            yield return (PushButton)item;
                    }
        }

        public void PrintRibbon(TextWriter output)
        {
            foreach (string tab in ControlledApplication.TabNames)
                foreach (RibbonPanel panel in ControlledApplication.GetRibbonPanels(tab))
                {
                    output.WriteLine("Tab " + tab + ", panel " + panel.Name);
                    foreach (RibbonItem item in panel.Items)
                    {
                        if (item is SplitButton)
                        {
                            output.WriteLine("  split " + item.Name + " \"" + item.ItemText + "\"");
                            foreach (PushButton button in ((SplitButton)item).Items)
                                output.WriteLine("    " + Describe(button.Data));
                        }
                        else
                            output.WriteLine("  " + Describe(((PushButton)item).Data));
                    }
                }
        }

        private static string Describe(PushButtonData data)
        {
            return "button " + data.Name + " \"" + data.Text + "\" -> " + data.ClassName + " [" + data.AvailabilityClassName + "]";
        }

        // A click: the availability class (if any) is asked first; a button it refuses is disabled and does not run.
        // Returns "disabled", the command's Result, or "failed: " and the exception that came out of Execute.
        public string Click(string className, string availabilityClassName, UIApplication uiApplication)
        {
            if (!string.IsNullOrEmpty(availabilityClassName))
            {
                IExternalCommandAvailability availability = (IExternalCommandAvailability)Activator.CreateInstance(Assembly.GetType(availabilityClassName, true), true);
                if (!availability.IsCommandAvailable(uiApplication, new CategorySet()))
                    return "disabled";
            }
            IExternalCommand command = (IExternalCommand)Activator.CreateInstance(Assembly.GetType(className, true), true);
            string message = "";
            try
            {
                Result result = command.Execute(new ExternalCommandData(uiApplication), ref message, new ElementSet());
                return message.Length > 0 ? result + " (" + message + ")" : result.ToString();
            }
            catch (Exception ex)
            {
                return "failed: " + ex;
            }
        }

        public Result Shutdown()
        {
            ControlledApplication.RaiseApplicationClosing();
            return Application.OnShutdown(ControlledApplication);
        }
    }
}
