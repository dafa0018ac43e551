/*
 * Runs offset_roomBoundaries from offset_roomBoundaries.dll inside Revit through IronPython. It
 * records the Revit version name in RevitVer.tmp and loads the DLL. It then imports the module and
 * passes it the active UI document, the active view and the located folder.
 */
using System;
using System.IO;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Microsoft.Scripting.Hosting;
using IronPython.Hosting;
using IronPython.Runtime;

namespace OffsetBoundaries_v24
{
    [Transaction(TransactionMode.Manual)]
    public class clickToOffsetBoundariesPage : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            string radAppLoc = ElbeLio.ExportToRad.LocateEXE("lanvenex_initial.exe");
            radAppLoc = ElbeLio.ExportToRad.TrimBinFolder(radAppLoc);
            
            UIApplication uiApp = commandData.Application;
            UIDocument uiDoc = uiApp.ActiveUIDocument;
            Autodesk.Revit.ApplicationServices.Application app = uiApp.Application;
            Document revitDoc = uiDoc.Document;
            View activeView = uiApp.ActiveUIDocument.ActiveView;

            ScriptEngine offsetOB;
            offsetOB = Python.CreateEngine();
            // This runs before the DLL is loaded, and the file is replaced on every run rather
            // than appended to.
            using (StreamWriter sWriter = new StreamWriter(Path.Combine(radAppLoc, "RevitVer.tmp"))) { sWriter.WriteLine(revitDoc.Application.VersionName);}
            string iOB = Path.Combine(radAppLoc, @"offset_roomBoundaries.dll");
            offsetOB.Runtime.LoadAssembly(System.Reflection.Assembly.LoadFile(iOB));
            dynamic offsetOBobject = Python.ImportModule(offsetOB.Runtime, "offset_roomBoundaries");
            offsetOBobject.offset_roomBoundaries(uiDoc, activeView, radAppLoc);
            // This is returned after the Python call finishes. Any error the call raises
            // propagates out of Execute instead of reaching this line.
            return Result.Succeeded;
        }
    }
}
