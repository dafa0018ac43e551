/*
 * Builds this add-in's ribbon when Revit starts: the panel comes from ribbonPanel(application),
 * each command becomes a PushButtonData naming a command class in this assembly and an
 * availability class, and the buttons are then attached to the panel directly or inside one of
 * seven split buttons. Creating the data objects and attaching them are separate passes, so a new
 * button needs both a PushButtonData and an AddItem or AddPushButton call placed where it should
 * appear. Finally the a_ApplicationClosing and a_Idling handlers of this partial App are
 * subscribed to the application's events.
 */
using System.Reflection;
using Autodesk.Revit.UI;

namespace ZalmeTro
{
    partial class App
    {
        // Builds the LanvenexRad panel: one button per command, with 001's names, texts, split groups and availability classes.
        public Result OnStartup(UIControlledApplication application)
        {
            RibbonPanel ribbonPanel_myDP = ribbonPanel(application);

            // Location of the running add-in DLL, given to every PushButtonData so Revit looks up
            // each named class in this same file.
            string AssemblyPath = Assembly.GetExecutingAssembly().Location;

            // Split button data carries only an internal name and the label; its commands come
            // from the push buttons added to it below.
            SplitButtonData exportToRadGrp = new SplitButtonData("cmd2Radiance_grp", "ExportToRadiance");
            // The class name is a plain string, so renaming the command class is not caught at
            // compile time.
            PushButtonData cmd2Radiance = new PushButtonData("cmd2Radiance", "ExportToRadiance", AssemblyPath,
               "SysaFen.ExportToRad");
            cmd2Radiance.AvailabilityClassName = "ZalmeTro.ButtonAccessibilityCheck_3d";
            // The _IFC command sits beside its Radiance counterpart in the drop-down but is given
            // Button_alwaysDisable as its availability class.
            PushButtonData cmd2Radiance_IFC = new PushButtonData("cmd2Radiance_IFC", "ExportToRadiance_IFC", AssemblyPath,
               "CybeTra.ExportToRad_IFC");
            cmd2Radiance_IFC.AvailabilityClassName = "ZalmeTro.Button_alwaysDisable";
            // Belongs to the ExportToRadiance group and is appended after the two Radiance
            // entries.
            PushButtonData cmd2test_setup = new PushButtonData("testInstallation", "TestInstallations", AssemblyPath,
              "PelbeFen.test_InstallationFiles");
            cmd2test_setup.AvailabilityClassName = "ZalmeTro.ButtonAccessibilityCheck";

            // The material finder and its _IFC variant, grouped the same way as the Radiance pair.
            SplitButtonData findMatGrp = new SplitButtonData("click2Mat_grp", "ClickToFindMaterial");
            PushButtonData cmd2Mat = new PushButtonData("click2Mat", "ClickToFindMaterial", AssemblyPath,
               "FindMat_v26.ClickToFindMat");
            cmd2Mat.AvailabilityClassName = "ZalmeTro.ButtonAccessibilityCheck_3d";
            PushButtonData cmd2Mat_IFC = new PushButtonData("click2Mat_IFC", "ClickToFindMaterial_IFC", AssemblyPath,
               "FindMat_IFC_v26.ClickToFindMat_IFC");
            cmd2Mat_IFC.AvailabilityClassName = "ZalmeTro.Button_alwaysDisable";

            SplitButtonData cmd2calPtsGrp = new SplitButtonData("cmd2calPoints_grp", "calculationPointsCreation");
            PushButtonData cmd2calPts = new PushButtonData("cmd2calPoints", "calculationPointsCreation", AssemblyPath,
               "VelsaRen.calPointsCreation");
            cmd2calPts.AvailabilityClassName = "ZalmeTro.ButtonAccessibilityCheck_3d";
            PushButtonData cmd2calPts_IFC = new PushButtonData("cmd2calPoints_IFC", "calculationPointsCreation_IFC", AssemblyPath,
               "FendaVo.calPointsCreation_IFC");
            cmd2calPts_IFC.AvailabilityClassName = "ZalmeTro.Button_alwaysDisable";

            // In the import pair, the non-IFC import uses the plain availability class rather than
            // the _3d one used by the material and calculation-point commands.
            SplitButtonData importResGrp = new SplitButtonData("dat2Rev_grp", "ImportDatToRevit");
            PushButtonData dat2Rev = new PushButtonData("dat2Rev", "ImportDatToRevit", AssemblyPath,
               "SyreLin.ImportToRevit");
            dat2Rev.AvailabilityClassName = "ZalmeTro.ButtonAccessibilityCheck";
            PushButtonData dat2Rev_IFC = new PushButtonData("dat2Rev_IFC", "ImportToRevit_IFC", AssemblyPath,
               "AftabImport_IFC_v26.ImportToRevit_IFC");
            dat2Rev_IFC.AvailabilityClassName = "ZalmeTro.Button_alwaysDisable";

            // Standalone buttons from here to the IDF export; each gets its own AddItem call
            // below.
            PushButtonData cmd2Lanvenex = new PushButtonData("cmdToLanvenex", "OpenLanvenexFC", AssemblyPath,
               "AftabFC_v26.OpenAftabFc");
            cmd2Lanvenex.AvailabilityClassName = "ZalmeTro.ButtonAccessibilityCheck";

            PushButtonData cmd2Evalglare = new PushButtonData("cmdToEvalglare", "OpenEvlaglareGUI", AssemblyPath,
               "AftabEvlaglare_v26.OpenEvlaglareGUI");
            cmd2Evalglare.AvailabilityClassName = "ZalmeTro.ButtonAccessibilityCheck";

            PushButtonData cmd2OpenFoam = new PushButtonData("RevitToOpenFoam", "RevitToOpenFoam", AssemblyPath,
               "WindAnalysis_v26.ExportToOpenFoam");
            cmd2OpenFoam.AvailabilityClassName = "ZalmeTro.ButtonAccessibilityCheck_3d";

            PushButtonData cmd2SunPath = new PushButtonData("cmdToLanvenexSunPath", "OpenSunPath", AssemblyPath,
               "SunPath_v26.OpenSunPath");
            cmd2SunPath.AvailabilityClassName = "ZalmeTro.ButtonAccessibilityCheck";

            PushButtonData cmd2IdfExportEnergyAnalysis = new PushButtonData("cmdToEnergyAnalysis", "idfExport_EnergyAnalysis", AssemblyPath,
               "IDF_Energy_v26.IDF_EnergyAnalysis");
            cmd2IdfExportEnergyAnalysis.AvailabilityClassName = "ZalmeTro.ButtonAccessibilityCheck_3d";

            // Three tool commands share this split button, all with the _3d availability class.
            SplitButtonData lanvenexTools = new SplitButtonData("cmd2Atfab_tools", "LanvenexTools");
            PushButtonData clickTo_lanvenexTool_mat2visibleElements = new PushButtonData("clickToApplyMat2visibleElements", "clickToApplyMaterialToVisibleElements", AssemblyPath,
               "ApplyMat2visibleElements_v26.ApplyMat2visibleElements");
            clickTo_lanvenexTool_mat2visibleElements.AvailabilityClassName = "ZalmeTro.ButtonAccessibilityCheck_3d";
            PushButtonData clickTo_lanvenexTool_outerShell = new PushButtonData("clickToCreateOuterShell", "clickToCreateOuterShellPage", AssemblyPath,
               "CreateOuterShell_v26.clickToCreateOuterShellPage");
            clickTo_lanvenexTool_outerShell.AvailabilityClassName = "ZalmeTro.ButtonAccessibilityCheck_3d";
            PushButtonData clickTo_lanvenexTool_offsetBoundaries = new PushButtonData("clickToOffsetBoundaries", "clickToOffsetBoundariesPage", AssemblyPath,
               "OffsetBoundaries_v26.clickToOffsetBoundariesPage");
            clickTo_lanvenexTool_offsetBoundaries.AvailabilityClassName = "ZalmeTro.ButtonAccessibilityCheck_3d";

            // A split button that receives a single push button below.
            SplitButtonData lanvenexViewTools = new SplitButtonData("cmd2Atfab_viewTools", "LanvenexViewTools");
            PushButtonData clickTo_lanvenexViewTools_viewUpdate = new PushButtonData("clickToUpdateView", "ClickToViewUpdatePage", AssemblyPath,
                "ViewUpdate_v26.ClickToViewUpdatePage");
            clickTo_lanvenexViewTools_viewUpdate.AvailabilityClassName = "ZalmeTro.ButtonAccessibilityCheck_3d";

            PushButtonData clickTo_toolBox = new PushButtonData("cmdToToolBox", "OpenToolBox", AssemblyPath,
               "ToolBox_v26.OpenToolBox");
            clickTo_toolBox.AvailabilityClassName = "ZalmeTro.ButtonAccessibilityCheck";

            // Of the two luminaire entries, the IES import alone uses the _family availability
            // class; the other uses _3d.
            SplitButtonData lanvenexAddLuminaire = new SplitButtonData("cmd2Atfab_addLuminaire", "LanvenexAddLuminaire");
            PushButtonData clickTo_createLight = new PushButtonData("clickToAddLumianire", "CreateLuminaireFamily", AssemblyPath,
               "CreateLightFamily_v26.CreateLightFamily");
            clickTo_createLight.AvailabilityClassName = "ZalmeTro.ButtonAccessibilityCheck_3d";
            PushButtonData clickTo_importIesFile = new PushButtonData("clickToimportIESFile", "IESFileToLightFamily", AssemblyPath,
               "ImportIESFileToLightFamily_v26.ImportIESFileToLightFamily");
            clickTo_importIesFile.AvailabilityClassName = "ZalmeTro.ButtonAccessibilityCheck_family";

            // AddItem returns a RibbonItem; the as-cast gives the SplitButton made from
            // SplitButtonData. If another item type came back, it would give null and the next
            // call would fail.
            SplitButton splitBut_0 = ribbonPanel_myDP.AddItem(exportToRadGrp) as SplitButton;
            // Entries appear in the drop-down in the order they are added.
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

            // Five standalone buttons follow the four split groups, in this order.
            ribbonPanel_myDP.AddItem(cmd2Lanvenex);
            ribbonPanel_myDP.AddItem(cmd2Evalglare);
            ribbonPanel_myDP.AddItem(cmd2OpenFoam);
            ribbonPanel_myDP.AddItem(cmd2SunPath);
            ribbonPanel_myDP.AddItem(cmd2IdfExportEnergyAnalysis);

            // The tools group comes next, then the view-tools group and the toolbox button, and
            // the luminaire group closes the panel.
            SplitButton splitBut_4 = ribbonPanel_myDP.AddItem(lanvenexTools) as SplitButton;
            splitBut_4.AddPushButton(clickTo_lanvenexTool_mat2visibleElements);
            splitBut_4.AddPushButton(clickTo_lanvenexTool_outerShell);
            splitBut_4.AddPushButton(clickTo_lanvenexTool_offsetBoundaries);

            SplitButton splitBut_5 = ribbonPanel_myDP.AddItem(lanvenexViewTools) as SplitButton;
            splitBut_5.AddPushButton(clickTo_lanvenexViewTools_viewUpdate);

            ribbonPanel_myDP.AddItem(clickTo_toolBox);

            SplitButton splitBut_6 = ribbonPanel_myDP.AddItem(lanvenexAddLuminaire) as SplitButton;
            splitBut_6.AddPushButton(clickTo_createLight);
            splitBut_6.AddPushButton(clickTo_importIesFile);

            // Revit raises ApplicationClosing as it starts to shut down, which is when
            // a_ApplicationClosing runs.
            application.ApplicationClosing += new System.EventHandler<Autodesk.Revit.UI.Events.ApplicationClosingEventArgs>(a_ApplicationClosing);
            // Idling fires repeatedly while Revit waits for input, so a_Idling runs many times,
            // not once.
            application.Idling += new System.EventHandler<Autodesk.Revit.UI.Events.IdlingEventArgs>(a_Idling);

            // Returned only after the panel is fully built and both handlers are attached.
            return Result.Succeeded;
        }
    }
}
