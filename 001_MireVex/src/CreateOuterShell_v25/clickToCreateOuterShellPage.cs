/*
 * Runs the createOuterShell Python script on the active Revit document. Execute locates the
 * installation root, starts Python from it and writes Revit's version name to RevitVer.tmp there.
 * Under the interpreter lock it imports createOuterShell from bin\pycfiles\createOuterShell and
 * calls it with the UI document, the active view and the root. Exceptions in the Python step are
 * shown in a message box and give Result.Failed.
 */
using DorleVio;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System;
using System.IO;
using System.Runtime.Versioning;
using System.Windows.Forms;

namespace CreateOuterShell_v25
{
    /// <summary>
    /// With TransactionMode.Manual, Revit opens no transaction for this command, so any model
    /// change the script makes has to run inside a transaction the script opens itself.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [SupportedOSPlatform("windows")]
    public class clickToCreateOuterShellPage : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            string rootPath = ExportToRad.LocateEXE("lanvenex_initial.exe");
            ExportToRad.InitializePython(rootPath);

            UIApplication uiApp = commandData.Application;
            UIDocument uiDoc = uiApp.ActiveUIDocument;
            Autodesk.Revit.ApplicationServices.Application app = uiApp.Application;
            Autodesk.Revit.DB.Document doc = uiDoc.Document;
            Autodesk.Revit.DB.View view = uiApp.ActiveUIDocument.ActiveView;

            using (var writer = new System.IO.StreamWriter(System.IO.Path.Combine(rootPath, "RevitVer.tmp")))
            {
                writer.WriteLine(doc.Application.VersionName);
            }

            try
            {
                using (Python.Runtime.Py.GIL())
                {
                    dynamic sys = Python.Runtime.Py.Import("sys");
                    string scriptFolder = rootPath + @"\bin\pycfiles\createOuterShell";

                    sys.path.append(scriptFolder);

                    dynamic scriptModule = Python.Runtime.Py.Import("createOuterShell");
                    scriptModule.createOuterShell(uiDoc, view, rootPath);

                    // Cleanup: Remove the module's path from sys.path
                    sys.path.remove(scriptFolder);
                }

                return Result.Succeeded;
            }
            catch (Exception ex)
            {
                MessageBox.Show("An error occurred: " + ex.Message, "Error");
                return Result.Failed;
            }
        }
    }

}
