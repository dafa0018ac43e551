/*
 * Revit command that finds the install root through ExportToRad.LocateEXE, initializes Python from
 * it, and collects the active UI document, application, document, active view and selection. It
 * then returns Succeeded. It imports no Python module and writes no files.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.ApplicationServices;
using DorleVio;
using System.Runtime.Versioning;
using Microsoft.Win32;
using System.Windows.Forms;
using Autodesk.Revit.Exceptions;
using System.Configuration.Assemblies;
using System.ComponentModel.Design;
using Python.Runtime;

namespace QuateTix
{
    /// <summary>
    /// Manual transaction mode means Revit starts no transaction around Execute.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [SupportedOSPlatform("windows")]
    public class calPointsCreation_IFC : IExternalCommand
    {
        
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            // Any exception from this helper or from InitializePython propagates out of Execute,
            // because nothing here catches it.
            string rootPath = DorleVio.ExportToRad.LocateEXE("lanvenex_initial.exe");

            DorleVio.ExportToRad.InitializePython(rootPath);

            UIApplication uiapp = commandData.Application;

            // Access the UIDocument object (represents the current Revit document)
            UIDocument uidoc = uiapp.ActiveUIDocument;

            // Access the Application object
            Autodesk.Revit.ApplicationServices.Application app = uiapp.Application;

            // Access the Document object
            Document doc = uidoc.Document;

            // Access the current active view of the Revit document
            Autodesk.Revit.DB.View view = uiapp.ActiveUIDocument.ActiveView;

            // Access the Selection object
            Selection selection = uidoc.Selection;

            FilteredElementCollector collector = new FilteredElementCollector(doc)
                .WhereElementIsNotElementType()
                .OfCategory(BuiltInCategory.INVALID)
                .OfClass(typeof(Wall));

            foreach (Element e in collector)
            {
            }

            // Succeeded is returned whenever the helper calls above complete without throwing.
            return Result.Succeeded;
        }
    }
}
