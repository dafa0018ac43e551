/*
 * Implements a Revit command that exports the active view through embedded Python scripts. Execute
 * finds an install folder by searching PATH for lanvenex_initial.exe and starts the Python engine
 * from that folder's DLL. It then writes the Revit version to a temp file in the same folder and
 * runs a two-step Python export under the GIL. The Python engine is process-wide state, so
 * InitializePython must succeed before any Py call, and shutDownPython ends it for every caller.
 */
using System;
using System.IO;
using System.Linq;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.Attributes;
using System.Windows.Forms;

using Python.Runtime;

using System.Runtime.CompilerServices;   // For dynamic python call 
using Microsoft.CSharp.RuntimeBinder;    // For dynamic python call 

using System.Runtime.Versioning;

namespace SysaFen
{
    /// <summary>
    /// Manual mode means Revit opens no transaction for this command, so any model changes must
    /// open their own transactions.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    public class ExportToRad : IExternalCommand
    {
        [SupportedOSPlatform("windows")]
        public static void InitializePython(string prog_path)
        {
            // Initialize the python engine with the path of the dlls 
            try
            {
                // Check if python runtime dlls are already initialized, to avoid reloading 
                if (!PythonEngine.IsInitialized)
                {
                    // PythonDLL must be set before Initialize; with prog "<prog>" this gives
                    // "<prog>\bin\python\python311.dll".
                    Runtime.PythonDLL = prog_path + "\\bin\\python" + "\\python311.dll";
                    
                    PythonEngine.Initialize();
                }
            }
            catch (Exception ex)
            {
                // A failure is only shown, and Execute keeps going, so the later Py.GIL or import
                // fails inside Execute's catch.
                Autodesk.Revit.UI.TaskDialog.Show("Python Init Error", ex.Message);
            }
        }


        public static void shutDownPython()
        {
            // The guard makes repeated calls harmless.
            if (PythonEngine.IsInitialized)
            {
                PythonEngine.Shutdown();
            }
        }


        /// <summary>
        /// Returns the first PATH entry that contains filename, with a trailing "\bin" removed, or
        /// an empty string if no entry does.
        /// </summary>
        public static string LocateEXE(string filename)
        {
            // Locate the path to an executable file
            string[] paths = Environment.GetEnvironmentVariable("path").Split(';');

            foreach (string path in paths)
            {
                // This matches entries that already end in a backslash, and the next check covers
                // entries that don't.
                if (System.IO.File.Exists(path + filename))
                    return TrimBinFolder(path);
                if (System.IO.File.Exists(path + "\\" + filename))
                    return TrimBinFolder(path);
            }
            return String.Empty;
        }


        private static string TrimBinFolder(string path)
        {
            // Remove a trailing "\bin" folder from the path
            string trimmed = path.TrimEnd('\\');
            // For example, "X\bin\" is trimmed to "X\bin" and then cut by the 4 characters of
            // "\bin" to "X". The check ignores case, so "\BIN" is cut too.
            if (trimmed.EndsWith("\\bin", StringComparison.OrdinalIgnoreCase))
                trimmed = trimmed.Substring(0, trimmed.Length - 4);
            return trimmed;
        }


        [SupportedOSPlatform("windows")]
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            // Radiance path 
            string prog = LocateEXE("lanvenex_initial.exe"); 

            // Initialize the python engine here 
            InitializePython(prog);

            // Run the main command 
            UIApplication uiapp = commandData.Application;
            UIDocument uidoc = uiapp.ActiveUIDocument;
            Autodesk.Revit.ApplicationServices.Application rvtApp = uiapp.Application;
            Document doc = uidoc.Document;
            Autodesk.Revit.DB.View active_view = uiapp.ActiveUIDocument.ActiveView;


            // write the version number of the RevitApi to the temporary .tmp file 
            using (StreamWriter sw = new StreamWriter(System.IO.Path.Combine(prog, "RevitVer.tmp")))
            {
                // StreamWriter creates or overwrites the file, so it holds only the version from
                // the latest run.
                sw.WriteLine(doc.Application.VersionName);
            }

            
            
            try
            {
                // try getting the path -- append a folder to the path 
                using (Py.GIL())
                {
                    // All Python objects and calls must stay inside this GIL block.
                    dynamic sys = Py.Import("sys");
                    // Adding this folder to sys.path lets the two imports below resolve from the
                    // install folder.
                    string python_path =  prog + "\\bin\\pycfiles\\Export2Rad";
                    sys.path.append(python_path);
                    
                    dynamic export_script = Py.Import("rev2rad_script");

                    // An empty string from RevitToRadiance skips the second step; a non-empty one
                    // is passed on together with the UI document.
                    string export_result = export_script.RevitToRadiance(uidoc, active_view, prog, false);
                    
                    if (export_result.Length > 0)
                    {
                        dynamic export_command = Py.Import("Export2Radiance_command");
                        export_command.Export2Radiance_command(export_result, uidoc);
                    }

                    // This undoes the append above, so repeated runs don't add duplicate sys.path
                    // entries.
                    sys.path.remove(python_path);
                    
                }

                return Result.Succeeded;
            }
            

            catch (Exception ex)
            {
                // Python errors raised through the dynamic calls, plus file and import errors, are
                // all caught here.
                System.Windows.Forms.MessageBox.Show("An error occurred: " + ex.Message, "Error");
                return Result.Failed;
            }
            

        } 
    }
}
