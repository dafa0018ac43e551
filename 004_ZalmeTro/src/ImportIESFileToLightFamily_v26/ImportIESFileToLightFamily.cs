/*
 * Runs as a Revit external command that forwards the active UI document, the active view and a
 * root folder to the Python function iesImport. It locates the root folder with ExportToRad and
 * initializes Python from it. It saves the Revit version name there, then imports the module from
 * its own subfolder under the interpreter lock. Exceptions from the Python side become an error
 * dialog and a Failed result.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Python.Runtime;
using System;
using System.IO;
using System.Runtime.Versioning;
using System.Windows.Forms;
using SysaFen;

namespace ImportIESFileToLightFamily_v26
{
    [Transaction(TransactionMode.Manual)]
    [SupportedOSPlatform("windows")]
    public class ImportIESFileToLightFamily : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            string lanvenexRootFolder = ExportToRad.LocateEXE("lanvenex_initial.exe");
            ExportToRad.InitializePython(lanvenexRootFolder);

            UIApplication uiapp = commandData.Application;
            UIDocument uidoc = uiapp.ActiveUIDocument;
            Autodesk.Revit.ApplicationServices.Application application = uiapp.Application;
            Document doc = uidoc.Document;
            Autodesk.Revit.DB.View view = uiapp.ActiveUIDocument.ActiveView;

            using (StreamWriter writer = new StreamWriter(Path.Combine(lanvenexRootFolder, "RevitVer.tmp")))
            {
                writer.WriteLine(doc.Application.VersionName);
            }            

            try
            {
                // The interpreter lock is held for the whole import and call and is released when
                // the block ends, whether or not they throw.
                using (Py.GIL())
                {
                    dynamic sys = Py.Import("sys");
                    string scriptFolder = lanvenexRootFolder + "\\bin\\pycfiles\\iesImport2LightFamily";
                    sys.path.append(scriptFolder);

                    // Python caches a module after its first import, so later runs reuse the
                    // loaded iesImport module instead of reading it again.
                    dynamic pyscript = Py.Import("iesImport");
                    pyscript.iesImport(uidoc, view, lanvenexRootFolder);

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
