/*
 * Exports the active Revit view through a Python module hosted in IronPython. Execute finds the
 * install folder by searching PATH for lanvenex_initial.exe and dropping a trailing bin folder. It
 * writes the Revit version name to RevitVer.tmp in that folder. It then loads Revit2Rad_2017.dll
 * from there and hands the document, the view and the folder to its RevitToRadiance function.
 */
#region Namespaces

using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Image = Autodesk.Revit.DB.Image;

using Microsoft.Scripting;
using Microsoft.Scripting.Hosting;
using IronPython;
using IronPython.Hosting;

using System;
using System.IO;
using Autodesk.Revit.DB.Visual;

using Microsoft.Win32;
using System.Reflection;

#endregion

#region
namespace GarroVel
{
    [Transaction(TransactionMode.Manual)]
    public class ExportToRad : IExternalCommand
    {
        /// <summary>
        /// Returns the first PATH folder that holds the file, in PATH order. Each entry is tried
        /// both as given and with a backslash added, so "C:\Tools" and "C:\Tools\" both match.
        /// </summary>
        public static string LocateEXE(string filename)
        {
            string folders = Environment.GetEnvironmentVariable("path");
            string[] paths = folders.Split(new char[] { ';' });
            foreach (string path in paths)
            {
                if (File.Exists(path + filename))
                    return path;
                if (File.Exists(path + "\\" + filename))
                    return path;
            }
            throw new FileNotFoundException("No folder of the path variable holds " + filename + ".", filename);
        }

        // The LanvenexRad installation folder: the folder that LocateEXE found, without its "bin" folder.
        public static string TrimBinFolder(string path)
        {
            path = path.TrimEnd('\\');
            if (path.EndsWith("\\bin", StringComparison.OrdinalIgnoreCase))
                path = path.Substring(0, path.Length - 4);
            return path;
        }

        public Autodesk.Revit.UI.Result Execute(
          Autodesk.Revit.UI.ExternalCommandData commandData,
          ref string message,
          ElementSet elements)
        {

            // This is the same trimming as TrimBinFolder: "C:\Lanvenex\bin\" becomes
            // "C:\Lanvenex\bin", then "C:\Lanvenex". The match ignores case, so "\BIN" is removed
            // too.
            string radpath = LocateEXE("lanvenex_initial.exe");
            radpath = radpath.TrimEnd('\\');
            if (radpath.EndsWith("\\bin", StringComparison.OrdinalIgnoreCase))
                radpath = radpath.Substring(0, radpath.Length - 4);


            UIApplication uiapp = commandData.Application;
            UIDocument uidoc = uiapp.ActiveUIDocument;
            Autodesk.Revit.ApplicationServices.Application app = uiapp.Application;
            Document doc = uidoc.Document;
            Autodesk.Revit.DB.View activeview = uiapp.ActiveUIDocument.ActiveView;


            // Create the IronPython engine
            var SEngine = Python.CreateEngine();

            // The using block closes the file, so the version line is written out before the
            // module runs.
            using (var Output = new StreamWriter(Path.Combine(radpath, "RevitVer.tmp")))
            {
                Output.WriteLine(doc.Application.VersionName);
            }

            string dllpath = Path.Combine(radpath, "Revit2Rad_2017.dll");
            // Load the compiled Python module into the engine
            SEngine.Runtime.LoadAssembly(System.Reflection.Assembly.LoadFile(dllpath));
            
            // The import resolves the name against the assembly loaded just above, so that load
            // must come first.
            dynamic module = Python.ImportModule(SEngine.Runtime, "Revit2Rad_2017");
            module.RevitToRadiance(uidoc, activeview, radpath, false);

            // Succeeded is returned whenever no exception escapes; a failed lookup, load or import
            // throws instead.
            return Autodesk.Revit.UI.Result.Succeeded;
        }
    }

}
#endregion
