/*
 * Opens the outer-shell tool by calling createOuterShell from createOuterShell.dll through
 * IronPython. The Revit version name is first written to RevitVer.tmp in the located folder. The
 * DLL is then loaded, and its module is imported by name and called with the UI document, the
 * active view and the folder.
 */
using System;
using System.IO;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Microsoft.Scripting.Hosting;
using IronPython.Hosting;
using IronPython.Runtime;

namespace CreateOuterShell_v24
{
    /// <summary>
    /// Revit opens no automatic transaction around Execute, so the Python code must manage any
    /// transaction it needs.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    public class clickToCreateOuterShellPage : IExternalCommand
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

            ScriptEngine outerShell;
            outerShell = Python.CreateEngine();
            using (StreamWriter sWriter = new StreamWriter(Path.Combine(radAppLoc, "RevitVer.tmp"))) { sWriter.WriteLine(revitDoc.Application.VersionName);}
            string ios = Path.Combine(radAppLoc, @"createOuterShell.dll");
            outerShell.Runtime.LoadAssembly(System.Reflection.Assembly.LoadFile(ios));
            // This module name must match one compiled into the loaded DLL. It also has the same
            // lowercase spelling as the function called on the next line.
            dynamic outerShellobject = Python.ImportModule(outerShell.Runtime, "createOuterShell");
            outerShellobject.createOuterShell(uiDoc, activeView, radAppLoc);
            return Result.Succeeded;
        }
    }
}
