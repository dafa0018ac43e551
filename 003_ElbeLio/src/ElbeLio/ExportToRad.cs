using System;
using System.IO;
using System.Reflection;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Microsoft.Scripting.Hosting;
using IronPython.Hosting;


namespace ElbeLio
{

    [Transaction(TransactionMode.Manual)]
    public class ExportToRad : IExternalCommand
    {

        // Locate the full path of an executable file on the search enironment variables
        public static string LocateEXE(string filename)
        {

            // get a list of the directory names that make up the search path
            string[] dirNames = System.Environment.GetEnvironmentVariable("path").Split(new char[] { ';' });
            // check to see if the file exists in any of these directories
            foreach (string d in dirNames)
            {
                // Try the name both appended directly and after a backslash, so a PATH entry
                // matches whether or not it ends in "\". The folder is returned, not the file
                // path.
                if (File.Exists(d + filename))
                    return d;
                if (File.Exists(d + @"\" + filename))
                    return d;
            }
            // Execute does not catch this, so the command stops before any file is written.
            throw new FileNotFoundException("No folder of the path variable holds " + filename + ".", filename);
        }

        // The LanvenexRad installation folder: the folder that LocateEXE found, without its "bin" folder.
        public static string TrimBinFolder(string path)
        {
            // Strip trailing backslashes first so "C:\X\bin\" still ends in "\bin". Example:
            // "C:\X\bin\" becomes "C:\X\bin", then 4 characters are cut to give "C:\X".
            string trimmed = path.TrimEnd('\\');
            if (trimmed.EndsWith(@"\bin", StringComparison.OrdinalIgnoreCase))
                return trimmed.Substring(0, trimmed.Length - 4);
            return trimmed;
        }

        // Execute method is main entry point for Revit API external command
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            // Find out the Aftab installation directory
            string work_dir = LocateEXE("lanvenex_initial.exe");
            // Same trimming as TrimBinFolder. A folder not ending in "\bin" keeps its trailing
            // backslash, which Path.Combine accepts.
            string trimmed_dir = work_dir.TrimEnd('\\');
            if (trimmed_dir.EndsWith(@"\bin", StringComparison.OrdinalIgnoreCase))
                work_dir = trimmed_dir.Substring(0, trimmed_dir.Length - 4);

            UIApplication uiApp = commandData.Application;
            UIDocument uidoc = uiApp.ActiveUIDocument;
            Autodesk.Revit.ApplicationServices.Application app = uiApp.Application;
            Document doc = uidoc.Document;
            View view = uiApp.ActiveUIDocument.ActiveView;

            //set up python engine and import required libraries
            ScriptEngine scriptEngine = Python.CreateEngine();

            //pass the revit version to python
            using (StreamWriter writer = new StreamWriter(Path.Combine(work_dir, "RevitVer.tmp")))
            {
                writer.WriteLine(doc.Application.VersionName);
            }

            string pyritPath = Path.Combine(work_dir, "RevitToRadiance.dll");
            scriptEngine.Runtime.LoadAssembly(Assembly.LoadFile(pyritPath));
            dynamic pyrit = Python.ImportModule(scriptEngine.Runtime, "RevitToRadiance");
            string info;
            info = pyrit.RevitToRadiance(uidoc, view, work_dir, false);
            // The second module runs only when the first returns non-empty text.
            if (info.Length > 0)
            {
                string pyritPath2 = Path.Combine(work_dir, "Export2Radiance_command.dll");
                scriptEngine.Runtime.LoadAssembly(Assembly.LoadFile(pyritPath2));
                dynamic pyrit2 = Python.ImportModule(scriptEngine.Runtime, "Export2Radiance_command");
                pyrit2.Export2Radiance_command(info, uidoc);
            }

            return Result.Succeeded;
        }
    }  // end of class ExportToRad

}  // end of namespace ElbeLio
