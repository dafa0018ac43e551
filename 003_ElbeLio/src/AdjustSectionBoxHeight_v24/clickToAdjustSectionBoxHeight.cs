/*
 * Runs a Revit command whose work is done by a Python module compiled into
 * AdjustSectionBoxHeight.dll. Execute gets a folder through ExportToRad and writes the Revit
 * version name to RevitVer.tmp in that folder. It then loads the DLL into a new IronPython engine
 * and calls the module's AdjustSectionBoxHeight function with the active UI document.
 */
using System;
using System.IO;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Microsoft.Scripting.Hosting;
using IronPython.Hosting;
using IronPython.Runtime;

namespace AdjustSectionBoxHeight_v24
{
    /// <summary>
    /// In Manual mode Revit opens no transaction around this command, so any model edits made
    /// inside the Python module need a transaction of their own.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    public class clickToAdjustSectionBoxHeight : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            string radAppLoc = ElbeLio.ExportToRad.LocateEXE("lanvenex_initial.exe");
            radAppLoc = ElbeLio.ExportToRad.TrimBinFolder(radAppLoc);           
            
            UIApplication uiApp = commandData.Application;
            UIDocument uiDoc = uiApp.ActiveUIDocument;
            Autodesk.Revit.ApplicationServices.Application app = uiApp.Application;
            Document revitDoc = uiDoc.Document;
            View activeView = uiApp.ActiveUIDocument.ActiveView;

            ScriptEngine adjustSectionBoxHeight;
            adjustSectionBoxHeight = Python.CreateEngine();
            using (StreamWriter sWriter = new StreamWriter(Path.Combine(radAppLoc, "RevitVer.tmp"))) { sWriter.WriteLine(revitDoc.Application.VersionName);}
            string iASBH = Path.Combine(radAppLoc, @"AdjustSectionBoxHeight.dll");
            adjustSectionBoxHeight.Runtime.LoadAssembly(System.Reflection.Assembly.LoadFile(iASBH));
            dynamic adjustSectionBoxHeightobject = Python.ImportModule(adjustSectionBoxHeight.Runtime, "AdjustSectionBoxHeight");
            // The call is dynamic, so a misnamed function fails only when this line runs, not at
            // compile time.
            adjustSectionBoxHeightobject.AdjustSectionBoxHeight(uiDoc);
            return Result.Succeeded;
        }
    }
}
