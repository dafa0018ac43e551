/*
 * Revit external command that runs the shared Python start-up, builds a filtered query over the
 * document's non-type elements, iterates the result and returns success; it imports no Python
 * module and writes no file.
 */
using System.Collections.Generic;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using SysaFen;
using System.Runtime.Versioning;

namespace FendaVo
{
    /// <summary>
    /// In Manual transaction mode Revit opens no transaction around Execute, so any element edit
    /// inside the loop would need its own Transaction.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [SupportedOSPlatform("windows")]
    public class calPointsCreation_IFC : IExternalCommand

    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {

            // This path goes to InitializePython; the sibling commands also use it as the base
            // folder for their Python scripts and for RevitVer.tmp.
            string PathExe = ExportToRad.LocateEXE("lanvenex_initial.exe");


            ExportToRad.InitializePython(PathExe);

            var uiapp = commandData.Application;
            var uidoc = uiapp.ActiveUIDocument;
            var app = uiapp.Application;
            var doc = uidoc.Document;
            var activeView = uiapp.ActiveUIDocument.ActiveView;
            var selection = uidoc.Selection; // Get Current Selection


            var collector = new FilteredElementCollector(doc);
            ICollection<Element> list =
                collector.WhereElementIsNotElementType()
                         .OfCategory(BuiltInCategory.INVALID)
                         .OfClass(typeof(Wall))
                         .ToElements();
            foreach (var element in list)
            {
            }

            return Autodesk.Revit.UI.Result.Succeeded;

        }
    }
}
