/*
 * Revit command that passes the active UI document, the active view and the located folder to the
 * Python function DataToRevit in dat2rev_script. Before that it initialises Python, queries the
 * document's elements and writes the Revit version name to RevitVer.tmp in the located folder,
 * closing the file so the script can read it. Any exception from the Python part is shown in a
 * message box and returned to Revit as Failed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Python.Runtime;
using SysaFen;
using System.Runtime.Versioning;

namespace SyreLin
{
    [Autodesk.Revit.Attributes.Transaction(Autodesk.Revit.Attributes.TransactionMode.Manual)]
    [SupportedOSPlatform("windows")]
    public class ImportToRevit : IExternalCommand
    {
        public Autodesk.Revit.UI.Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            string PathExe = ExportToRad.LocateEXE("lanvenex_initial.exe");

            ExportToRad.InitializePython(PathExe);

            var uiapp = commandData.Application;
            var uidoc = uiapp.ActiveUIDocument;
            var app = uiapp.Application;
            var doc = uidoc.Document;
            var activeView = uiapp.ActiveUIDocument.ActiveView;
            var selection = uidoc.Selection; // Get Current Selection

            var collector = new FilteredElementCollector(doc);
            ICollection<Element> list =
                collector.WhereElementIsNotElementType()
                         .OfCategory(BuiltInCategory.INVALID)
                         .OfClass(typeof(Wall))
                         .ToElements();
            foreach (var element in list)
            {
            }

            // This overwrites any earlier RevitVer.tmp; because it runs outside the try, a write
            // failure leaves Execute by exception rather than through the message box.
            using (StreamWriter outputFile = new StreamWriter(Path.Combine(PathExe, "RevitVer.tmp")))
            {
                outputFile.WriteLine(doc.Application.VersionName);

            }

            try
            {
                // The GIL must be held for every Python import and call; the using block releases
                // it whether the script returns or throws.
                using (Py.GIL())
                {
                    dynamic sys = Py.Import("sys");
                    // The Dat2Rad folder sits on sys.path only for the import below and is taken
                    // off again once DataToRevit returns.
                    string file = PathExe + @"\bin\pycfiles\Dat2Rad";
                    sys.path.append(file);
                    dynamic dat2rad = Py.Import("dat2rev_script");
                    // pythonnet passes the UIDocument and View to Python as wrapped .NET objects,
                    // so the script works on the live document and view; the meaning of the final
                    // false is defined by DataToRevit.
                    dat2rad.DataToRevit(uidoc, activeView, PathExe, false);
                    sys.path.remove(file);
                }
                return Autodesk.Revit.UI.Result.Succeeded;
            }
            catch (Exception e)
            {
                // Show the error message if anything went wrong
                MessageBox.Show("An error occurred: " + e.Message, "Error");

                // Return a failed result to Revit
                return Autodesk.Revit.UI.Result.Failed;
            }
        }
    }
}
