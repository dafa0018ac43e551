/*
 * Revit external command that runs the Revit2updateView Python function on the active document. It
 * finds the folder returned for lanvenex_initial.exe, starts Python from it and records the Revit
 * version name in RevitVer.tmp there. It imports the module from bin\pycfiles\Revit2UpdateView
 * under that folder, which is on sys.path only for the import and the call. Exceptions inside the
 * try become a message box and Result.Failed.
 */
using System;
using System.Linq;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.Attributes;
using System.IO;
using System.Runtime.Versioning;

using SysaFen;
using Python.Runtime;
using System.Windows.Forms;
using View = Autodesk.Revit.DB.View;

namespace ViewUpdate_v26
{
    [Transaction(TransactionMode.Manual)]
    [SupportedOSPlatform("windows")]
    public class ClickToViewUpdatePage : IExternalCommand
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

            // Write the Revit version to a file
            using (StreamWriter writer = new StreamWriter(Path.Combine(aftabPath, "RevitVer.tmp")))
            {
                // The file is written before the try, so a write failure here skips the message
                // box handler and goes to Revit instead.
                writer.WriteLine(doc.Application.VersionName);
            }

            try
            {
                // Python objects may only be used while the GIL is held, so the import, the call
                // and the sys.path edits all stay inside this block.
                using (Py.GIL())
                {
                    dynamic sys = Py.Import("sys");

                    // python file path
                    string pyPath = aftabPath + "\\bin\\pycfiles\\Revit2UpdateView";

                    // Add the path to sys.path
                    sys.path.append(pyPath);

                    // Import the Python module
                    dynamic pythonScript = Py.Import("Revit2updateView");

                    // Call the Python function with uidoc and aftabPath as arguments
                    pythonScript.Revit2updateView(uidoc, aftabPath);

                    // Remove the path from sys.path
                    sys.path.remove(pyPath);
                }
                return Result.Succeeded;
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("An error occurred: " + ex.Message, "Error");
                return Result.Failed;
            }
        }
    }
}
