/*
 * Runs the iesImport Python module, compiled into iesImport.dll, against the active Revit document
 * and view. The command resolves the folder and writes the Revit version name to RevitVer.tmp. It
 * then loads the DLL into a new IronPython engine and calls iesImport with the active UI document,
 * the active view and the folder.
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

namespace ImportIESFileToLightFamily_v24
{
    /// <summary>
    /// The attribute still applies to the class below despite the blank line. Manual mode means the
    /// module has to open its own transactions to change the model.
    /// </summary>
    [Transaction(TransactionMode.Manual)]

    public class ImportIESFileToLightFamily : IExternalCommand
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
            Selection sel = uiDoc.Selection;            

            FilteredElementCollector collector = new FilteredElementCollector(revitDoc);
            collector = collector.WhereElementIsNotElementType().OfCategory(BuiltInCategory.INVALID).OfClass(typeof(Wall));
            foreach (Element e in collector)
            {
            }
            ScriptEngine IESimporter;
            IESimporter = Python.CreateEngine();
            using (StreamWriter sWriter = new StreamWriter(Path.Combine(radAppLoc, "RevitVer.tmp"))) { sWriter.WriteLine(revitDoc.Application.VersionName); }
            // The DLL and module here are named iesImport rather than after the class, so both
            // strings must match what the DLL actually contains.
            string iIESF = Path.Combine(radAppLoc, "iesImport.dll");
            IESimporter.Runtime.LoadAssembly(System.Reflection.Assembly.LoadFile(iIESF));
            dynamic iesImport = Python.ImportModule(IESimporter.Runtime, "iesImport");
            iesImport.iesImport(uiDoc, activeView, radAppLoc);
            return Result.Succeeded;
        }
    }
}
