// Command line of the stand-in Revit:
//   RevitHost <manifest.addin> [--title T] [--family] [--plan] [--version V] [button | Command.Class[:Availability.Class]] ...
// A button is named as its PushButtonData names it; where OnStartup can't run here, a command's full class name
// (and its availability class after ':') stands in place of a button.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.UI;

namespace RevitHost
{
    /// <summary>
    /// Raises Idling only once, where Revit raises it repeatedly, and turns an exception from
    /// OnStartup or a command into a printed line, where Revit shows an error dialog; after
    /// OnStartup fails, commands still run by class name, and the exit code is 1 when any click
    /// failed or returned Failed.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.Error.WriteLine("usage: RevitHost <manifest.addin> [--title T] [--family] [--plan] [--version V] [button | Command.Class[:Availability.Class]] ...");
                return 2;
            }
            string title = "Project1", version = "Autodesk Revit";
            bool family = false, view3D = true;
            List<string> clicks = new List<string>();
            for (int i = 1; i < args.Length; i++)
            {
                if (args[i] == "--title") title = args[++i];
                else if (args[i] == "--version") version = args[++i];
                else if (args[i] == "--family") family = true;
                else if (args[i] == "--plan") view3D = false;
                else clicks.Add(args[i]);
            }

            AddinHost host = AddinHost.Load(args[0]);
            UIApplication uiApplication = AddinHost.OpenDocument(title, family, view3D, version);
            Console.WriteLine("Document \"" + title + "\" (" + (family ? "family" : "project") + ", active view " + uiApplication.ActiveUIDocument.ActiveView.Name + ", " + version + ")");
            bool started = false;
            try
            {
                Console.WriteLine("OnStartup: " + host.Startup());
                started = true;
                host.PrintRibbon(Console.Out);
            }
            catch (Exception ex)
            {
                Console.WriteLine("OnStartup can't run here (" + ex.GetType().Name + ": " + ex.Message + "); commands are taken by class name.");
            }
            host.ControlledApplication.RaiseIdling(uiApplication);

            int failures = 0;
            foreach (string click in clicks)
            {
                PushButton button = started ? host.Buttons().FirstOrDefault(b => b.Name == click) : null;
                string className = button != null ? button.Data.ClassName : click.Split(':')[0];
                string availability = button != null ? button.Data.AvailabilityClassName : (click.Contains(':') ? click.Split(':')[1] : null);
                string result;
                try
                {
                    result = host.Click(className, availability, uiApplication);
                }
                catch (Exception ex)
                {
                    result = "failed: " + ex.Message;
                }
                if (result.StartsWith("failed") || result == Result.Failed.ToString()) failures++;
                Console.WriteLine(click + ": " + result);
            }

            Console.WriteLine("OnShutdown: " + host.Shutdown());
            return failures == 0 ? 0 : 1;
        }
    }
}
