/*
 * Revit external command that passes the active document to a Python module. It finds the folder
 * returned for lanvenex_initial.exe, starts Python from it and writes the Revit version name into
 * RevitVer.tmp in that folder. It then imports RevitToEvalglare from bin\pycfiles\Revit2Evalglare
 * under that folder and calls the function of the same name with the UIDocument and the folder
 * path. Exceptions inside the try become a message box and Result.Failed.
 */
using System;
using System.Windows.Forms;
using View = Autodesk.Revit.DB.View;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.Attributes;
using System.IO;
using System.Runtime.Versioning;
using Application = Autodesk.Revit.ApplicationServices.Application;

using SysaFen;
using Python.Runtime;

namespace AftabEvlaglare_v26
{
    /// <summary>
    /// In Manual mode Revit opens no transaction for this command, so any model change made on the
    /// Python side must start its own.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [SupportedOSPlatform("windows")]
    public class OpenEvlaglareGUI : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            // Call the LocateEXE method
            string aftabPath = ExportToRad.LocateEXE("lanvenex_initial.exe");

            // This has to run before Py.GIL() is taken below, because the Python calls depend on
            // it.
            ExportToRad.InitializePython(aftabPath);

            UIApplication uiapp = commandData.Application;
            UIDocument uidoc = uiapp.ActiveUIDocument;
            Autodesk.Revit.ApplicationServices.Application app = uiapp.Application;
            Document doc = uidoc.Document;
            View view = uiapp.ActiveUIDocument.ActiveView;

            // Write the Revit version to a file
            using (StreamWriter writer = new StreamWriter(Path.Combine(aftabPath, "RevitVer.tmp")))
            {
                writer.WriteLine(doc.Application.VersionName);
            }

            try
            {
                // Python objects may only be used while the GIL is held, so the import, the call
                // and the sys.path edits all stay inside this block.
                using (Py.GIL())
                {
                    dynamic sys = Py.Import("sys");

                    // Specify the path where your Python module is located
                    string pyPath = aftabPath + "\\bin\\pycfiles\\Revit2Evalglare";

                    sys.path.append(pyPath);

                    dynamic pythonScript = Py.Import("RevitToEvalglare");

                    // Call the Python function with uidoc and aftabPath as arguments
                    pythonScript.RevitToEvalglare(uidoc, aftabPath);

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
