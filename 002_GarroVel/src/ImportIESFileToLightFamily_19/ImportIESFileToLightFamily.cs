/*
 * Starts the IES import step from Revit by calling iesImport in a compiled IronPython module,
 * passing the UI document, the active view and a folder path. The path is LocateEXE's result
 * passed through TrimBinFolder. Before the import, the running Revit's version name is written to
 * RevitVer.tmp in that folder, and iesImport.dll is loaded from the same folder into a fresh
 * Python engine.
 */
using System.IO;
using System.Reflection;
using Microsoft.Scripting.Hosting;
using Autodesk.Revit.UI;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Application = Autodesk.Revit.ApplicationServices.Application;
using IronPython.Hosting;
using Autodesk.Revit.UI.Selection;

namespace ImportIESFileToLightFamily_19
{
    [Transaction(TransactionMode.Manual)]
    public class ImportIESFileToLightFamily : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            // Find the installation folder of Lanvenex by locating lanvenex_initial.exe
            string LanvenexPath = GarroVel.ExportToRad.LocateEXE("lanvenex_initial.exe");
            LanvenexPath = GarroVel.ExportToRad.TrimBinFolder(LanvenexPath);
            UIApplication uiApp = commandData.Application;
            UIDocument uiDoc = uiApp.ActiveUIDocument;
            Application app = uiApp.Application;
            Document doc = uiDoc.Document;
            View acview = uiApp.ActiveUIDocument.ActiveView;
            Selection selects = uiDoc.Selection;
            // The chained filters are combined, so an element is collected only if it is not an
            // element type and passes both the category filter and the Wall class filter. Each
            // collected element's name goes only to the debug output.
            FilteredElementCollector allElems = new  FilteredElementCollector(doc)
                .WhereElementIsNotElementType()
                .OfCategory(BuiltInCategory.INVALID)
                .OfClass(typeof(Wall));
            foreach (Element tps in allElems)
            {
                System.Diagnostics.Debug.Print(tps.Name);
            }

            ScriptEngine enginLanvenex = Python.CreateEngine();
            string RevitPath = System.IO.Path.Combine(LanvenexPath, "RevitVer.tmp");
            string RevitVer = doc.Application.VersionName;
            using (StreamWriter outputFile = new StreamWriter(RevitPath))
            {
                outputFile.WriteLine(RevitVer);
            }

            string dllpath = System.IO.Path.Combine(LanvenexPath, "iesImport.dll");
            enginLanvenex.Runtime.LoadAssembly(System.Reflection.Assembly.LoadFile(dllpath));
            dynamic module = Python.ImportModule(enginLanvenex.Runtime, "iesImport");
            module.iesImport(uiDoc, acview, LanvenexPath); // pass LanvenexPath to script


            // Succeeded is returned as soon as the script call returns. An exception from the file
            // write, the assembly load, the import or the call leaves Execute before this line is
            // reached.
            return Result.Succeeded;
        }
    }
}
