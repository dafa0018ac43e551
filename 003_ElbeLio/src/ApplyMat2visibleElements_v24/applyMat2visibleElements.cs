/*
 * Runs the ApplyMat2visibleElements Python module inside Revit against the active document and
 * view. The located folder is used three ways: it holds the RevitVer.tmp version note, the DLL is
 * loaded from it, and it is passed to the module as an argument. Each run builds a new IronPython
 * engine and imports the module into it.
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

namespace ApplyMat2visibleElements_v24
{
    [Transaction(TransactionMode.Manual)]
    public class ApplyMat2visibleElements : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            string radAppLoc = ElbeLio.ExportToRad.LocateEXE("lanvenex_initial.exe");
            // The value returned by TrimBinFolder is used unchanged as the base folder for every
            // path built below.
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

            ScriptEngine applyMat;
            applyMat = Python.CreateEngine();
            using (StreamWriter sWriter = new StreamWriter(Path.Combine(radAppLoc, "RevitVer.tmp"))) { sWriter.WriteLine(revitDoc.Application.VersionName);}
            string iMat = Path.Combine(radAppLoc, "ApplyMat2visibleElements.dll");
            // Assembly.LoadFile needs a fully qualified path, so this load works only if the
            // located folder is absolute.
            applyMat.Runtime.LoadAssembly(System.Reflection.Assembly.LoadFile(iMat));
            dynamic applyMatobject = Python.ImportModule(applyMat.Runtime, "ApplyMat2visibleElements");
            // The arguments are passed by position, so their order has to match the parameters of
            // the Python function.
            applyMatobject.applyMat2visibleElements(uiDoc, activeView, radAppLoc);
            return Result.Succeeded;
        }
    }
}
