/*
 * Revit external command that finds the folder returned for lanvenex_initial.exe, starts Python
 * from it and reads the active document and view. It then reports success without calling any
 * Python module.
 */
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.Attributes;
using System.Runtime.Versioning;
using Application = Autodesk.Revit.ApplicationServices.Application;

using SysaFen;
using Python.Runtime;

namespace FindMat_IFC_v26
{
    /// <summary>
    /// In Manual mode Revit opens no transaction, so any model edit added here would have to start
    /// its own.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [SupportedOSPlatform("windows")]
    public class ClickToFindMat_IFC : IExternalCommand
    {
        public Result Execute(
          ExternalCommandData commandData,
          ref string message,
          ElementSet elements)
        {
            string aftabPath = ExportToRad.LocateEXE("lanvenex_initial.exe");

            ExportToRad.InitializePython(aftabPath);
            UIApplication uiapp = commandData.Application;
            UIDocument uidoc = uiapp.ActiveUIDocument;
            Autodesk.Revit.ApplicationServices.Application app = uiapp.Application;
            Document doc = uidoc.Document;
            View view = uiapp.ActiveUIDocument.ActiveView;

            return Result.Succeeded;

        }
    }
}
