/*
 * Runs a Revit command that passes the active document and view to an embedded Python script. It
 * resolves a root directory, starts Python there, and records the Revit version name in
 * RevitVer.tmp under that root. Then, holding the GIL, it adds the Rev2OpenFoam script folder to
 * sys.path, imports rev2cfd_script and calls windAnalysisPage with the UI document, active view
 * and root path. A Python exception is shown in a message box and ends the command as Failed.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using DorleVio;
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Runtime.Versioning;
using Microsoft.CSharp.RuntimeBinder;
using Python.Runtime;
using MessageBox = System.Windows.Forms.MessageBox;
using menulist = DorleVio.menulist;

#region Namespaces
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.Exceptions;
using Autodesk.Revit.UI.Selection;

#endregion

namespace WindAnalysis_v25
{
    /// <summary>
    /// In Manual mode Revit wraps no transaction around Execute, and none is opened here. Any model
    /// change therefore has to be made by the script inside its own transaction.
    /// </summary>
    [Transaction(Autodesk.Revit.Attributes.TransactionMode.Manual)]
    [SupportedOSPlatform("windows")]
    public class ExportToOpenFoam : IExternalCommand
    {
        public Autodesk.Revit.UI.Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            string rootPath = DorleVio.ExportToRad.LocateEXE("lanvenex_initial.exe");
            ExportToRad.InitializePython(rootPath);
            UIApplication uiapp_main = commandData.Application;
            UIDocument uidoc = uiapp_main.ActiveUIDocument;
            Autodesk.Revit.ApplicationServices.Application app = uiapp_main.Application;
            Document doc = uidoc.Document;
            View v = uiapp_main.ActiveUIDocument.ActiveView;
            Autodesk.Revit.UI.Selection.Selection sel = uidoc.Selection;

            FilteredElementCollector externalWallElements = new FilteredElementCollector(doc)
            .WhereElementIsNotElementType()  // Excludes types, only instances
            .OfCategory(BuiltInCategory.INVALID)
            .OfClass(typeof(Wall));  // Filters by class type
            foreach (Element wall in externalWallElements)
            {
            }


            using (StreamWriter writer = new StreamWriter(Path.Combine(rootPath, "RevitVer.tmp")))
            {
                writer.WriteLine(doc.Application.VersionName);

            }
            try
            {
                //PythonPath
                using (Py.GIL())
                {
                    dynamic sys = Py.Import("sys");
                    string path = rootPath + @"\bin\pycfiles\Rev2OpenFoam";
                    sys.path.append(path); // Add the directory containing your Python script

                    // Python caches imported modules, so a later run in the same session reuses
                    // the already loaded rev2cfd_script instead of reading the file again.
                    dynamic myPythonScript = Py.Import("rev2cfd_script");
                    myPythonScript.windAnalysisPage(uidoc, v, rootPath);
                    sys.path.remove(path); // Remove the directory containing your Python script
                }

            }
            catch (System.Exception ex)
            {
                MessageBox.Show("An error occurred: " + ex.Message, "Error");
                return Autodesk.Revit.UI.Result.Failed;
            }
            return Result.Succeeded;
        }
    }

}
