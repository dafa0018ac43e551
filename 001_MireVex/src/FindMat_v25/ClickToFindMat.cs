/*
 * Revit external command that runs a repeated pick-and-edit material session through Python
 * scripts. It first writes the Revit version name to RevitVer.tmp in the lanvenex root folder.
 * Then, while holding the Python GIL, it puts the Click2findMat script folder on sys.path. Each
 * pass asks the click2mat_ifc_script module for a material id and hands that id to
 * materialForm_command, until an empty id ends the loop. Any exception is shown in a message box
 * and returned as Failed.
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

namespace FindMat_v25
{
    [Transaction(TransactionMode.Manual)]
    [SupportedOSPlatform("windows")] 
    public class ClickToFindMat : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            string rootPath = ExportToRad.LocateEXE("lanvenex_initial.exe");
            ExportToRad.InitializePython(rootPath);
            
            UIApplication uiapp = commandData.Application;
            UIDocument uidoc = uiapp.ActiveUIDocument;
            Autodesk.Revit.ApplicationServices.Application app = uiapp.Application;
            Document doc = uidoc.Document;
            View activeView = uiapp.ActiveUIDocument.ActiveView;

            // Stays true until the picker script returns an empty id, which ends the while loop.
            bool found = true;

            // Save Revit version to file.
            var revitVer = Path.Combine(rootPath, "RevitVer.tmp");
            // The using block closes the file before any script runs, so its content is complete
            // when Python reads it; StreamWriter replaces any earlier content.
            using (var sw = new StreamWriter(revitVer))
            {
                sw.WriteLine(doc.Application.VersionName); 
            }


            try
            {
                // All Python objects below are used only while this lock is held, and it is
                // released when the block exits.
                using (Py.GIL())
                {
                    dynamic sys = Py.Import("sys");
                    string RevitScriptFolder = rootPath + @"\bin\pycfiles\Click2findMat";
                    sys.path.append(RevitScriptFolder);
                    while(found)
                    {
                        // Python caches imported modules, so later passes get the already loaded
                        // module instead of re-running it.
                        dynamic click_to_find_mat = Py.Import("click2mat_ifc_script");
                        string found_mat_id = click_to_find_mat.ClickToFindMaterial(uidoc,activeView, rootPath);

                        // An empty id means nothing was chosen, and that ends the session.
                        if(found_mat_id.Length == 0)
                        {
                            found = false;
                            break;
                        }

                        dynamic mat_command = Py.Import("materialForm_command");
                        mat_command.materialForm_command(rootPath, found_mat_id, uidoc.Document, activeView, false, null);

                    }
                        // Takes the script folder back off sys.path, undoing the append above.
                        sys.path.remove(RevitScriptFolder);

                }
                return Result.Succeeded;
            }
            catch (Exception ex)
            {
                // Python errors raised through pythonnet arrive here as .NET exceptions too.
                System.Windows.Forms.MessageBox.Show("An error occurred: " + ex.Message, "Error");
                return Result.Failed;
            }
        }
    }

}
