/*
 * Revit external command that calls ExportToRad.InitializePython with the path LocateEXE returns
 * for lanvenex_initial.exe, reads the active application, document and view, and then reports
 * success to Revit without changing the model.
 */
using System.Runtime.Versioning;
using System.Windows.Forms;
using View = Autodesk.Revit.DB.View;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using SysaFen;

namespace CybeTra
{
    /// <summary>
    /// Manual mode means Revit opens no transaction around this command, so any model change made
    /// here would need its own Transaction.
    /// </summary>
    [Autodesk.Revit.Attributes.Transaction(Autodesk.Revit.Attributes.TransactionMode.Manual)]
    public class ExportToRad_IFC : IExternalCommand
    {
        [SupportedOSPlatform("windows")]
        public Autodesk.Revit.UI.Result Execute(
          ExternalCommandData commandData,
          ref string message,
          ElementSet elements)
        {
            ExportToRad.InitializePython(ExportToRad.LocateEXE("lanvenex_initial.exe"));
            UIApplication uiapp = commandData.Application;
            UIDocument uidoc = uiapp.ActiveUIDocument;
            Autodesk.Revit.ApplicationServices.Application application = uiapp.Application;
            Document document = uidoc.Document;
            View activeView = uiapp.ActiveUIDocument.ActiveView;
            return Autodesk.Revit.UI.Result.Succeeded;
        }
    }
}
