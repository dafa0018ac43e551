/*
 * Revit command that finds a working folder via ExportToRad and writes the Revit version name to
 * RevitVer.tmp in it. It then loads Revit2AftabFc.dll from that folder into a new IronPython
 * engine and calls RevitToAftab with the UI document and folder.
 */
#region Namespaces
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System.IO;
using System.Windows;
using Microsoft.Win32;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.ApplicationServices;

using System.IO;
using System;
using System.Reflection;


using System.Security.Cryptography;


using System.Security.AccessControl;
using System.Windows;



using Microsoft.Scripting.Hosting;
using Microsoft.Scripting.Runtime;
using IronPython.Hosting;

using System.Reflection;
using GarroVel;
using Autodesk.Revit.DB.Visual;
#endregion

namespace AftabFC_v17
{
    [Transaction(TransactionMode.Manual)]
    public class OpenAftabFc : IExternalCommand
    {
        public Autodesk.Revit.UI.Result Execute(
          ExternalCommandData commandData,
          ref string message,
          ElementSet elements)
        {





            // Revi2fc

            string dir = ExportToRad.LocateEXE("lanvenex_initial.exe");

            //Note: Need to remove "bin" directory to find Aftab

            dir = ExportToRad.TrimBinFolder(dir);




            // The document comes from the active UI document, so the command needs a project open
            // in Revit.
            UIApplication uiApp = commandData.Application;
            UIDocument uiDoc = uiApp.ActiveUIDocument;
            Autodesk.Revit.ApplicationServices.Application app = uiApp.Application;
            Document doc = uiDoc.Document;
            View activeView = uiApp.ActiveUIDocument.ActiveView;

            /// <summary>
            /// Opening of Aftab Fc
            /// </summary>




            ScriptEngine engine = Python.CreateEngine();
            // The file is written and closed before the module is imported, so the Python side can
            // read the version it runs under.
            using (StreamWriter sw = new StreamWriter(Path.Combine(dir, "RevitVer.tmp")))
            {
                sw.WriteLine(doc.Application.VersionName);

            }

            string dllpath = Path.Combine(dir, "Revit2AftabFc.dll");


            // LoadAssembly makes the modules compiled into the DLL importable by name, and the
            // name passed to ImportModule must be the module name inside the DLL.
            engine.Runtime.LoadAssembly(Assembly.LoadFile(dllpath));
            dynamic module = Python.ImportModule(engine.Runtime, "Revit2AftabFc");

            module.RevitToAftab(uiDoc, dir);

            return Autodesk.Revit.UI.Result.Succeeded;



        }
    }
}
