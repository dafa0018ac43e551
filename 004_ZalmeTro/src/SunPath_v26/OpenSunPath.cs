/*
 * Revit external command that writes the Revit version name into RevitVer.tmp under the install
 * root, then calls the Revit2LanvenexSunPath function through Python.NET. The order is: find the
 * root, start Python, write the version file, and then, while holding the GIL, add the script
 * folder to sys.path, import the module of the same name, call it and remove the folder again. Any
 * exception from the Python step ends in a message box and a Failed result.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Events;
using Python.Runtime;
using System;
using System.IO;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Resources;
using System.Runtime.Versioning;
using System.Windows;
using System.Windows.Forms;
using FormsWindow = System.Windows.Forms.IWin32Window;

namespace SunPath_v26
{
    [Transaction(TransactionMode.Manual)]
    [System.Runtime.Versioning.SupportedOSPlatform("windows")]
    public class OpenSunPath : IExternalCommand
    {
        public Autodesk.Revit.UI.Result Execute(ExternalCommandData commandData, ref string message, Autodesk.Revit.DB.ElementSet elements)
        {
            string rootPath = SysaFen.ExportToRad.LocateEXE("lanvenex_initial.exe");
            // Initialize Python engine
            SysaFen.ExportToRad.InitializePython(rootPath);

            // Get the Revit document and active view
            UIApplication uiApp = commandData.Application;
            UIDocument uiDoc = uiApp.ActiveUIDocument;
            Autodesk.Revit.ApplicationServices.Application app = uiApp.Application;

            Document doc = uiDoc.Document;
            Autodesk.Revit.DB.View activeView = uiApp.ActiveUIDocument.ActiveView;


            // The file is overwritten on each run and closed before the script starts, so the
            // script sees this session's version.
            using (var writer = new StreamWriter(Path.Combine(rootPath, "RevitVer.tmp")))
            {
                writer.WriteLine(app.VersionName);
            }

            try
            {
                using (Py.GIL())
                {
                    // Add the script folder to the sys.path
                    dynamic sys = Py.Import("sys");
                    // The folder and the module share the same name, so the import below resolves
                    // from this folder once it is on sys.path.
                    string scriptFolder = $@"{rootPath}\bin\pycfiles\Revit2LanvenexSunPath";
                    sys.path.append(scriptFolder);

                    // Get Python environment and import module
                    dynamic script = Py.Import("Revit2LanvenexSunPath");
                    // This script gets only the UI document and the root path. An exception raised
                    // in Python reaches .NET as an exception and goes to the catch below.
                    script.Revit2LanvenexSunPath(uiDoc, rootPath);

                    sys.path.remove(scriptFolder);

                } // end Py GIL

                return Autodesk.Revit.UI.Result.Succeeded;
            }
            catch (Exception ex)
            {
                // Show error message
                System.Windows.Forms.MessageBox.Show("An error occurred: " + ex.Message, "Error");
                // Failed tells Revit the command did not complete. The user sees only ex.Message.
                return Autodesk.Revit.UI.Result.Failed;
            }
        }

    }
}
