/*
 * Revit command that repeats a cycle through two compiled IronPython modules. On each pass
 * ClickToFindMaterial gets the active document and view. A non-empty string it returns goes to
 * materialForm_command, and an empty string ends the loop. The Revit version name is written to
 * RevitVer.tmp once, before the first pass.
 */
namespace FindMat_v24
{
    using Autodesk.Revit.Attributes;
    using Autodesk.Revit.DB;
    using Autodesk.Revit.DB.Structure;
    using Autodesk.Revit.UI;

    using Microsoft.Scripting.Hosting;
    using IronPython.Hosting;
    using System;
    using System.IO;

    [Autodesk.Revit.Attributes.TransactionAttribute(TransactionMode.Manual)]
    public class ClickToFindMat : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            string dir_exe = ElbeLio.ExportToRad.LocateEXE("lanvenex_initial.exe");
            dir_exe = ElbeLio.ExportToRad.TrimBinFolder(dir_exe);
            UIApplication uiApp = commandData.Application;
            UIDocument uiDoc = uiApp.ActiveUIDocument;
            Autodesk.Revit.ApplicationServices.Application app = uiApp.Application;
            Document doc = uiDoc.Document;
            View mView = uiApp.ActiveUIDocument.ActiveView;
            bool checkFlag = true;
            var engine = Python.CreateEngine();
            using (var file1 = new System.IO.StreamWriter(Path.Combine(dir_exe, "RevitVer.tmp")))
            {
                file1.WriteLine(doc.Application.VersionName);
            }
            string envAsmFile = Path.Combine(dir_exe, "ClickToFindMaterial.dll");
            engine.Runtime.LoadAssembly(System.Reflection.Assembly.LoadFile(envAsmFile));
            // The loop runs until the Python side returns an empty string. For example, a first
            // call returning "" exits at once without reaching materialForm_command. A null return
            // would throw at result.Length instead of ending the loop.
            while (checkFlag == true)
            {
                dynamic py = Python.ImportModule(engine.Runtime, "ClickToFindMaterial");
                string result = py.ClickToFindMaterial(uiDoc, mView, dir_exe);
                if (result.Length == 0)
                {
                    checkFlag = false;
                }
                else
                {
                    string envAsmFile2 = Path.Combine(dir_exe, "materialForm_command.dll");
                    engine.Runtime.LoadAssembly(System.Reflection.Assembly.LoadFile(envAsmFile2));
                    dynamic py2 = Python.ImportModule(engine.Runtime, "materialForm_command");
                    // The string from ClickToFindMaterial is passed as the second argument, while
                    // false and null are the same fixed values on every call from this command.
                    py2.materialForm_command(dir_exe, result, doc, mView, false, null);
                }
            }
            return Result.Succeeded;
        }

    }
}
