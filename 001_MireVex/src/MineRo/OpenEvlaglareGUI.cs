/*
 * Revit command that runs the Python function RevitToEvalglare on the active UIDocument. It first
 * locates the tool directory and initializes Python through ExportToRad, then records the Revit
 * version name in RevitVer.tmp inside that directory. Holding the GIL, it temporarily adds the
 * script folder to sys.path, imports and calls the script, and removes the folder again. Any
 * exception in the Python stage is shown in a message box and the command is reported as failed.
 */
using System;
using System.Windows.Forms;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.DB.IFC;
using Autodesk.Revit.DB.ExtensibleStorage;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Events;
using Autodesk.Revit.UI.Selection;
using DorleVio;
using Microsoft.CSharp.RuntimeBinder;
using System.IO;
using System.Windows.Forms.VisualStyles;
using System.Runtime.InteropServices.ComTypes;
using Python.Runtime;
using Autodesk.Revit.Exceptions;

namespace MineRo
{
    [Autodesk.Revit.Attributes.Transaction(TransactionMode.Manual)]
    [System.Runtime.Versioning.SupportedOSPlatform("windows")]
    public class OpenEvlaglareGUI : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            string exePath = ExportToRad.LocateEXE("lanvenex_initial.exe");
            ExportToRad.InitializePython(exePath);

            UIApplication uiapp = commandData.Application;
            UIDocument uidoc = uiapp.ActiveUIDocument;
            Autodesk.Revit.ApplicationServices.Application app = uiapp.Application;
            Document doc = uidoc.Document;
            Autodesk.Revit.DB.View activeView = uiapp.ActiveUIDocument.ActiveView;
            // This sits outside the try block, so an error creating or writing the file is not
            // caught here and goes up to Revit. The file is overwritten on each run.
            using (StreamWriter writer = new StreamWriter(Path.Combine(exePath, "RevitVer.tmp")))
            {
                // Write an item to the StreamWriter
                writer.WriteLine(doc.Application.VersionName);
            }

            try
            {
                // Every Python call below needs the interpreter lock, and disposing the handle at
                // the end of the using block releases it.
                using (Py.GIL())
                {
                    dynamic sys = Py.Import("sys");
                    string pycfilePath = exePath + @"\bin\pycfiles\Revit2Evalglare";
                    sys.path.append(pycfilePath);

                    dynamic script = Py.Import("RevitToEvalglare");
                    script.RevitToEvalglare(uidoc, exePath);

                    // Taking the folder back off sys.path returns the process-wide search path to
                    // its earlier state once the script returns normally.
                    sys.path.remove(pycfilePath);
                }
                return Result.Succeeded;
            }
            catch (Exception ex)
            {
                MessageBox.Show("An error occurred: " + ex.Message, "Error");
                return Result.Failed;
            }
        }

    }

}
