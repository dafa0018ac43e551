/*
 * Opens the LanvenexRad_ToolBox Python module from LanvenexRad_ToolBox.dll through a new
 * IronPython engine. The Revit version name is written to RevitVer.tmp in the located folder
 * before the DLL is loaded.
 */
using System;
using System.IO;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Microsoft.Scripting.Hosting;
using IronPython.Hosting;
using IronPython.Runtime;

namespace ToolBox_v24
{
    [Transaction(TransactionMode.Manual)]
    public class OpenToolBox : IExternalCommand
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

            ScriptEngine LanvenexRadToolBox;
            LanvenexRadToolBox = Python.CreateEngine();
            using (StreamWriter sWriter = new StreamWriter(Path.Combine(radAppLoc, "RevitVer.tmp"))) { sWriter.WriteLine(revitDoc.Application.VersionName);}
            // Both this file name and the module name on the next line have to match the compiled
            // Python assembly.
            string iATools = Path.Combine(radAppLoc, @"LanvenexRad_ToolBox.dll");
            LanvenexRadToolBox.Runtime.LoadAssembly(System.Reflection.Assembly.LoadFile(iATools));
            dynamic LanvenexRadToolBoxobject = Python.ImportModule(LanvenexRadToolBox.Runtime, "LanvenexRad_ToolBox");
            // This entry point takes only the UI document and the folder, without the active view.
            LanvenexRadToolBoxobject.LanvenexRad_ToolBox(uiDoc, radAppLoc);
            return Result.Succeeded;
        }
    }
}
