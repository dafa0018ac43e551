/*
 * Revit command that runs the test_installation Python function through pythonnet, passing it only
 * the install root folder. The root comes from ExportToRad.LocateEXE and Python is initialized
 * from it. The running Revit version name is then written to RevitVer.tmp in that root. The module
 * is imported under the GIL after bin\pycfiles\Test_Installation is added to sys.path. Errors from
 * the Python step show a message box and return Failed.
 */
using System;
using System.IO;
using System.Runtime.Versioning;

using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.ApplicationServices;

using Python.Runtime;

using Microsoft.Win32;
using Microsoft.Win32.SafeHandles;

using DorleVio;

using System.Windows.Forms;
using Autodesk.Revit.Exceptions;
using System.Configuration.Assemblies;
using System.ComponentModel.Design;

namespace ObriTor
{
    /// <summary>
    /// Manual mode gives the command no automatic transaction.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [SupportedOSPlatform("windows")]
    public class test_InstallationFiles : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            string rootPath = DorleVio.ExportToRad.LocateEXE("lanvenex_initial.exe");

            // Python must be initialized before Py.GIL can be acquired below.
            DorleVio.ExportToRad.InitializePython(rootPath);

            // Access the application
            UIApplication uiapp = commandData.Application;

            // Access the UIDocument object (represents the current Revit document)
            UIDocument uidoc = uiapp.ActiveUIDocument;

            // Access the Application object
            Autodesk.Revit.ApplicationServices.Application app = uiapp.Application;

            // Access the Document object
            Autodesk.Revit.DB.Document doc = uidoc.Document;

            // Access the current active view of the Revit document
            Autodesk.Revit.DB.View view = uiapp.ActiveUIDocument.ActiveView;

            // RevitVer.tmp is created or overwritten and closed before the Python call.
            using (StreamWriter writer = new StreamWriter(Path.Combine(rootPath, "RevitVer.tmp")))
            {
                writer.WriteLine(doc.Application.VersionName);
            }

            try
            {
                using (Py.GIL())
                {
                    dynamic sys = Py.Import("sys");
                    string path = rootPath + @"\bin\pycfiles\Test_Installation";

                    #pragma warning disable CS8602, CS8604
                    // Appending this folder is what lets the import below find the
                    // test_installation module.
                    sys.path.append(path);

                    dynamic test_installation = Py.Import("test_installation");
                    // Unlike the other commands, only rootPath is passed, so no Revit document or
                    // view reaches the script.
                    test_installation.test_installation(rootPath);

                    // The entry is removed so repeated runs do not pile up duplicates on sys.path.
                    sys.path.remove(path);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("An error occurred: " + ex.Message, "Error");
                return Result.Failed;
            }
            return Result.Succeeded;
        }
        
    }
}
