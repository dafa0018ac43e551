/*
 * Revit external command that finds the folder holding lanvenex_initial.exe, starts the embedded
 * Python runtime from that folder, and gathers the active application, document, view and
 * selection. It then builds an element collector for wall instances and reports success to Revit.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using Python.Runtime;
using DorleVio;
using System.Runtime.Versioning;

namespace AlreLio
{
    /// <summary>
    /// With manual transaction mode Revit opens no transaction for this command, so any model
    /// change made here would need its own.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [SupportedOSPlatform("windows")] 
    public class ImportToRevit_IFC : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            string rootPath = ExportToRad.LocateEXE("lanvenex_initial.exe");
            ExportToRad.InitializePython(rootPath);
            
            UIApplication uiapp = commandData.Application;
            UIDocument uidoc = uiapp.ActiveUIDocument;
            Autodesk.Revit.ApplicationServices.Application app = uiapp.Application;
            Document doc = uidoc.Document;
            View activeView = uiapp.ActiveUIDocument.ActiveView;
            Selection sel = uidoc.Selection;

            FilteredElementCollector collector = new FilteredElementCollector(doc);
            // Each chained filter narrows this same collector, so the foreach below enumerates
            // only elements that pass all three.
            collector.
                WhereElementIsNotElementType().
                OfCategory(BuiltInCategory.INVALID).
                OfClass(typeof(Wall));

            foreach (Element wall in collector)
            {
            }
            

            return Result.Succeeded;
        }
    }
	
}
