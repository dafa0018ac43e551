/*
 * Revit external command that lets the user find materials in a loop and shows a form for each
 * one. Setup matches the sibling commands: a folder lookup, Python start-up, and RevitVer.tmp
 * holding the Revit version. Holding the GIL once, it puts Click2findMat on sys.path. On each
 * pass, ClickToFindMaterial gets the UI document, the active view and the folder, and returns a
 * name. Each non-empty name goes to materialForm_command with the document and view. An empty name
 * ends the loop, and an exception shows a message box and returns Failed.
 */
using System;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using System.Windows.Forms;
using System.IO;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.Attributes;
using System.Runtime.Versioning;
using Python.Runtime;



namespace FindMat_v26
{
    [Autodesk.Revit.Attributes.Transaction(Autodesk.Revit.Attributes.TransactionMode.Manual)]
    [SupportedOSPlatform("windows")]
    public class ClickToFindMat : IExternalCommand
    {

        public Autodesk.Revit.UI.Result Execute(ExternalCommandData commandData, ref string message, Autodesk.Revit.DB.ElementSet elements)
        {

            string path = SysaFen.ExportToRad.LocateEXE("lanvenex_initial.exe");
            SysaFen.ExportToRad.InitializePython(path);

            UIApplication uiApp = commandData.Application;
            UIDocument uidoc = uiApp.ActiveUIDocument;
            Autodesk.Revit.ApplicationServices.Application app = uiApp.Application;
            Autodesk.Revit.DB.Document doc = uidoc.Document;
            Autodesk.Revit.DB.View activeView = uiApp.ActiveUIDocument.ActiveView;
            bool clickToFind = true;

            // Get Revit version and write to file for Python scripts to read
            string revitVersion = doc.Application.VersionName;
            using (StreamWriter revitVerFile = new StreamWriter(Path.Combine(path, "RevitVer.tmp")))
            {
                revitVerFile.WriteLine(revitVersion);
            }

            try
            {
                using (Py.GIL())
                {
                    dynamic sys = Py.Import("sys");

                    String aftabPycFiles = path + "\\bin\\pycfiles\\" + "Click2findMat";

                    sys.path.append(aftabPycFiles);
                    // For example, two non-empty names followed by an empty one open the form
                    // twice, and then the loop ends.
                    while (clickToFind)
                    {
                        // Importing again on every pass is cheap, because after the first import
                        // Python returns the module already held in sys.modules.
                        dynamic Click = Py.Import("click2mat_ifc_script");
                        string materialName = Click.ClickToFindMaterial(uidoc, activeView, path);
                        if (materialName.Length == 0)
                        {
                            clickToFind = false;
                        }
                        else
                        {
                            dynamic materialForm = Py.Import("materialForm_command");
                            // GUI form
                            materialForm.materialForm_command(path, materialName, uidoc.Document, activeView, false, null);
                        }
                    }
                    // This only runs after the loop ends normally, so an exception inside the loop
                    // leaves the folder on sys.path.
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
