/*
 * Holds part of the Revit application class: it finds files on PATH, creates or looks up the
 * ribbon tab and panel, and ends the embedded Python engine when Revit shuts down. The idling and
 * closing handlers do nothing.
 */
using System;
using Autodesk.Revit.UI;
using Autodesk.Revit.Exceptions;

using System.Windows.Media.Imaging;  // For image adding 
using System.Reflection;             // For putting the image in a dll 



using System.Threading.Tasks;

using Python.Runtime;

namespace ZalmeTro
{
    partial class App : IExternalApplication
    {
        /// <summary>
        /// Unlike the SysaFen version, this returns the matching PATH entry itself, without
        /// removing a trailing "\bin".
        /// </summary>
        string LocateEXE(string filename)
        {
            string[] paths = Environment.GetEnvironmentVariable("path").Split(';');

            foreach (string path in paths)
            {
                if (System.IO.File.Exists(path + filename))
                    return path;
                if (System.IO.File.Exists(path + "\\" + filename))
                    return path;
            }

            return string.Empty;
        }



        void a_Idling(object sender, Autodesk.Revit.UI.Events.IdlingEventArgs e)
        {
            return;
        }

        void a_ApplicationClosing(object sender, Autodesk.Revit.UI.Events.ApplicationClosingEventArgs e)
        {
        }


       
        /// <summary>
        /// Creating a tab or panel that already exists throws, and the empty catches let repeat
        /// calls find the existing panel. The result is null if no panel named "LanvenexRad" is
        /// found.
        /// </summary>
        public RibbonPanel ribbonPanel(UIControlledApplication application)
        {
            //Tab name
            string tab = "DalmeRex";

            RibbonPanel ribbonPanel = null;


            // Create a custom ribbon tab
            try { application.CreateRibbonTab(tab); } //tab name
            catch { }

            //Create ribbon panel 

            try { application.CreateRibbonPanel(tab, "LanvenexRad"); }
            catch { }

            // Find the panel
            foreach (RibbonPanel pan in application.GetRibbonPanels(tab))
            {
                // If several panels share the name, the last one wins.
                if (pan.Name == "LanvenexRad")
                {
                    ribbonPanel = pan;
                }
            }
            
            return ribbonPanel;

        }

        public Result OnShutdown(UIControlledApplication application)
        {
            try
            {
                // The shutdown runs on a pool task that isn't awaited, so Succeeded is returned at
                // once. An exception thrown inside the task never reaches the catch below.
                Task.Run(() =>
                {
                    if (PythonEngine.IsInitialized)
                    {
                        PythonEngine.Shutdown();
                    }
                    return;
                });

                return Result.Succeeded;
            }
            catch (Exception e)
            {
                TaskDialog.Show("Error", e.Message);
                return Result.Failed;
            }
        }

    }
}
