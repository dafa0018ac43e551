/*
 * Revit external command that passes the active Revit document to a Python script. It writes the
 * Revit version name to RevitVer.tmp in the lanvenex root folder. While holding the GIL it adds
 * the Revit2Lanvenex script folder to sys.path, calls RevitToLanvenexFc with the UI document and
 * root path, then removes that folder again. Exceptions are shown to the user and reported to
 * Revit as Failed.
 */
using System;
using System.Windows.Forms;
using View = Autodesk.Revit.DB.View;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.Attributes;
using Python.Runtime;
using System.IO;
using DorleVio;
using System.Runtime.Versioning;

namespace RenleVio
{
    [Transaction(TransactionMode.Manual)]
    [SupportedOSPlatform("windows")] 
    public class OpenLanvenexFc : IExternalCommand

        
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            //Locate the folder of lanvenex_initial.exe
            string rootPath = ExportToRad.LocateEXE("lanvenex_initial.exe");
            // Python has to be started from this folder before the Py.GIL and Py.Import calls
            // further down.
            ExportToRad.InitializePython(rootPath);
            
            UIApplication uiapp = commandData.Application;
            UIDocument uidoc = uiapp.ActiveUIDocument;
            Autodesk.Revit.ApplicationServices.Application app = uiapp.Application;
            Document doc = uidoc.Document;
            View activeView = uiapp.ActiveUIDocument.ActiveView;

            // Save Revit version to file.
            var revitVer = Path.Combine(rootPath, "RevitVer.tmp");
            // The file is closed before the script runs, so it can read the version name; any
            // earlier content is replaced.
            using (var sw = new StreamWriter(revitVer))
            {
                sw.WriteLine(doc.Application.VersionName); 
            }


            try
            {
                using (Py.GIL())
                {
                    dynamic sys = Py.Import("sys");
                    string RevitScriptFolder = rootPath + @"\bin\pycfiles\Revit2Lanvenex";
                    // The folder must be on sys.path before the import on the next line, or Python
                    // cannot find the module.
                    sys.path.append(RevitScriptFolder);
                    dynamic openLanvenexFc = Py.Import("RevitToLanvenexFc");
                    // The script receives the UI document, not only the database document, along
                    // with the root path.
                    openLanvenexFc.RevitToLanvenexFc(uidoc, rootPath);

                    sys.path.remove(RevitScriptFolder);

                }
                return Result.Succeeded;
            }
            catch (Exception ex)
            {
                // Python failures surface here as .NET exceptions as well.
                System.Windows.Forms.MessageBox.Show("An error occurred: " + ex.Message, "Error");
                return Result.Failed;
            }
        }
    }
}
