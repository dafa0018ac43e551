/*
 * Hands the FloorByTopo command to an IronPython module shipped as FloorByTopo.dll. Execute reads
 * the active UI document and view from Revit and records Revit's version name in RevitVer.tmp
 * inside the located folder. It then imports the FloorByTopo module and calls its FloorByTopo
 * function with the document, the view and that folder.
 */
using System;
using System.IO;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using Microsoft.Scripting.Hosting;
using IronPython.Hosting;
using IronPython.Runtime;

namespace FloorByTopo_v24
{
    [Transaction(TransactionMode.Manual)]
    public class FloorByTopo : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            string radAppLoc = ElbeLio.ExportToRad.LocateEXE("lanvenex_initial.exe");
            // The result of TrimBinFolder becomes the folder used for both the DLL path and
            // RevitVer.tmp below.
            radAppLoc = ElbeLio.ExportToRad.TrimBinFolder(radAppLoc); 
            
            UIApplication uiApp = commandData.Application;
            UIDocument uiDoc = uiApp.ActiveUIDocument;
            Autodesk.Revit.ApplicationServices.Application app = uiApp.Application;
            Document revitDoc = uiDoc.Document;
            View activeView = uiApp.ActiveUIDocument.ActiveView;
            Selection sel = uiDoc.Selection;            

            FilteredElementCollector collector = new FilteredElementCollector(revitDoc);
            collector = collector.WhereElementIsNotElementType().OfCategory(BuiltInCategory.INVALID).OfClass(typeof(Wall));
            foreach (Element e in collector)
            {
            }

            ScriptEngine FbyT;
            // A new engine is created on each click. The DLL must be loaded into this engine's
            // runtime before ImportModule can find the module.
            FbyT = Python.CreateEngine();
            using (StreamWriter sWriter = new StreamWriter(Path.Combine(radAppLoc, "RevitVer.tmp"))) { sWriter.WriteLine(revitDoc.Application.VersionName);}
            string iFbyT = Path.Combine(radAppLoc, "FloorByTopo.dll");
            FbyT.Runtime.LoadAssembly(System.Reflection.Assembly.LoadFile(iFbyT));
            dynamic FbyTobject = Python.ImportModule(FbyT.Runtime, "FloorByTopo");
            FbyTobject.FloorByTopo(uiDoc, activeView, radAppLoc);
            return Result.Succeeded;
        }
    }
}
