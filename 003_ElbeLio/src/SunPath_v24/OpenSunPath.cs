/*
 * Revit command that hands the active UI document and a resolved directory to a compiled
 * IronPython module. It writes the Revit version name to RevitVer.tmp under that directory and
 * loads Revit2LanvenexSunPath.dll from there into a new engine. It then imports the module of the
 * same name and calls its function.
 */
using System;
using System.IO;

namespace SunPath_v24
{
    using System;

    using Autodesk.Revit.Attributes;
    using Autodesk.Revit.DB;
    using Autodesk.Revit.DB.Structure;
    using Autodesk.Revit.UI;

    using Microsoft.Scripting.Hosting;

    using IronPython.Hosting;
    using IronPython.Compiler;
    using Microsoft.Scripting;
    using System.Windows;

    [Autodesk.Revit.Attributes.TransactionAttribute(TransactionMode.Manual)]
    public class OpenSunPath : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {

            string dir_exe = ElbeLio.ExportToRad.LocateEXE("lanvenex_initial.exe");
            dir_exe = ElbeLio.ExportToRad.TrimBinFolder(dir_exe);
            UIApplication uiApp = commandData.Application;
            UIDocument uiDoc = uiApp.ActiveUIDocument;
            Autodesk.Revit.ApplicationServices.Application app = uiApp.Application;
            Document doc = uiDoc.Document;
            View eview = uiApp.ActiveUIDocument.ActiveView;

            var engine = Python.CreateEngine();
            // The StreamWriter overwrites any earlier RevitVer.tmp. The using block closes it
            // before the module is called, so its content is complete when the Python code runs.
            using (var file1 = new System.IO.StreamWriter(Path.Combine(dir_exe, "RevitVer.tmp")))
            {
                file1.WriteLine(doc.Application.VersionName);
            }
            string envAsmFile = Path.Combine(dir_exe, "Revit2LanvenexSunPath.dll");
            engine.Runtime.LoadAssembly(System.Reflection.Assembly.LoadFile(envAsmFile));
            dynamic py = Python.ImportModule(engine.Runtime, "Revit2LanvenexSunPath");
            py.Revit2LanvenexSunPath(uiDoc, dir_exe);
            return Result.Succeeded;
        }
    }
}
