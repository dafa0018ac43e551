// Stand-in for the LanvenexRad installation's compiled IronPython modules, which 002 and 003 load as
// <root>/<file>.dll and import by module name. These tools open their own windows (Radiance export, false colour,
// glare, OpenFOAM, sun path, ...); each stand-in function only appends one line to <root>/calls.log (and prints it):
// module, function and the arguments it received. One assembly holds every module; the layout script copies it
// under every file name that the commands load.
using System;
using System.IO;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using IronPython.Runtime;
[assembly: PythonModule("Revit2Rad_2017", typeof(LanvenexModules.Revit2Rad_2017Module))]
[assembly: PythonModule("Revit2Rad", typeof(LanvenexModules.Revit2RadModule))]
[assembly: PythonModule("RevitToRadiance", typeof(LanvenexModules.RevitToRadianceModule))]
[assembly: PythonModule("Export2Radiance_command", typeof(LanvenexModules.Export2Radiance_commandModule))]
[assembly: PythonModule("Revit2Evalglare", typeof(LanvenexModules.Revit2EvalglareModule))]
[assembly: PythonModule("RevitToEvalglare", typeof(LanvenexModules.RevitToEvalglareModule))]
[assembly: PythonModule("Revit2AftabFc", typeof(LanvenexModules.Revit2AftabFcModule))]
[assembly: PythonModule("RevitToLanvenexFc", typeof(LanvenexModules.RevitToLanvenexFcModule))]
[assembly: PythonModule("Data2Revit_2017", typeof(LanvenexModules.Data2Revit_2017Module))]
[assembly: PythonModule("Data2Revit", typeof(LanvenexModules.Data2RevitModule))]
[assembly: PythonModule("DataToRevit", typeof(LanvenexModules.DataToRevitModule))]
[assembly: PythonModule("createCalculationPoints_2017", typeof(LanvenexModules.createCalculationPoints_2017Module))]
[assembly: PythonModule("createCalculationPoints", typeof(LanvenexModules.createCalculationPointsModule))]
[assembly: PythonModule("Click2findMat", typeof(LanvenexModules.Click2findMatModule))]
[assembly: PythonModule("ClickToFindMaterial", typeof(LanvenexModules.ClickToFindMaterialModule))]
[assembly: PythonModule("materialForm_command", typeof(LanvenexModules.materialForm_commandModule))]
[assembly: PythonModule("ApplyMat2visibleElements", typeof(LanvenexModules.ApplyMat2visibleElementsModule))]
[assembly: PythonModule("FloorByTopo", typeof(LanvenexModules.FloorByTopoModule))]
[assembly: PythonModule("iesImport", typeof(LanvenexModules.iesImportModule))]
[assembly: PythonModule("reDoSimulation", typeof(LanvenexModules.reDoSimulationModule))]
[assembly: PythonModule("Revit2LanvenexSunPath", typeof(LanvenexModules.Revit2LanvenexSunPathModule))]
[assembly: PythonModule("LanvenexRad_ToolBox", typeof(LanvenexModules.LanvenexRad_ToolBoxModule))]
[assembly: PythonModule("Revit2updateView", typeof(LanvenexModules.Revit2updateViewModule))]
[assembly: PythonModule("windAnalysisPage", typeof(LanvenexModules.windAnalysisPageModule))]
[assembly: PythonModule("AdjustSectionBoxHeight", typeof(LanvenexModules.AdjustSectionBoxHeightModule))]
[assembly: PythonModule("CreateLightFamily", typeof(LanvenexModules.CreateLightFamilyModule))]
[assembly: PythonModule("createOuterShell", typeof(LanvenexModules.createOuterShellModule))]
[assembly: PythonModule("click2IDF_EnergyAnalysis", typeof(LanvenexModules.click2IDF_EnergyAnalysisModule))]
[assembly: PythonModule("offset_roomBoundaries", typeof(LanvenexModules.offset_roomBoundariesModule))]
[assembly: PythonModule("test_installation", typeof(LanvenexModules.test_installationModule))]
[assembly: PythonModule("test_installation_2017", typeof(LanvenexModules.test_installation_2017Module))]

namespace LanvenexModules
{
    public static class Calls
    {
        private static int picks;

        // Appends "module.function(arguments)" to calls.log in the installation folder this assembly was loaded from.
        public static void Log(string module, string function, params object[] args)
        {
            string line = module + "." + function + "(" + string.Join(", ", args.Select(Show)) + ")";
            Console.WriteLine(line);
            File.AppendAllText(Path.Combine(Path.GetDirectoryName(typeof(Calls).Assembly.Location), "calls.log"), line + Environment.NewLine);
        }

        // A document is shown by its title, a view by its name.
        private static string Show(object arg)
        {
            if (arg == null) return "None";
            if (arg is UIDocument) return ((UIDocument)arg).Document.Title;
            if (arg is Document) return ((Document)arg).Title;
            if (arg is Element) return ((Element)arg).Name;
            return arg.ToString();
        }

        // The Radiance export's result: a text made from the view's name.
        public static string Export(object view)
        {
            return "Radiance export of " + ((View)view).Name;
        }

        // A click on a surface: the next name in LANVENEX_PICKS (';'-separated), then "" (Esc), after which the picks start over.
        public static string NextPick()
        {
            string[] names = (Environment.GetEnvironmentVariable("LANVENEX_PICKS") ?? "").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            if (picks < names.Length) return names[picks++];
            picks = 0;
            return "";
        }
    }

    public static class Revit2Rad_2017Module
    {
        public static string RevitToRadiance(object uidoc, object view, object root, object ifc)
        {
            Calls.Log("Revit2Rad_2017", "RevitToRadiance", uidoc, view, root, ifc);
            return Calls.Export(view);
        }
    }

    public static class Revit2RadModule
    {
        public static string RevitToRadiance(object uidoc, object view, object root, object ifc)
        {
            Calls.Log("Revit2Rad", "RevitToRadiance", uidoc, view, root, ifc);
            return Calls.Export(view);
        }
    }

    public static class RevitToRadianceModule
    {
        public static string RevitToRadiance(object uidoc, object view, object root, object ifc)
        {
            Calls.Log("RevitToRadiance", "RevitToRadiance", uidoc, view, root, ifc);
            return Calls.Export(view);
        }
    }

    public static class Export2Radiance_commandModule
    {
        public static void Export2Radiance_command(object text, object uidoc)
        {
            Calls.Log("Export2Radiance_command", "Export2Radiance_command", text, uidoc);
        }
    }

    public static class Revit2EvalglareModule
    {
        public static void RevitToEvalglare(object uidoc, object root)
        {
            Calls.Log("Revit2Evalglare", "RevitToEvalglare", uidoc, root);
        }
    }

    public static class RevitToEvalglareModule
    {
        public static void RevitToEvalglare(object uidoc, object root)
        {
            Calls.Log("RevitToEvalglare", "RevitToEvalglare", uidoc, root);
        }
    }

    public static class Revit2AftabFcModule
    {
        public static void RevitToAftab(object uidoc, object root)
        {
            Calls.Log("Revit2AftabFc", "RevitToAftab", uidoc, root);
        }
    }

    public static class RevitToLanvenexFcModule
    {
        public static void RevitToLanvenexFc(object uidoc, object root)
        {
            Calls.Log("RevitToLanvenexFc", "RevitToLanvenexFc", uidoc, root);
        }
    }

    public static class Data2Revit_2017Module
    {
        public static void DataToRevit(object uidoc, object view, object root, object ifc)
        {
            Calls.Log("Data2Revit_2017", "DataToRevit", uidoc, view, root, ifc);
        }
    }

    public static class Data2RevitModule
    {
        public static void DataToRevit(object uidoc, object view, object root, object ifc)
        {
            Calls.Log("Data2Revit", "DataToRevit", uidoc, view, root, ifc);
        }
    }

    public static class DataToRevitModule
    {
        public static void DataToRevit(object uidoc, object view, object root, object ifc)
        {
            Calls.Log("DataToRevit", "DataToRevit", uidoc, view, root, ifc);
        }
    }

    public static class createCalculationPoints_2017Module
    {
        public static void createCalculationPoints(object uidoc, object view, object root)
        {
            Calls.Log("createCalculationPoints_2017", "createCalculationPoints", uidoc, view, root);
        }
    }

    public static class createCalculationPointsModule
    {
        public static void createCalculationPoints(object uidoc, object view, object root)
        {
            Calls.Log("createCalculationPoints", "createCalculationPoints", uidoc, view, root);
        }
    }

    public static class Click2findMatModule
    {
        public static void Click2findMaterial(object uidoc, object view, object root)
        {
            Calls.Log("Click2findMat", "Click2findMaterial", uidoc, view, root);
        }
    }

    public static class ClickToFindMaterialModule
    {
        public static string ClickToFindMaterial(object uidoc, object view, object root)
        {
            Calls.Log("ClickToFindMaterial", "ClickToFindMaterial", uidoc, view, root);
            return Calls.NextPick();
        }
    }

    public static class materialForm_commandModule
    {
        public static void materialForm_command(object root, object text, object document, object view, object ifc, object options)
        {
            Calls.Log("materialForm_command", "materialForm_command", root, text, document, view, ifc, options);
        }
    }

    public static class ApplyMat2visibleElementsModule
    {
        public static void applyMat2visibleElements(object uidoc, object view, object root)
        {
            Calls.Log("ApplyMat2visibleElements", "applyMat2visibleElements", uidoc, view, root);
        }
    }

    public static class FloorByTopoModule
    {
        public static void floorFromTopography(object uidoc, object view, object root)
        {
            Calls.Log("FloorByTopo", "floorFromTopography", uidoc, view, root);
        }

        public static void FloorByTopo(object uidoc, object view, object root)
        {
            Calls.Log("FloorByTopo", "FloorByTopo", uidoc, view, root);
        }
    }

    public static class iesImportModule
    {
        public static void iesImport(object uidoc, object view, object root)
        {
            Calls.Log("iesImport", "iesImport", uidoc, view, root);
        }
    }

    public static class reDoSimulationModule
    {
        public static void reDoSimulation(object uidoc, object view, object root)
        {
            Calls.Log("reDoSimulation", "reDoSimulation", uidoc, view, root);
        }
    }

    public static class Revit2LanvenexSunPathModule
    {
        public static void Revit2LanvenexSunPath(object uidoc, object root)
        {
            Calls.Log("Revit2LanvenexSunPath", "Revit2LanvenexSunPath", uidoc, root);
        }
    }

    public static class LanvenexRad_ToolBoxModule
    {
        public static void LanvenexRad_ToolBox(object uidoc, object root)
        {
            Calls.Log("LanvenexRad_ToolBox", "LanvenexRad_ToolBox", uidoc, root);
        }
    }

    public static class Revit2updateViewModule
    {
        public static void Revit2updateViewInterface(object uidoc, object root)
        {
            Calls.Log("Revit2updateView", "Revit2updateViewInterface", uidoc, root);
        }

        public static void Revit2updateView(object uidoc, object root)
        {
            Calls.Log("Revit2updateView", "Revit2updateView", uidoc, root);
        }
    }

    public static class windAnalysisPageModule
    {
        public static void windAnalysisPage(object uidoc, object view, object root)
        {
            Calls.Log("windAnalysisPage", "windAnalysisPage", uidoc, view, root);
        }
    }

    public static class AdjustSectionBoxHeightModule
    {
        public static void AdjustSectionBoxHeight(object uidoc)
        {
            Calls.Log("AdjustSectionBoxHeight", "AdjustSectionBoxHeight", uidoc);
        }
    }

    public static class CreateLightFamilyModule
    {
        public static void CreateLightFamily(object uidoc, object view, object root)
        {
            Calls.Log("CreateLightFamily", "CreateLightFamily", uidoc, view, root);
        }
    }

    public static class createOuterShellModule
    {
        public static void createOuterShell(object uidoc, object view, object root)
        {
            Calls.Log("createOuterShell", "createOuterShell", uidoc, view, root);
        }
    }

    public static class click2IDF_EnergyAnalysisModule
    {
        public static void click2IDF_EnergyAnalysis(object uidoc, object view, object root)
        {
            Calls.Log("click2IDF_EnergyAnalysis", "click2IDF_EnergyAnalysis", uidoc, view, root);
        }
    }

    public static class offset_roomBoundariesModule
    {
        public static void offset_roomBoundaries(object uidoc, object view, object root)
        {
            Calls.Log("offset_roomBoundaries", "offset_roomBoundaries", uidoc, view, root);
        }
    }

    public static class test_installationModule
    {
        public static void test_installation(object root)
        {
            Calls.Log("test_installation", "test_installation", root);
        }
    }

    public static class test_installation_2017Module
    {
        public static void test_installation(object root)
        {
            Calls.Log("test_installation_2017", "test_installation", root);
        }
    }
}
