/*
 * Runs a Revit command that passes the active document to an IronPython module. It takes the
 * directory from ExportToRad.LocateEXE for lanvenex_initial.exe, after TrimBinFolder, and writes
 * the Revit version name to RevitVer.tmp there. It then loads DataToRevit.dll from that directory
 * and calls its DataToRevit function with the UI document, the active view and the directory.
 */
using System;
using System.IO;
using System.Reflection;
using System.Web;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using IronPython.Hosting;
using Microsoft.Scripting.Hosting;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.Attributes;
using System.Xml.Serialization;

using ElbeLio;

namespace AlteRex
{
    /// <summary>
    /// Manual mode means Revit opens no transaction for this command, so any model change has to be
    /// made inside a transaction the called script starts itself.
    /// </summary>
    [Autodesk.Revit.Attributes.Transaction( Autodesk.Revit.Attributes.TransactionMode.Manual)]
    public class ImportToRevit : Autodesk.Revit.UI.IExternalCommand
    {
        
        public Autodesk.Revit.UI.Result Execute(ExternalCommandData commandData, ref string message, Autodesk.Revit.DB.ElementSet elements)
        {
            string exec_Dir = ExportToRad.LocateEXE("lanvenex_initial.exe");
            exec_Dir = ElbeLio.ExportToRad.TrimBinFolder(exec_Dir);
            UIApplication uiApp = commandData.Application;
            UIDocument uiDoc = uiApp.ActiveUIDocument;
            Autodesk.Revit.ApplicationServices.Application app = uiApp.Application;
            Document doc = uiDoc.Document;
            View view = uiApp.ActiveUIDocument.ActiveView;
            Selection sel = uiDoc.Selection;
            FilteredElementCollector Allwalls = new FilteredElementCollector(doc)
                                                    .WhereElementIsNotElementType() // Exclude wall types
                                                    .OfCategory(BuiltInCategory.INVALID)
                                                    .OfClass(typeof(Autodesk.Revit.DB.Wall));

            foreach (var wall in Allwalls)
            {
            }

            ScriptEngine engine = Python.CreateEngine();
            // The writer overwrites any earlier RevitVer.tmp, and the using block closes the file
            // before the module is loaded, so the file is complete before the script runs.
            using (StreamWriter file = new StreamWriter(System.IO.Path.Combine(exec_Dir, "RevitVer.tmp")))
            {
                file.WriteLine(doc.Application.VersionName);
            }

            string dlpath = System.IO.Path.Combine(exec_Dir, "DataToRevit.dll");
            engine.Runtime.LoadAssembly(System.Reflection.Assembly.LoadFile(dlpath));
            dynamic script = Python.ImportModule(engine.Runtime, "DataToRevit");
            // No exception is caught here, so Succeeded is returned only after the script call has
            // returned normally.
            script.DataToRevit(uiDoc, view, exec_Dir, false);    
            return Autodesk.Revit.UI.Result.Succeeded;
        }
    }
}
