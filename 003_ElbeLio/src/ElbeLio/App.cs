/*
 * Holds the application's helpers for finding a directory on the PATH, getting or creating its
 * ribbon panel, and shutting down.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Events;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Events;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.DB.Structure.StructuralSections;
using IronPython.Runtime;
using System.IO;
using System;
using IronPython.Hosting;
using Microsoft.Scripting.Hosting;

namespace ElbeLio
{
    partial class App: IExternalApplication
    {
        /// <summary>
        /// Splits PATH on semicolons and checks each entry first joined directly to the file name,
        /// then with a backslash between. An entry ending in a backslash matches the first test;
        /// one without matches the second. Returns the first entry that matches, or an empty string
        /// when none does.
        /// </summary>
        private string LocateEXE(string filename) 
        {
            foreach (var item in Environment.GetEnvironmentVariable("path").Split(';')) 
            {
                if (File.Exists(item + filename)) 
                {
                    return item;
                }
                if (File.Exists(item + "\\" + filename)) 
                {
                    return item;
                }
            }
            return string.Empty;
        }
       
        private void a_Idling(object sender, IdlingEventArgs e)
        {

        }

        /// <summary>
        /// Creating the tab and the panel may each throw, and every exception is swallowed, so the
        /// lookup below runs anyway. The lookup keeps the last panel in the tab named LanvenexRad
        /// and returns null if none exists.
        /// </summary>
        public RibbonPanel ribbonPanel(UIControlledApplication a)
        {
            string tab = "LanvenexSoft";
            RibbonPanel ribbonPanel = null;
            try
            {
                a.CreateRibbonTab(tab);
            }
            catch { }
            try
            {
                a.CreateRibbonPanel(tab, "LanvenexRad");
            }
            catch { }
            foreach (Autodesk.Revit.UI.RibbonPanel tmpRibbonPanel in a.GetRibbonPanels(tab))
            {
                if (tmpRibbonPanel.Name == "LanvenexRad")
                {
                    ribbonPanel = tmpRibbonPanel;
                }
            }

            return ribbonPanel;
        }
        public Autodesk.Revit.UI.Result OnShutdown(UIControlledApplication a)
        {
            return Autodesk.Revit.UI.Result.Succeeded;
        }
    }
}
