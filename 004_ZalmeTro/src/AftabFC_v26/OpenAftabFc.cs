/*
 * Revit external command that hands the active UI document to a Python module. It takes a base
 * folder from SysaFen.ExportToRad.LocateEXE and starts the embedded Python runtime with it. It
 * writes the Revit version name to RevitVer.tmp in that folder for the scripts. Then, holding the
 * GIL, it puts the Revit2Aftab folder on sys.path and calls RevitToAftabFc from the module of the
 * same name. Any exception inside the try shows a message box and returns Failed.
 */
using System;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using System.IO;
using Autodesk.Revit.Attributes;
using System.Runtime.Versioning;
using Python.Runtime;


namespace AftabFC_v26
{
    /// <summary>
    /// In Manual mode Revit opens no transaction for the command, so any model change has to run
    /// inside a transaction the Python code opens itself.
    /// </summary>
    [Autodesk.Revit.Attributes.Transaction(Autodesk.Revit.Attributes.TransactionMode.Manual)]
    [SupportedOSPlatform("windows")]
    public class OpenAftabFc : IExternalCommand
    {
        public Autodesk.Revit.UI.Result Execute(ExternalCommandData commandData, ref string message, Autodesk.Revit.DB.ElementSet elements)
        {

            string path = SysaFen.ExportToRad.LocateEXE("lanvenex_initial.exe");
            // Must run before Py.GIL below, because taking the GIL and importing modules need a
            // started runtime.
            SysaFen.ExportToRad.InitializePython(path);

            UIApplication uiApp = commandData.Application;
            UIDocument uidoc = uiApp.ActiveUIDocument;
            Autodesk.Revit.ApplicationServices.Application app = uiApp.Application;
            Autodesk.Revit.DB.Document doc = uidoc.Document;
            Autodesk.Revit.DB.View activeView = uiApp.ActiveUIDocument.ActiveView;

            // Get Revit version and write to file for Python scripts to read
            string revitVersion = doc.Application.VersionName;
            // This writer replaces any existing file. It sits outside the try, so a write failure
            // escapes without the message box.
            using (StreamWriter revitVerFile = new StreamWriter(Path.Combine(path, "RevitVer.tmp")))
            {
                revitVerFile.WriteLine(revitVersion);
            }

            try
            {
                using (Py.GIL())
                {
                    dynamic sys = Py.Import("sys");
                    String aftabPycFiles = path + "\\bin\\pycfiles\\" + "Revit2Aftab";

                    sys.path.append(aftabPycFiles);
                    dynamic aftabFc = Py.Import("RevitToAftabFc");

                    aftabFc.RevitToAftabFc(uidoc, path);

                    // Reached only when the call returns normally, so an exception leaves the
                    // folder on sys.path.
                    sys.path.remove(aftabPycFiles);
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
