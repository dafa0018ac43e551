/*
 * Runs a Python script from a Revit external command. It gets a directory from
 * ExportToRad.LocateEXE and starts Python with it through ExportToRad.InitializePython. It writes
 * the Revit version name into RevitVer.tmp in that directory. Then, under the Python GIL, it puts
 * the addLuminaire2Revit folder on sys.path, imports CreateLightFamily and calls its function with
 * the UI document, active view and directory.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using SysaFen;
using System.Runtime.Versioning;
using Python.Runtime;


namespace CreateLightFamily_v26
{
    [Transaction(TransactionMode.Manual)]
    [SupportedOSPlatform("windows")]
    public class CreateLightFamily : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            // Locate the directory
            string LanvenexDir = ExportToRad.LocateEXE("lanvenex_initial.exe");

            // Initialize Python
            ExportToRad.InitializePython(LanvenexDir);

            UIApplication uiApp = commandData.Application;
            UIDocument uiDoc = uiApp.ActiveUIDocument;
            Autodesk.Revit.ApplicationServices.Application app = uiApp.Application;
            Document doc = uiDoc.Document;
            Autodesk.Revit.DB.View activeView = uiApp.ActiveUIDocument.ActiveView;

            string revitVer = doc.Application.VersionName;

            // StreamWriter given a path creates or truncates the file, so each run leaves only the
            // current version name; the using block closes the file before any Python code starts.
            String file = Path.Combine(LanvenexDir, "RevitVer.tmp");
            using (StreamWriter outputFile = new StreamWriter(file))
            {
                outputFile.WriteLine(revitVer);
            }
          

            // Only the Python steps sit in this try, so failures in locating the directory,
            // starting Python or writing the file reach Revit without the dialog.
            try
            {
                // Acquire GIL and execute the script
                using (Py.GIL())
                {
                    dynamic sys = Py.Import("sys");
                    string pyloc = LanvenexDir + "\\bin\\pycfiles\\addLuminaire2Revit";
                    sys.path.append(pyloc);

                    // Import the CreateLightFamily script
                    dynamic script = Py.Import("CreateLightFamily");
                    script.CreateLightFamily(uiDoc, activeView, LanvenexDir);
                    // This line runs only when the script call returns normally; if the call
                    // throws, the folder stays on sys.path.
                    sys.path.remove(pyloc);
                }

                return Result.Succeeded;
            }
            catch (Exception ex)
            {
                // Handle any exceptions and show an error message
                System.Windows.Forms.MessageBox.Show("An error occurred: " + ex.Message, "Error");
                // The message parameter is left unset, so Revit gets just the Failed status and
                // the details appear only in the dialog.
                return Result.Failed;
            }
        }
    }
}
