/*
 * Implements a Revit command that finds an install folder through the PATH, loads an embedded
 * Python runtime from that folder, and runs Python scripts on the active view. Execute gets the
 * root from LocateEXE, which strips a trailing bin folder through TrimBinFolder. It then calls
 * InitializePython and writes the Revit version to a file in the root. Holding the GIL, it adds
 * the script folder to sys.path, calls RevitToRadiance, and passes any non-empty result to
 * Export2Radiance_command.
 */
using System;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.ApplicationServices;
using System.IO;
using MireVex;
using Python.Runtime;
using Autodesk.Revit.UI.Selection;
using System.IO.Pipes;
using System.Runtime.Versioning;


namespace DorleVio
{
    /// <summary>
    /// Manual mode means Revit opens no transaction for this command, so any model changes must
    /// come inside transactions opened by the called code.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    public class ExportToRad : IExternalCommand
    {
        [SupportedOSPlatform("windows")]
        public static void InitializePython(string prog_path)
        {
            try
            {
                // The engine lives for the whole process, so the DLL path is set only on the first
                // run and later runs reuse the loaded runtime.
                if (!PythonEngine.IsInitialized)
                {
                    string string_path = prog_path + "\\bin\\python";
                    Runtime.PythonDLL = string_path + "\\python311.dll";

                    PythonEngine.Initialize();
                }
            }
            catch(Exception ex)
            {
                // The error is only shown, so Execute carries on, and any later Python failure
                // lands in its own catch.
                TaskDialog.Show("Python Init Error", ex.Message);
            }
            
        }

        public static void shutDownPython()
        {
            if (PythonEngine.IsInitialized) {
                PythonEngine.Shutdown();
            }
        }

        public static string LocateEXE(string filename)
        {
            string env = Environment.GetEnvironmentVariable("path");

            // Split the string by semicolons
            string[] env_paths = env.Split(';');
     
            // Each PATH entry is tried as is and with a backslash added, so entries with or
            // without a trailing separator both match. For example, the entry C:\Tool\bin holding
            // the file gives C:\Tool.
            foreach (string s in env_paths)
            {
                if (File.Exists(s + filename)) { return TrimBinFolder(s); }

                if (File.Exists(s + "\\" + filename)) { return TrimBinFolder(s); }
            }
            // An empty string means the file is on no PATH entry.
            return string.Empty;
        }

        internal static string TrimBinFolder(string path)
        {
            string trimmed = path.TrimEnd('\\');
            // For C:\Tool\bin\ the TrimEnd gives C:\Tool\bin, and cutting the four characters of
            // \bin gives C:\Tool. The match ignores case, so \BIN is removed too.
            if (trimmed.EndsWith("\\bin", StringComparison.OrdinalIgnoreCase))
            {
                return trimmed.Substring(0, trimmed.Length - 4);
            }
            return trimmed;
        }

        [SupportedOSPlatform("windows")]
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            string prog_path = LocateEXE("lanvenex_initial.exe");
            InitializePython(prog_path);

            // Get the active document
            UIApplication uiApp = commandData.Application;
            UIDocument uidoc = uiApp.ActiveUIDocument;
            Autodesk.Revit.ApplicationServices.Application app = uiApp.Application;
            Document doc = uidoc.Document;
            View activeView = uiApp.ActiveUIDocument.ActiveView;

            // Get revit version:
            string tempFile = Path.Combine(prog_path, "RevitVer.tmp");
            // Write the string to the text file
            using (StreamWriter writer = new StreamWriter(tempFile))
            {
                // The file is overwritten on each run, and the using block closes it before any
                // Python code runs.
                writer.WriteLine(doc.Application.VersionName);
            }

            try
            {
                // Python objects may be touched only while the GIL is held.
                using (Py.GIL())
                {
                    dynamic sys = Py.Import("sys");
                    sys.path.append(prog_path + "\\bin\\pycfiles\\Export2Rad");

                    dynamic script = Py.Import("rev2rad_script");
                    // The dynamic result is converted to a string, and an empty one skips the
                    // second script.
                    string info = script.RevitToRadiance(uidoc, activeView, prog_path, false);
                    if (info.Length > 0)
                    {
                        dynamic script_command = Py.Import("Export2Radiance_command");
                        script_command.Export2Radiance_command(info, uidoc);
                    }

                    // The entry is removed because sys.path persists with the engine across runs
                    // and would otherwise gain a copy each time.
                    sys.path.remove(prog_path + "\\bin\\pycfiles\\Export2Rad");
                }

                return Result.Succeeded;
            }
            catch (Exception ex)
            {
                // Handle exceptions
                System.Windows.Forms.MessageBox.Show("An error occurred: " + ex.Message, "Error");
                return Result.Failed;
            }


        }
    }
}
