/*
 * Revit external command that gets a base folder from SysaFen.ExportToRad.LocateEXE and starts the
 * embedded Python runtime with it. It then reads the active UI document, the document, the active
 * view and the selection, and reports Succeeded.
 */
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using System.Windows.Forms;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.Attributes;
using System.Runtime.Versioning;
using Microsoft.Win32;



namespace AftabImport_IFC_v26
{
    /// <summary>
    /// In Manual mode Revit opens no transaction around the command, so any later model edits must
    /// open their own.
    /// </summary>
    [Autodesk.Revit.Attributes.Transaction(Autodesk.Revit.Attributes.TransactionMode.Manual)]
    [SupportedOSPlatform("windows")]

    public class ImportToRevit_IFC : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            string path = SysaFen.ExportToRad.LocateEXE("lanvenex_initial.exe");
            SysaFen.ExportToRad.InitializePython(path);

            UIApplication uiApp = commandData.Application;
            UIDocument uidoc = uiApp.ActiveUIDocument;
            Autodesk.Revit.ApplicationServices.Application app = uiApp.Application;
            Autodesk.Revit.DB.Document doc = uidoc.Document;
            Autodesk.Revit.DB.View activeView = uiApp.ActiveUIDocument.ActiveView;

            Selection selection = uidoc.Selection;

            foreach (Element elem in new FilteredElementCollector(doc).WhereElementIsNotElementType().OfCategory(BuiltInCategory.INVALID).OfClass(typeof(Wall)))
            {
            }

            // Succeeded is returned on every path that gets here.
            return Result.Succeeded;
        }
    }
}
