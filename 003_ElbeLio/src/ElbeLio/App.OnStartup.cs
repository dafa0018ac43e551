/*
 * Registers the add-in's ribbon when Revit starts. It takes the panel from
 * ribbonPanel(application), builds a PushButtonData for each command that points at a command
 * class by full name inside this assembly, and attaches each one to that panel, either directly or
 * under one of seven split buttons. Each button also names an availability class, which Revit asks
 * whether the button may be used in the current document and view. The order of the AddItem and
 * AddPushButton calls is the order the buttons appear on the panel and in each drop-down. Last, it
 * hooks the a_Idling handler of this partial App to the Idling event.
 */
using System.Reflection;
using Autodesk.Revit.UI;

namespace ElbeLio
{
    partial class App
    {
        // Builds the LanvenexRad panel: one button per command, with 001's names, texts, split groups and availability classes.
        public Result OnStartup(UIControlledApplication application)
        {
            RibbonPanel ribbonPanel_myDP = ribbonPanel(application);

            // Path of the DLL this code is running from; every button passes it as its assembly,
            // so Revit loads each command class and availability class named below from this one
            // file.
            string AssemblyPath = Assembly.GetExecutingAssembly().Location;

            // A split button groups the push buttons later added to it into a drop-down on the
            // panel; its data holds only an internal name and a label.
            SplitButtonData exportToRadGrp = new SplitButtonData("cmd2Radiance_grp", "ExportToRadiance");
            // The command class is given as a string, so the compiler does not check that a
            // matching IExternalCommand class exists in this assembly.
            PushButtonData cmd2Radiance = new PushButtonData("cmd2Radiance", "ExportToRadiance", AssemblyPath,
               "ElbeLio.ExportToRad");
            cmd2Radiance.AvailabilityClassName = "ElbeLio.ButtonAccessibilityCheck_3d";
            // Each _IFC entry shares a split button with its non-IFC command but names
            // Button_alwaysDisable as its availability class.
            PushButtonData cmd2Radiance_IFC = new PushButtonData("cmd2Radiance_IFC", "ExportToRadiance_IFC", AssemblyPath,
               "LanlaVio.ExportToRad_IFC");
            cmd2Radiance_IFC.AvailabilityClassName = "ElbeLio.Button_alwaysDisable";
            // The installation test has no group of its own: it is added to the ExportToRadiance
            // split button after the two Radiance entries.
            PushButtonData cmd2test_setup = new PushButtonData("testInstallation", "TestInstallations", AssemblyPath,
              "IxleRia.test_InstallationFiles");
            // An availability class without the _3d suffix; the name is resolved at run time, so a
            // misspelling here is not caught by the build.
            cmd2test_setup.AvailabilityClassName = "ElbeLio.ButtonAccessibilityCheck";

            SplitButtonData findMatGrp = new SplitButtonData("click2Mat_grp", "ClickToFindMaterial");
            PushButtonData cmd2Mat = new PushButtonData("click2Mat", "ClickToFindMaterial", AssemblyPath,
               "FindMat_v24.ClickToFindMat");
            cmd2Mat.AvailabilityClassName = "ElbeLio.ButtonAccessibilityCheck_3d";
            PushButtonData cmd2Mat_IFC = new PushButtonData("click2Mat_IFC", "ClickToFindMaterial_IFC", AssemblyPath,
               "FindMat_IFC_v24.ClickToFindMat_IFC");
            cmd2Mat_IFC.AvailabilityClassName = "ElbeLio.Button_alwaysDisable";

            // The same two-entry pattern as the material group: a command with the _3d
            // availability class and its _IFC counterpart.
            SplitButtonData cmd2calPtsGrp = new SplitButtonData("cmd2calPoints_grp", "calculationPointsCreation");
            PushButtonData cmd2calPts = new PushButtonData("cmd2calPoints", "calculationPointsCreation", AssemblyPath,
               "BraveZo.calPointsCreation");
            cmd2calPts.AvailabilityClassName = "ElbeLio.ButtonAccessibilityCheck_3d";
            PushButtonData cmd2calPts_IFC = new PushButtonData("cmd2calPoints_IFC", "calculationPointsCreation_IFC", AssemblyPath,
               "DalraNix.calPointsCreation_IFC");
            cmd2calPts_IFC.AvailabilityClassName = "ElbeLio.Button_alwaysDisable";

            SplitButtonData importResGrp = new SplitButtonData("dat2Rev_grp", "ImportDatToRevit");
            PushButtonData dat2Rev = new PushButtonData("dat2Rev", "ImportDatToRevit", AssemblyPath,
               "AlteRex.ImportToRevit");
            dat2Rev.AvailabilityClassName = "ElbeLio.ButtonAccessibilityCheck";
            PushButtonData dat2Rev_IFC = new PushButtonData("dat2Rev_IFC", "ImportToRevit_IFC", AssemblyPath,
               "DraraTra.ImportToRevit_IFC");
            dat2Rev_IFC.AvailabilityClassName = "ElbeLio.Button_alwaysDisable";

            // From here to the IDF export, buttons are not grouped; each is added straight to the
            // panel further down.
            PushButtonData cmd2Lanvenex = new PushButtonData("cmdToLanvenex", "OpenLanvenexFC", AssemblyPath,
               "EvvaFen.OpenLanvenexFc");
            cmd2Lanvenex.AvailabilityClassName = "ElbeLio.ButtonAccessibilityCheck";

            PushButtonData cmd2Evalglare = new PushButtonData("cmdToEvalglare", "OpenEvlaglareGUI", AssemblyPath,
               "AldeFen.OpenEvlaglareGUI");
            cmd2Evalglare.AvailabilityClassName = "ElbeLio.ButtonAccessibilityCheck";

            PushButtonData cmd2OpenFoam = new PushButtonData("RevitToOpenFoam", "RevitToOpenFoam", AssemblyPath,
               "WindAnalysis_v24.ExportToOpenFoam");
            cmd2OpenFoam.AvailabilityClassName = "ElbeLio.ButtonAccessibilityCheck_3d";

            PushButtonData cmd2SunPath = new PushButtonData("cmdToLanvenexSunPath", "OpenSunPath", AssemblyPath,
               "SunPath_v24.OpenSunPath");
            cmd2SunPath.AvailabilityClassName = "ElbeLio.ButtonAccessibilityCheck";

            PushButtonData cmd2IdfExportEnergyAnalysis = new PushButtonData("cmdToEnergyAnalysis", "idfExport_EnergyAnalysis", AssemblyPath,
               "IDF_Energy_v24.IDF_EnergyAnalysis");
            cmd2IdfExportEnergyAnalysis.AvailabilityClassName = "ElbeLio.ButtonAccessibilityCheck_3d";

            // Four tool commands share this split button, all with the _3d availability class.
            SplitButtonData lanvenexTools = new SplitButtonData("cmd2Atfab_tools", "LanvenexTools");
            PushButtonData clickTo_lanvenexTool_mat2visibleElements = new PushButtonData("clickToApplyMat2visibleElements", "clickToApplyMaterialToVisibleElements", AssemblyPath,
               "ApplyMat2visibleElements_v24.ApplyMat2visibleElements");
            clickTo_lanvenexTool_mat2visibleElements.AvailabilityClassName = "ElbeLio.ButtonAccessibilityCheck_3d";
            PushButtonData clickTo_lanvenexTool_outerShell = new PushButtonData("clickToCreateOuterShell", "clickToCreateOuterShellPage", AssemblyPath,
               "CreateOuterShell_v24.clickToCreateOuterShellPage");
            clickTo_lanvenexTool_outerShell.AvailabilityClassName = "ElbeLio.ButtonAccessibilityCheck_3d";
            PushButtonData clickTo_lanvenexTool_offsetBoundaries = new PushButtonData("clickToOffsetBoundaries", "clickToOffsetBoundariesPage", AssemblyPath,
               "OffsetBoundaries_v24.clickToOffsetBoundariesPage");
            clickTo_lanvenexTool_offsetBoundaries.AvailabilityClassName = "ElbeLio.ButtonAccessibilityCheck_3d";
            PushButtonData clickTo_lanvenexTool_floorByTopo = new PushButtonData("clickToMakeFloorByTopo", "clickToMakeFloorByTopography", AssemblyPath,
               "FloorByTopo_v24.FloorByTopo");
            clickTo_lanvenexTool_floorByTopo.AvailabilityClassName = "ElbeLio.ButtonAccessibilityCheck_3d";

            // Two view tools in one split button, both with the _3d availability class.
            SplitButtonData lanvenexViewTools = new SplitButtonData("cmd2Atfab_viewTools", "LanvenexViewTools");
            PushButtonData clickTo_lanvenexViewTools_viewUpdate = new PushButtonData("clickToUpdateView", "ClickToViewUpdatePage", AssemblyPath,
                "ViewUpdate_v24.ClickToViewUpdatePage");
            clickTo_lanvenexViewTools_viewUpdate.AvailabilityClassName = "ElbeLio.ButtonAccessibilityCheck_3d";
            PushButtonData clickTo_lanvenexViewTools_sectionBox = new PushButtonData("clickToAdjustSectionBoxHeight", "clickToAdjustSectionBoxHeight", AssemblyPath,
                "AdjustSectionBoxHeight_v24.clickToAdjustSectionBoxHeight");
            clickTo_lanvenexViewTools_sectionBox.AvailabilityClassName = "ElbeLio.ButtonAccessibilityCheck_3d";

            PushButtonData clickTo_toolBox = new PushButtonData("cmdToToolBox", "OpenToolBox", AssemblyPath,
               "ToolBox_v24.OpenToolBox");
            clickTo_toolBox.AvailabilityClassName = "ElbeLio.ButtonAccessibilityCheck";

            // Two luminaire entries; the IES import is the only button on this panel given the
            // _family availability class.
            SplitButtonData lanvenexAddLuminaire = new SplitButtonData("cmd2Atfab_addLuminaire", "LanvenexAddLuminaire");
            PushButtonData clickTo_createLight = new PushButtonData("clickToAddLumianire", "CreateLuminaireFamily", AssemblyPath,
               "CreateLightFamily_v24.CreateLightFamily");
            clickTo_createLight.AvailabilityClassName = "ElbeLio.ButtonAccessibilityCheck_3d";
            PushButtonData clickTo_importIesFile = new PushButtonData("clickToimportIESFile", "IESFileToLightFamily", AssemblyPath,
               "ImportIESFileToLightFamily_v24.ImportIESFileToLightFamily");
            clickTo_importIesFile.AvailabilityClassName = "ElbeLio.ButtonAccessibilityCheck_family";

            // AddItem returns the base RibbonItem; the as-cast recovers the SplitButton created
            // from SplitButtonData so push buttons can be added to it. If another item type came
            // back, the cast would give null and the next line would throw NullReferenceException.
            SplitButton splitBut_0 = ribbonPanel_myDP.AddItem(exportToRadGrp) as SplitButton;
            // Drop-down order follows the order of these calls: Radiance, Radiance IFC, then the
            // installation test.
            splitBut_0.AddPushButton(cmd2Radiance);
            splitBut_0.AddPushButton(cmd2Radiance_IFC);
            splitBut_0.AddPushButton(cmd2test_setup);

            SplitButton splitBut_1 = ribbonPanel_myDP.AddItem(findMatGrp) as SplitButton;
            splitBut_1.AddPushButton(cmd2Mat);
            splitBut_1.AddPushButton(cmd2Mat_IFC);

            SplitButton splitBut_2 = ribbonPanel_myDP.AddItem(cmd2calPtsGrp) as SplitButton;
            splitBut_2.AddPushButton(cmd2calPts);
            splitBut_2.AddPushButton(cmd2calPts_IFC);

            SplitButton splitBut_3 = ribbonPanel_myDP.AddItem(importResGrp) as SplitButton;
            splitBut_3.AddPushButton(dat2Rev);
            splitBut_3.AddPushButton(dat2Rev_IFC);

            // Five standalone buttons, placed after the four split buttons above and in this
            // order.
            ribbonPanel_myDP.AddItem(cmd2Lanvenex);
            ribbonPanel_myDP.AddItem(cmd2Evalglare);
            ribbonPanel_myDP.AddItem(cmd2OpenFoam);
            ribbonPanel_myDP.AddItem(cmd2SunPath);
            ribbonPanel_myDP.AddItem(cmd2IdfExportEnergyAnalysis);

            // The tools and view-tools split buttons come after the standalone buttons, then the
            // toolbox, and the luminaire group comes last.
            SplitButton splitBut_4 = ribbonPanel_myDP.AddItem(lanvenexTools) as SplitButton;
            splitBut_4.AddPushButton(clickTo_lanvenexTool_mat2visibleElements);
            splitBut_4.AddPushButton(clickTo_lanvenexTool_outerShell);
            splitBut_4.AddPushButton(clickTo_lanvenexTool_offsetBoundaries);
            splitBut_4.AddPushButton(clickTo_lanvenexTool_floorByTopo);

            SplitButton splitBut_5 = ribbonPanel_myDP.AddItem(lanvenexViewTools) as SplitButton;
            splitBut_5.AddPushButton(clickTo_lanvenexViewTools_viewUpdate);
            splitBut_5.AddPushButton(clickTo_lanvenexViewTools_sectionBox);

            ribbonPanel_myDP.AddItem(clickTo_toolBox);

            SplitButton splitBut_6 = ribbonPanel_myDP.AddItem(lanvenexAddLuminaire) as SplitButton;
            splitBut_6.AddPushButton(clickTo_createLight);
            splitBut_6.AddPushButton(clickTo_importIesFile);

            // Revit raises Idling repeatedly whenever it is idle, so a_Idling runs many times per
            // session, not once.
            application.Idling += new System.EventHandler<Autodesk.Revit.UI.Events.IdlingEventArgs>(a_Idling);

            // Reached only if every panel call above succeeded; an exception thrown before this
            // point skips it.
            return Result.Succeeded;
        }
    }
}
