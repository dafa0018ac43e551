using System.Runtime.Versioning;
using System.Windows.Forms;
using System.ComponentModel.Design;

using Microsoft.Win32;
using Microsoft.Win32.SafeHandles;

using Python.Runtime;

using DorleVio;

using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.Exceptions;


namespace FenreTix
{
    /// <summary>
    /// Manual mode: Revit starts no transaction for this command.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    public class ExportToRad_IFC : IExternalCommand
    {        
        /// <summary>
        /// The Windows-only marker covers just Execute here, not the whole class.
        /// </summary>
        [SupportedOSPlatform("windows")]
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            string rootPath = ExportToRad.LocateEXE("lanvenex_initial.exe");

            ExportToRad.InitializePython(rootPath);

            // Access the application
            UIApplication uiapp = commandData.Application;

            // Access the UIDocument object (represents the current Revit document)
            UIDocument uidoc = uiapp.ActiveUIDocument;

            // Access the Application object
            Autodesk.Revit.ApplicationServices.Application app = uiapp.Application;

            // Access the Document object
            Document doc = uidoc.Document;

            // Access the current active view of the Revit document
            Autodesk.Revit.DB.View view = uiapp.ActiveUIDocument.ActiveView;

            // No transaction is opened, so the document is left unchanged.
            return Result.Succeeded;
        }
    }
}
