/*
 * Sets up a Revit add-in at startup. It finds an installation root by searching the folders of the
 * PATH variable for an executable, then builds one ribbon tab and panel whose split buttons and
 * push buttons each name a command class and an availability class. OnStartup works in a fixed
 * order: locate the root, get the panel from ribbonPanel, create all button data, add it to the
 * panel, then attach tooltips, icons from the root's bitmaps folder, long descriptions and F1
 * help, and finally subscribe to application events. If no root is found it returns Result.Failed
 * before touching the ribbon. OnShutdown hands Python.NET engine shutdown to a background task.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Events;
using System.Windows.Media.Imaging;
using Python.Runtime;
using System.Threading.Tasks;


namespace MireVex
{
    /// <summary>
    /// Revit calls OnStartup once when it loads this application and OnShutdown once when the
    /// session closes. The class keeps no fields between the two calls, so each one works only from
    /// its argument and the process environment.
    /// </summary>
    class App : IExternalApplication
    {

        /// <summary>
        /// Returns the first PATH folder, exactly as written in PATH, that holds filename, or
        /// String.Empty if none does. Both checks are needed because PATH entries may or may not
        /// end in a backslash. For PATH "D:\A;D:\Tools\" and filename "x.exe", the entry "D:\A" is
        /// tried as "D:\Ax.exe" and then as "D:\A\x.exe". If D:\Tools\x.exe exists, the result is
        /// "D:\Tools\" with its trailing backslash kept.
        /// </summary>
        private string LocateEXE(string filename)
        {
            // Get the path ready.
            string path = System.Environment.GetEnvironmentVariable("path");
            // Splitting on ';' keeps empty entries, so a doubled or trailing ';' yields an empty
            // folder. The filename is then tested relative to the process's current directory, and
            // a hit there returns an empty string, which looks the same as not found to the
            // caller.
            string[] folders = path.Split(';');
            foreach (string folder in folders)
                if (System.IO.File.Exists(folder + filename))
                    return (folder);
                else if (System.IO.File.Exists(folder + @"\" + filename))
                    return (folder);
            // The empty string is the not-found signal that OnStartup tests for, after one more
            // transform of the result.
            return String.Empty;
        }

        /// <summary>
        /// The event handler indicating the application received a timer Idling event
        /// </summary>
        private void a_Idling(object sender, IdlingEventArgs e)
        {
        }
        /// <summary>
        /// The event handler indicating the application is closing.
        /// </summary>
        private void a_ApplicationClosing(object sender, ApplicationClosingEventArgs e)
        {
        }
        /// <summary>
        /// Gets or creates the panel that every button goes into. Both create calls sit in empty
        /// catch blocks because Revit throws when a tab or panel with that name already exists, for
        /// example when it was created earlier. The panel is then found by name rather than taken
        /// from the create call, so the new case and the existing case end at the same lookup.
        /// </summary>
        public RibbonPanel ribbonPanel(UIControlledApplication a)
        {
            // Create a custom ribbon tab
            String tabName = "LanvenexSoft";
            RibbonPanel ribbonPanel = null;
            try
            {
                a.CreateRibbonTab(tabName);
            }
            catch { }

            // Add a new ribbon panel
            try
            {
                // The panel returned here is discarded; the lookup below is the only source of the
                // method's result.
                RibbonPanel existpanel = a.CreateRibbonPanel(tabName, "LanvenexRad");
            }
            catch
            {

            }
            // GetRibbonPanels(tabName) lists only the panels on this tab, so a panel of the same
            // name on another tab cannot be picked up.
            List<RibbonPanel> rp = a.GetRibbonPanels(tabName);

            foreach (RibbonPanel item in rp)
            {
                // Names are compared with ordinary case-sensitive string equality. The loop does
                // not break, so if several panels matched, the last one would be returned.
                if (item.Name == "LanvenexRad")
                {
                    ribbonPanel = item;
                }
            }
            // Null if no panel with the name is found on the tab. OnStartup passes this result
            // straight to AddItem, so a non-null panel is needed there.
            return ribbonPanel;
        }
        public Result OnStartup(UIControlledApplication application)
        {
            // The root must be located first because every icon path below is built from it. The
            // found folder goes through TrimBinFolder before use, and only an empty result of that
            // call stops startup.
            string pathaftabInitial = LocateEXE("lanvenex_initial.exe");
            pathaftabInitial = DorleVio.ExportToRad.TrimBinFolder(pathaftabInitial);
            // Returning Failed here means no tab, panel, button or event subscription is created
            // for this session.
            if (pathaftabInitial == String.Empty)
            {
                TaskDialog.Show("Error", "No folder of the path variable holds lanvenex_initial.exe: the LanvenexRad installation was not found.");
                return Result.Failed;
            }
            string installationFile = pathaftabInitial + @"\bin\python";

            // The panel is fetched once and every AddItem call below targets it, so the order of
            // those calls sets the left-to-right order of items on the panel.
            RibbonPanel ribbonPanel_myDP = ribbonPanel(application);

            // Every button points at this same assembly file. Revit loads the command class named
            // in each PushButtonData from it by full type name when the button is clicked. The
            // compiler does not check these strings, so renaming or moving a command class means
            // updating its string here.
            string AssemblyPath = Assembly.GetExecutingAssembly().Location;

            // For both SplitButtonData and PushButtonData, the first argument is the internal
            // name, which Revit requires to be unique within the panel, and the second is the text
            // shown on the ribbon.
            SplitButtonData exportToRadGrp = new SplitButtonData("cmd2Radiance_grp", "ExportToRadiance");
            PushButtonData cmd2Radiance = new PushButtonData("cmd2Radiance", "ExportToRadiance", AssemblyPath,
               "DorleVio.ExportToRad");
            // AvailabilityClassName is another full type name, resolved from the same assembly,
            // that Revit asks whether the button is enabled in the current context. Four such
            // classes are named on this panel: ButtonAccessibilityCheck,
            // ButtonAccessibilityCheck_3d, ButtonAccessibilityCheck_family and
            // Button_alwaysDisable. Which one a button gets decides when it can be clicked.
            cmd2Radiance.AvailabilityClassName = "MireVex.ButtonAccessibilityCheck_3d";
            PushButtonData cmd2Radiance_IFC = new PushButtonData("cmd2Radiance_IFC", "ExportToRadiance_IFC", AssemblyPath,
               "FenreTix.ExportToRad_IFC");
            // The IFC variant in each group gets its own availability class string, separate from
            // the one on the main button of that group.
            cmd2Radiance_IFC.AvailabilityClassName = "MireVex.Button_alwaysDisable";
            // The installation test shares the export group's split button but uses
            // ButtonAccessibilityCheck rather than the _3d class given to the export button beside
            // it.
            PushButtonData cmd2test_setup = new PushButtonData("testInstallation", "TestInstallations", AssemblyPath,
              "ObriTor.test_InstallationFiles");
            cmd2test_setup.AvailabilityClassName = "MireVex.ButtonAccessibilityCheck";

            // The material group pairs the main command with its IFC variant: the main one uses
            // the _3d class and the IFC one Button_alwaysDisable, the same split as the export and
            // calculation-points groups.
            SplitButtonData findMatGrp = new SplitButtonData("click2Mat_grp", "ClickToFindMaterial");
            PushButtonData cmd2Mat = new PushButtonData("click2Mat", "ClickToFindMaterial", AssemblyPath,
               "FindMat_v25.ClickToFindMat");
            cmd2Mat.AvailabilityClassName = "MireVex.ButtonAccessibilityCheck_3d";
            PushButtonData cmd2Mat_IFC = new PushButtonData("click2Mat_IFC", "ClickToFindMaterial_IFC", AssemblyPath,
               "FindMat_IFC_v25.ClickToFindMat_IFC");
            cmd2Mat_IFC.AvailabilityClassName = "MireVex.Button_alwaysDisable";

            SplitButtonData cmd2calPtsGrp = new SplitButtonData("cmd2calPoints_grp", "calculationPointsCreation");
            PushButtonData cmd2calPts = new PushButtonData("cmd2calPoints", "calculationPointsCreation", AssemblyPath,
               "LanlaNia.calPointsCreation");
            cmd2calPts.AvailabilityClassName = "MireVex.ButtonAccessibilityCheck_3d";
            PushButtonData cmd2calPts_IFC = new PushButtonData("cmd2calPoints_IFC", "calculationPointsCreation_IFC", AssemblyPath,
               "QuateTix.calPointsCreation_IFC");
            cmd2calPts_IFC.AvailabilityClassName = "MireVex.Button_alwaysDisable";

            // In the import group the main button uses ButtonAccessibilityCheck, not the _3d class
            // used by the main buttons of the three groups before it.
            SplitButtonData importResGrp = new SplitButtonData("dat2Rev_grp", "ImportDatToRevit");
            PushButtonData dat2Rev = new PushButtonData("dat2Rev", "ImportDatToRevit", AssemblyPath,
               "EvdaTo.ImportToRevit");
            dat2Rev.AvailabilityClassName = "MireVex.ButtonAccessibilityCheck";
            PushButtonData dat2Rev_IFC = new PushButtonData("dat2Rev_IFC", "ImportToRevit_IFC", AssemblyPath,
               "AlreLio.ImportToRevit_IFC");
            dat2Rev_IFC.AvailabilityClassName = "MireVex.Button_alwaysDisable";

            // Buttons declared without a SplitButtonData are added below as stand-alone push
            // buttons on the panel.
            PushButtonData cmd2Lanvenex = new PushButtonData("cmdToLanvenex", "OpenLanvenexFC", AssemblyPath,
               "RenleVio.OpenLanvenexFc");
            cmd2Lanvenex.AvailabilityClassName = "MireVex.ButtonAccessibilityCheck";

            PushButtonData cmd2Evalglare = new PushButtonData("cmdToEvalglare", "OpenEvlaglareGUI", AssemblyPath,
               "MineRo.OpenEvlaglareGUI");
            cmd2Evalglare.AvailabilityClassName = "MireVex.ButtonAccessibilityCheck";

            // The command class strings name types in many different namespaces, none of them
            // MireVex, while every availability class is given under MireVex.
            PushButtonData cmd2OpenFoam = new PushButtonData("RevitToOpenFoam", "RevitToOpenFoam", AssemblyPath,
               "WindAnalysis_v25.ExportToOpenFoam");
            cmd2OpenFoam.AvailabilityClassName = "MireVex.ButtonAccessibilityCheck_3d";
            
            PushButtonData cmd2SunPath = new PushButtonData("cmdToLanvenexSunPath", "OpenSunPath", AssemblyPath,
               "SunPath_v25.OpenSunPath");
            cmd2SunPath.AvailabilityClassName = "MireVex.ButtonAccessibilityCheck";

            PushButtonData cmd2IdfExportEnergyAnalysis = new PushButtonData("cmdToEnergyAnalysis", "idfExport_EnergyAnalysis", AssemblyPath,
               "IDF_Energy_v25.IDF_EnergyAnalysis");
            cmd2IdfExportEnergyAnalysis.AvailabilityClassName = "MireVex.ButtonAccessibilityCheck_3d";

            // These data objects only describe buttons. Nothing appears on the ribbon until they
            // are passed to AddItem or AddPushButton further down, and the drop-down order comes
            // from those calls, not from the order of declaration here.
            SplitButtonData lanvenexTools = new SplitButtonData("cmd2Atfab_tools", "LanvenexTools");
            PushButtonData clickTo_lanvenexTool_mat2visibleElements = new PushButtonData("clickToApplyMat2visibleElements", "clickToApplyMaterialToVisibleElements", AssemblyPath,
               "ApplyMat2visibleElements_v25.ApplyMat2visibleElements");
            clickTo_lanvenexTool_mat2visibleElements.AvailabilityClassName = "MireVex.ButtonAccessibilityCheck_3d";
            PushButtonData clickTo_lanvenexTool_outerShell = new PushButtonData("clickToCreateOuterShell", "clickToCreateOuterShellPage", AssemblyPath,
               "CreateOuterShell_v25.clickToCreateOuterShellPage");
            clickTo_lanvenexTool_outerShell.AvailabilityClassName = "MireVex.ButtonAccessibilityCheck_3d";
            PushButtonData clickTo_lanvenexTool_offsetBoundaries = new PushButtonData("clickToOffsetBoundaries", "clickToOffsetBoundariesPage", AssemblyPath,
               "OffsetBoundaries_v25.clickToOffsetBoundariesPage");
            clickTo_lanvenexTool_offsetBoundaries.AvailabilityClassName = "MireVex.ButtonAccessibilityCheck_3d";

            // A split button with a single member still needs its own SplitButtonData and is
            // filled by one AddPushButton call below.
            SplitButtonData lanvenexViewTools = new SplitButtonData("cmd2Atfab_viewTools", "LanvenexViewTools");
            PushButtonData clickTo_lanvenexViewTools_viewUpdate = new PushButtonData("clickToUpdateView", "ClickToViewUpdatePage", AssemblyPath,
                "ViewUpdate_v25.ClickToViewUpdatePage");
            clickTo_lanvenexViewTools_viewUpdate.AvailabilityClassName = "MireVex.ButtonAccessibilityCheck_3d";

            PushButtonData clickTo_toolBox = new PushButtonData("cmdToToolBox", "OpenToolBox", AssemblyPath,
               "ToolBox_v25.OpenToolBox");
            clickTo_toolBox.AvailabilityClassName = "MireVex.ButtonAccessibilityCheck";

            SplitButtonData lanvenexAddLuminaire = new SplitButtonData("cmd2Atfab_addLuminaire", "LanvenexAddLuminaire");
            PushButtonData clickTo_createLight = new PushButtonData("clickToAddLumianire", "CreateLuminaireFamily", AssemblyPath,
               "CreateLightFamily_v25.CreateLightFamily");
            clickTo_createLight.AvailabilityClassName = "MireVex.ButtonAccessibilityCheck_3d";
            PushButtonData clickTo_importIesFile = new PushButtonData("clickToimportIESFile", "IESFileToLightFamily", AssemblyPath,
               "ImportIESFileToLightFamily_v25.ImportIESFileToLightFamily");
            // Only this button uses the _family availability class; the other button in its group
            // uses the _3d class.
            clickTo_importIesFile.AvailabilityClassName = "MireVex.ButtonAccessibilityCheck_family";


            // AddItem returns a RibbonItem; for SplitButtonData that item is the created split
            // button, so the as-cast yields it here. The split button's drop-down follows the
            // order of the AddPushButton calls.
            SplitButton splitBut_0 = ribbonPanel_myDP.AddItem(exportToRadGrp) as SplitButton;
            // The PushButton references returned here are kept because the tooltip, image and help
            // sections below set those properties on the live ribbon buttons.
            PushButton pushBut_0 = splitBut_0.AddPushButton(cmd2Radiance);
            PushButton pushBut_ifcOnly = splitBut_0.AddPushButton(cmd2Radiance_IFC);
            PushButton pushBut_testradSetup = splitBut_0.AddPushButton(cmd2test_setup);

            SplitButton splitBut_1 = ribbonPanel_myDP.AddItem(findMatGrp) as SplitButton;
            PushButton pushBut_findMat = splitBut_1.AddPushButton(cmd2Mat);
            PushButton pushBut_findMat_ifcOnly = splitBut_1.AddPushButton(cmd2Mat_IFC);

            SplitButton splitBut_2 = ribbonPanel_myDP.AddItem(cmd2calPtsGrp) as SplitButton;
            PushButton pushBut_calPts = splitBut_2.AddPushButton(cmd2calPts);
            PushButton pushBut_calPts_ifcOnly = splitBut_2.AddPushButton(cmd2calPts_IFC);

            SplitButton splitBut_3 = ribbonPanel_myDP.AddItem(importResGrp) as SplitButton;
            PushButton pushBut_dat2Rev = splitBut_3.AddPushButton(dat2Rev);
            PushButton pushBut_dat2Rev_ifcOnly = splitBut_3.AddPushButton(dat2Rev_IFC);

            // The panel reads, in AddItem order: the export, material, calculation-points and
            // import split buttons, then five stand-alone buttons, then the tools and view-tools
            // split buttons, the toolbox button and the luminaire split button. The cast to
            // PushButton matches because PushButtonData was passed.
            PushButton cmdToLanvenex_falseColor = ribbonPanel_myDP.AddItem(cmd2Lanvenex) as PushButton;

            PushButton cmdToLanvenex_evalGLare = ribbonPanel_myDP.AddItem(cmd2Evalglare) as PushButton;

            PushButton cmdToOpenFoam = ribbonPanel_myDP.AddItem(cmd2OpenFoam) as PushButton;

            PushButton cmdToSunPath = ribbonPanel_myDP.AddItem(cmd2SunPath) as PushButton;

            PushButton cmdToEnergyAnalysis = ribbonPanel_myDP.AddItem(cmd2IdfExportEnergyAnalysis) as PushButton;

            SplitButton splitBut_4 = ribbonPanel_myDP.AddItem(lanvenexTools) as SplitButton;
            PushButton pushBut_mat2visibleElements = splitBut_4.AddPushButton(clickTo_lanvenexTool_mat2visibleElements);
            PushButton pushBut_outerShell = splitBut_4.AddPushButton(clickTo_lanvenexTool_outerShell);
            PushButton pushBut_offsetBoundaries = splitBut_4.AddPushButton(clickTo_lanvenexTool_offsetBoundaries);

            SplitButton splitBut_5 = ribbonPanel_myDP.AddItem(lanvenexViewTools) as SplitButton;
            PushButton pushBut_viewUpdate = splitBut_5.AddPushButton(clickTo_lanvenexViewTools_viewUpdate);

            PushButton cmdTotoolBox = ribbonPanel_myDP.AddItem(clickTo_toolBox) as PushButton;


            // The luminaire group is added last, so it sits at the right-hand end of the panel.
            SplitButton splitBut_6 = ribbonPanel_myDP.AddItem(lanvenexAddLuminaire) as SplitButton;
            PushButton pushBut_cteLightFamily = splitBut_6.AddPushButton(clickTo_createLight);
            PushButton pushBut_importIesFamilyFile = splitBut_6.AddPushButton(clickTo_importIesFile);

            #region Tooltips
            // ToolTip is the short hover text. It is set per push button, so each member of a
            // split group carries its own text.
            pushBut_0.ToolTip = "Open the ExportToRadiance Interface to create all RAD, RIF, SKY and PTS files that are needed by Radiance to calculate or render.";
            pushBut_ifcOnly.ToolTip = "Open the ExportToRadiance Interface to create all RAD, RIF, SKY and PTS files that are based on the imported IFC, OBJ or Rad model files and needed by Radiance to calculate or render.";
            pushBut_testradSetup.ToolTip = "Open this interface to validate the LanvenexRad Add-in, Radiance, Daysim and OpenFoam installations.";
            pushBut_findMat.ToolTip = "Open The SelectingMaterial page to find and modify the Radiance exported material of each surface by clicking on it.";
            pushBut_findMat_ifcOnly.ToolTip = "Open The SelectingMaterial page to find and modify the Radiance exported material of each surface from the imported IFC, OBJ or Rad model files by clicking on it.";
            pushBut_calPts.ToolTip = "Open the calPointsCreation Interface to create calculation Grid Points that are needed by Radiance to do any calculations for surface grids.";
            pushBut_calPts_ifcOnly.ToolTip = "Open the calPointsCreation Interface to create calculation Grid Points that are based on the imported IFC, OBJ or Rad model files and needed by Radiance to do any calculations for surface grids.";
            pushBut_dat2Rev.ToolTip = "Open the ImportFromRadianceCalculationFile Interface to present that calculated points file as surface/points analysis grids in Revit.";
            pushBut_dat2Rev_ifcOnly.ToolTip = "Open the ImportFromRadianceCalculationFile Interface to present the calculated points file as surface/points analysis grids for the imported IFC, OBJ or Rad model files";
            cmdToLanvenex_falseColor.ToolTip = "Open the LanvenexFalseColorAnalysisPage to read and present the HDR images that are created based on the selected Revit views.";
            cmdToLanvenex_evalGLare.ToolTip = "Open the LanvenexGlareAnalysisPage to evaluate different glare analysis metrics for an HDR image that is created by Radiance and related a selected Revit views.";
            cmdToOpenFoam.ToolTip = "Open the ExportToOpenFoam interface to do a wind analysis of an outdoor space for the current Revit 3D View.";
            cmdToSunPath.ToolTip = "Open the LanvenexSunPathCreatorPage to create sunpath diagram for the HDR images that are created based on the selected Revit views.";
            cmdToEnergyAnalysis.ToolTip = "Open the FastSimulationPage to redo already done silumations, import the results or both recalculate and import the results as one step.";
            pushBut_mat2visibleElements.ToolTip = "Open the Surface Normal Selection page that can help us to select which faces of visible elements in the current view can be painted by a New Material.";
            pushBut_viewUpdate.ToolTip = "Open the UpdateRevitView interface to update and modified viewpoint and view direction of the current Revit 3D View.";
            pushBut_outerShell.ToolTip = "Open the CreateOuterShell page to create the outer shell of the visible elements by distributing the scanning points placed on a hemisphere surrounding the visible elements and/or by using the selected lines using their start/end points as the scanning points.";
            pushBut_offsetBoundaries.ToolTip = "Open the OffsetBoundaries page to create room separation lines being offset from the selectd rooms boundaries with a specific offset values.";
            cmdTotoolBox.ToolTip = "Open the ToolBox page to find some hints about which tools and commands should be used based on your inputs about the project.";
            pushBut_importIesFamilyFile.ToolTip = "open a photometric IES file and import it into a standard Lanvenex lighting Fixture Revit family, and  finally import such a family into the current Revit lighting fixture family.";
            pushBut_cteLightFamily.ToolTip = "Use this command to create a standalone, recessed, surface mounted or pendent family by importing an appropriate IES file.";
            #endregion

            #region Tooltips_images
            // Icons come as a large file and a _sm file per command, plus a help image for some
            // commands. All are expected in the bitmaps subfolder of the located root.
            string imageName0 = "icon_toRad.png";
            string imageName1 = "icon_toRad_ifc.png";
            string imageName2 = "icon_toRad_sm.png";
            string imageName3 = "icon_toRad_ifc_sm.png";
            string imageNameHelp = "rev2rad-help_icon.png";
            // With root "D:\Tools", Path.Combine(root, "bitmaps\\", name) gives
            // "D:\Tools\bitmaps\icon_toRad.png". Because "bitmaps\\" already ends in a separator,
            // no second one is inserted, and a root that ends in a backslash also yields a single
            // separator before bitmaps.
            string imagePath0 = Path.Combine(pathaftabInitial, "bitmaps\\", imageName0);
            // new Uri(string) accepts a Windows path only when it is absolute and throws
            // UriFormatException otherwise, so OnStartup depends on the located root being an
            // absolute path.
            Uri uri0 = new Uri(imagePath0);
            string imagePath2 = Path.Combine(pathaftabInitial, "bitmaps\\", imageName2);
            Uri uri2 = new Uri(imagePath2);
            string imagePathHelp = Path.Combine(pathaftabInitial, "bitmaps\\", imageNameHelp);
            Uri uriHelp = new Uri(imagePathHelp);
            string imagePath1 = Path.Combine(pathaftabInitial, "bitmaps\\", imageName1);
            Uri uri1 = new Uri(imagePath1);
            string imagePath3 = Path.Combine(pathaftabInitial, "bitmaps\\", imageName3);
            Uri uri3 = new Uri(imagePath3);
            string imagePathHelp_ifc = Path.Combine(pathaftabInitial, "bitmaps\\", imageNameHelp);
            Uri uriHelp_ifc = new Uri(imagePathHelp);

            // Each block that follows uses the same pattern: file names, combined paths, then Uri
            // objects, in the order large icon, small icon and help image where one exists.
            string imageName4 = "icon_test_installation.png";
            string imageName4_s = "icon_test_installation_sm.png";
            string imagePath4 = Path.Combine(pathaftabInitial, "bitmaps\\", imageName4);
            Uri uri4 = new Uri(imagePath4);
            string imagePath4_s = Path.Combine(pathaftabInitial, "bitmaps\\", imageName4_s);
            Uri uri4_s = new Uri(imagePath4_s);

            string imageName5 = "icon_toCalPts.png";
            string imageName7 = "icon_toCalPts_sm.png";
            string imageNameHelp2 = "icon_toCalPts-help_icon.png";
            string imagePath5 = Path.Combine(pathaftabInitial, "bitmaps\\", imageName5);
            Uri uri5 = new Uri(imagePath5);
            string imagePath7 = Path.Combine(pathaftabInitial, "bitmaps\\", imageName7);
            Uri uri7 = new Uri(imagePath7);
            string imagePathHelp2 = Path.Combine(pathaftabInitial, "bitmaps\\", imageNameHelp2);
            Uri uriHelp2 = new Uri(imagePathHelp2);
            string imageName5_ifc = "icon_toCalPts_ifc.png";
            string imageName7_ifc = "icon_toCalPts_ifc_sm.png";
            // The IFC help image name repeats the non-IFC one, so both buttons of the
            // calculation-points group show the same help picture.
            string imageNameHelp2_ifc = "icon_toCalPts-help_icon.png";
            string imagePath5_ifc = Path.Combine(pathaftabInitial, "bitmaps\\", imageName5_ifc);
            Uri uri5_ifc = new Uri(imagePath5_ifc);
            string imagePath7_ifc = Path.Combine(pathaftabInitial, "bitmaps\\", imageName7_ifc);
            Uri uri7_ifc = new Uri(imagePath7_ifc);
            string imagePathHelp2_ifc = Path.Combine(pathaftabInitial, "bitmaps\\", imageNameHelp2_ifc);
            Uri uriHelp2_ifc = new Uri(imagePathHelp2_ifc);

            string imageName6 = "icon_toRev.png";
            string imageName8 = "icon_toRev_sm.png";
            string imageNameHelp3 = "dat2rev-help_icon.png";
            string imagePath6 = Path.Combine(pathaftabInitial, "bitmaps\\", imageName6);
            Uri uri6 = new Uri(imagePath6);
            string imagePath8 = Path.Combine(pathaftabInitial, "bitmaps\\", imageName8);
            Uri uri8 = new Uri(imagePath8);
            string imagePathHelp3 = Path.Combine(pathaftabInitial, "bitmaps\\", imageNameHelp3);
            Uri uriHelp3 = new Uri(imagePathHelp3);
            string imageName6_ifc = "icon_toRev_ifc.png";
            string imageName8_ifc = "icon_toRev_ifc_sm.png";
            string imageNameHelp3_ifc = "dat2rev-help_icon.png";
            string imagePath6_ifc = Path.Combine(pathaftabInitial, "bitmaps\\", imageName6_ifc);
            Uri uri6_ifc = new Uri(imagePath6_ifc);
            string imagePath8_ifc = Path.Combine(pathaftabInitial, "bitmaps\\", imageName8_ifc);
            Uri uri8_ifc = new Uri(imagePath8_ifc);
            string imagePathHelp3_ifc = Path.Combine(pathaftabInitial, "bitmaps\\", imageNameHelp3_ifc);
            Uri uriHelp3_ifc = new Uri(imagePathHelp3_ifc);

            // The material icons use the _upd suffix to stay distinct from uri8, which holds the
            // import group's small icon.
            string imageName8_upd = "icon_findMat.png";
            string imageName8_upd_s = "icon_findMat_sm.png";
            string imageNameHelp8 = "findMat-help_icon.png";
            string imagePath8_upd = Path.Combine(pathaftabInitial, "bitmaps\\", imageName8_upd);
            Uri uri8_upd = new Uri(imagePath8_upd);
            string imagePath8_upd_s = Path.Combine(pathaftabInitial, "bitmaps\\", imageName8_upd_s);
            Uri uri8_upd_s = new Uri(imagePath8_upd_s);
            string imagePathHelp8 = Path.Combine(pathaftabInitial, "bitmaps\\", imageNameHelp8);
            Uri uriHelp8 = new Uri(imagePathHelp8);
            string imageName8_upd_ifc = "icon_findMat_ifc.png";
            string imageName8_upd_ifc_s = "icon_findMat_ifc_sm.png";
            string imageNameHelp8_ifc = "icon_findMat_ifc_sm.png";
            string imagePath8_upd_ifc = Path.Combine(pathaftabInitial, "bitmaps\\", imageName8_upd_ifc);
            Uri uri8_upd_ifc = new Uri(imagePath8_upd_ifc);
            string imagePath8_upd_ifc_s = Path.Combine(pathaftabInitial, "bitmaps\\", imageName8_upd_ifc_s);
            Uri uri8_upd_ifc_s = new Uri(imagePath8_upd_ifc_s);
            string imagePathHelp8_ifc = Path.Combine(pathaftabInitial, "bitmaps\\", imageNameHelp8_ifc);
            Uri uriHelp8_ifc = new Uri(imagePathHelp8_ifc);

            //---------------------
            string imageName9 = "icon_toFC.png";
            string imageName10 = "icon_toFC_sm.png";
            string imageNameHelp9 = "LanvenexFC-help_icon.png";
            string imagePath9 = Path.Combine(pathaftabInitial, "bitmaps\\", imageName9);
            Uri uri9 = new Uri(imagePath9);
            string imagePath10 = Path.Combine(pathaftabInitial, "bitmaps\\", imageName10);
            Uri uri10 = new Uri(imagePath10);
            string imagePathHelp9 = Path.Combine(pathaftabInitial, "bitmaps\\", imageNameHelp9);
            Uri uriHelp9 = new Uri(imagePathHelp9);

            string imageName11 = "icon_toEvalglare.png";
            string imageName12 = "icon_toEvalglare_sm.png";
            string imageNameHelp11 = "evalGlare-help_icon.png";
            string imagePath11 = Path.Combine(pathaftabInitial, "bitmaps\\", imageName11);
            Uri uri11 = new Uri(imagePath11);
            string imagePath12 = Path.Combine(pathaftabInitial, "bitmaps\\", imageName12);
            Uri uri12 = new Uri(imagePath12);
            string imagePathHelp11 = Path.Combine(pathaftabInitial, "bitmaps\\", imageNameHelp11);
            Uri uriHelp11 = new Uri(imagePathHelp11);

            string imageName13 = "icon_toCFD.png";
            string imageName14 = "icon_toCFD_sm.png";
            string imageNameHelp13 = "wind-help_icon.png";
            string imagePath13 = Path.Combine(pathaftabInitial, "bitmaps\\", imageName13);
            Uri uri13 = new Uri(imagePath13);
            string imagePath14 = Path.Combine(pathaftabInitial, "bitmaps\\", imageName14);
            Uri uri14 = new Uri(imagePath14);
            string imagePathHelp13 = Path.Combine(pathaftabInitial, "bitmaps\\", imageNameHelp13);
            Uri uriHelp13 = new Uri(imagePathHelp13);

            string imageName15 = "sunpath-icon.png";
            string imageName16 = "sunpath-icon_sm.png";
            string imageNameHelp18 = "sunPath-help_icon.png";
            string imagePath15 = Path.Combine(pathaftabInitial, "bitmaps\\", imageName15);
            Uri uri15 = new Uri(imagePath15);
            string imagePath16 = Path.Combine(pathaftabInitial, "bitmaps\\", imageName16);
            Uri uri16 = new Uri(imagePath16);
            string imagePathHelp18 = Path.Combine(pathaftabInitial, "bitmaps\\", imageNameHelp18);
            Uri uriHelp18 = new Uri(imagePathHelp18);

            // The energy-analysis and apply-material blocks define no help image, so those buttons
            // get no ToolTipImage below.
            string imageName17 = "rev2idf_icon.png";
            string imageName18 = "rev2idf_icon_sm.png";
            string imagePath17 = Path.Combine(pathaftabInitial, "bitmaps\\", imageName17);
            Uri uri17 = new Uri(imagePath17);
            string imagePath18 = Path.Combine(pathaftabInitial, "bitmaps\\", imageName18);
            Uri uri18 = new Uri(imagePath18);

            string imageName19 = "applyMat2selElements-icon.png";
            string imageName20 = "applyMat2selElements-icon_sm.png";
            string imagePath19 = Path.Combine(pathaftabInitial, "bitmaps\\", imageName19);
            Uri uri19 = new Uri(imagePath19);
            string imagePath20 = Path.Combine(pathaftabInitial, "bitmaps\\", imageName20);
            Uri uri20 = new Uri(imagePath20);


            // view update
            string imageName21 = "icon_toUpdateView.png";
            string imageName22 = "icon_toUpdateView_sm.png";
            string imagePath21 = Path.Combine(pathaftabInitial, "bitmaps\\", imageName21);
            Uri uri21 = new Uri(imagePath21);
            string imagePath22 = Path.Combine(pathaftabInitial, "bitmaps\\", imageName22);
            Uri uri22 = new Uri(imagePath22);

            //outershell
            string imageName23 = "icon_toCreateOuterShell.png";
            string imageName24 = "icon_toCreateOuterShell_sm.png";
            string imagePath23 = Path.Combine(pathaftabInitial, "bitmaps\\", imageName23);
            Uri uri23 = new Uri(imagePath23);
            string imagePath24 = Path.Combine(pathaftabInitial, "bitmaps\\", imageName24);
            Uri uri24 = new Uri(imagePath24);

            // offsetBoundaries
            string imageName25 = "icon_toOffsetBoundaries.png";
            string imageName26 = "icon_toOffsetBoundaries_sm.png";
            string imagePath25 = Path.Combine(pathaftabInitial, "bitmaps\\", imageName25);
            Uri uri25 = new Uri(imagePath25);
            string imagePath26 = Path.Combine(pathaftabInitial, "bitmaps\\", imageName26);
            Uri uri26 = new Uri(imagePath26);

            // toolBox
            string imageName27 = "toolBox-icon.png";
            string imageName28 = "toolBox-icon_sm.png";
            string imagePath27 = Path.Combine(pathaftabInitial, "bitmaps\\", imageName27);
            Uri uri27 = new Uri(imagePath27);
            string imagePath28 = Path.Combine(pathaftabInitial, "bitmaps\\", imageName28);
            Uri uri28 = new Uri(imagePath28);

            // IES import
            string imageName29 = "IES_Import-icon.png";
            string imageName30 = "IES_Import-icon_sm.png";
            string imagePath29 = Path.Combine(pathaftabInitial, "bitmaps\\", imageName29);
            Uri uri29 = new Uri(imagePath29);
            string imagePath30 = Path.Combine(pathaftabInitial, "bitmaps\\", imageName30);
            Uri uri30 = new Uri(imagePath30);

            // create a Luminaire family
            string imageName31 = "Create_Luminaire-icon.png";
            string imageName32 = "Create_Luminaire-icon_sm.png";
            string imagePath31 = Path.Combine(pathaftabInitial, "bitmaps\\", imageName31);
            Uri uri31 = new Uri(imagePath31);
            string imagePath32 = Path.Combine(pathaftabInitial, "bitmaps\\", imageName32);
            Uri uri32 = new Uri(imagePath32);

            #endregion


            //main 
            pushBut_0.LargeImage = new BitmapImage(uri0);
            // LargeImage is used when the button is drawn at large size and Image when it is drawn
            // small. Every push button created above gets one of each across the two lists.
            pushBut_ifcOnly.LargeImage = new BitmapImage(uri1);
            pushBut_testradSetup.LargeImage = new BitmapImage(uri4);
            pushBut_calPts.LargeImage = new BitmapImage(uri5);
            pushBut_calPts_ifcOnly.LargeImage = new BitmapImage(uri5_ifc);
            pushBut_dat2Rev.LargeImage = new BitmapImage(uri6);
            pushBut_dat2Rev_ifcOnly.LargeImage = new BitmapImage(uri6_ifc);
            pushBut_findMat.LargeImage = new BitmapImage(uri8_upd);
            pushBut_findMat_ifcOnly.LargeImage = new BitmapImage(uri8_upd_ifc);
            cmdToLanvenex_falseColor.LargeImage = new BitmapImage(uri9);
            cmdToLanvenex_evalGLare.LargeImage = new BitmapImage(uri11);
            cmdToOpenFoam.LargeImage = new BitmapImage(uri13);
            cmdToSunPath.LargeImage = new BitmapImage(uri15);
            cmdToEnergyAnalysis.LargeImage = new BitmapImage(uri17);
            pushBut_mat2visibleElements.LargeImage = new BitmapImage(uri19);
            pushBut_viewUpdate.LargeImage = new BitmapImage(uri21);
            pushBut_outerShell.LargeImage = new BitmapImage(uri23);
            pushBut_offsetBoundaries.LargeImage = new BitmapImage(uri25);
            cmdTotoolBox.LargeImage = new BitmapImage(uri27);
            pushBut_importIesFamilyFile.LargeImage = new BitmapImage(uri29);
            pushBut_cteLightFamily.LargeImage = new BitmapImage(uri31);
            //pictures that are not big

            pushBut_0.Image = new BitmapImage(uri2);
            // Small images pair with large ones by block, not by number: for example uri2 goes
            // with uri0 and uri8 with uri6, because the Uri variable numbering does not follow
            // button order.
            pushBut_ifcOnly.Image = new BitmapImage(uri3);
            pushBut_testradSetup.Image = new BitmapImage(uri4_s);
            pushBut_calPts.Image = new BitmapImage(uri7);
            pushBut_calPts_ifcOnly.Image = new BitmapImage(uri7_ifc);
            pushBut_dat2Rev.Image = new BitmapImage(uri8);
            pushBut_dat2Rev_ifcOnly.Image = new BitmapImage(uri8_ifc);
            pushBut_findMat.Image = new BitmapImage(uri8_upd_s);
            pushBut_findMat_ifcOnly.Image = new BitmapImage(uri8_upd_ifc_s);
            cmdToLanvenex_falseColor.Image = new BitmapImage(uri10);
            cmdToLanvenex_evalGLare.Image = new BitmapImage(uri12);
            cmdToOpenFoam.Image = new BitmapImage(uri14);
            cmdToSunPath.Image = new BitmapImage(uri16);
            cmdTotoolBox.Image = new BitmapImage(uri28);
            cmdToEnergyAnalysis.Image = new BitmapImage(uri18);
            pushBut_mat2visibleElements.Image = new BitmapImage(uri20);
            pushBut_viewUpdate.Image = new BitmapImage(uri22);
            pushBut_outerShell.Image = new BitmapImage(uri24);
            pushBut_offsetBoundaries.Image = new BitmapImage(uri26);
            pushBut_importIesFamilyFile.Image = new BitmapImage(uri30);
            pushBut_cteLightFamily.Image = new BitmapImage(uri32);

            //more information about commands
            pushBut_0.ToolTipImage = new BitmapImage(uriHelp);
            // The \n sequences become line breaks in the expanded tooltip. ToolTipImage and
            // LongDescription show together when the pointer stays on the button, and only the
            // buttons set in this section have them.
            pushBut_0.LongDescription = "The main functions of this feature are as follows:\n  -to create areas of interest or calculation surfaces / points,\n  -decide on which Revit categories should be included in the Export to Radiance and how they should be exported,\n  -choose which type of daylight analysis it is needed,\n  -define the exported views to Radiance,\n  -and finally export the model as Radiance model and create all other types of Radiance or Daysim files that the selected analysis needs.\nPress F1 to know more about it.";
            pushBut_ifcOnly.ToolTipImage = new BitmapImage(uriHelp_ifc);
            pushBut_ifcOnly.LongDescription = "The main functions of this feature are as follows:\n  -to replace the Revit models with imported IFC, OBJ or Rad files,\n  -to create areas of interest or calculation surfaces / points,\n  -decide on which Revit categories should be included in the Export to Radiance and how they should be exported,\n  -choose which type of daylight analysis it is needed,\n  -define the exported views to Radiance,\n  -and finally export the model as Radiance model and create all other types of Radiance or Daysim files that the selected analysis needs.\nPress F1 to know more about it.";
            pushBut_calPts.ToolTipImage = new BitmapImage(uriHelp2);
            pushBut_calPts.LongDescription = "This feature provides five different ways that we can apply one or some of them together to create the calculation points that are based on defining their XYZ coordinate positions and directions.";
            pushBut_calPts_ifcOnly.ToolTipImage = new BitmapImage(uriHelp2_ifc);
            pushBut_calPts_ifcOnly.LongDescription = "This feature provides five different ways that we can apply one or some of them together to create the calculation points file that are based on defining their XYZ coordinate positions and directions. The 3d model that is used in this page is based on the imported IFC, OBJ, or Rad model files.";
            pushBut_dat2Rev.ToolTipImage = new BitmapImage(uriHelp3);
            pushBut_dat2Rev.LongDescription = "This feature allows to import all different type of calculations that are done by Radiance or Daysim and present them as falsecolor or value-based analysis surfaces. Here we can adjust how such analysis surfaces should be shown in the Revit current view.";
            pushBut_dat2Rev_ifcOnly.ToolTipImage = new BitmapImage(uriHelp3_ifc);
            pushBut_dat2Rev_ifcOnly.LongDescription = "This feature allows to import all different type of calculations that are done by Radiance or Daysim and present them as falsecolor or value-based analysis surfaces. Here we can adjust how such analysis surfaces should be shown. The 3d model that is used in this page is based on the imported IFC, OBJ, or Rad model files.";
            pushBut_findMat.ToolTipImage = new BitmapImage(uriHelp8);
            pushBut_findMat.LongDescription = "This feature can help to translate each specific Revit material that is used in the project as a Radiance material.";
            pushBut_findMat_ifcOnly.ToolTipImage = new BitmapImage(uriHelp8_ifc);
            pushBut_findMat_ifcOnly.LongDescription = "This feature can help to translate each specific imported surface material that is used in the project as a Radiance material. The 3d model that is used in this page is based on the imported IFC, OBJ, or Rad model files.";
            cmdToLanvenex_falseColor.ToolTipImage = new BitmapImage(uriHelp9);
            cmdToLanvenex_falseColor.LongDescription = "The main goal of this feature is presenting and analyzing the HDR images which are created by Radiance or some other simulation software. Therefore, in this interface, the users are able to do different types of Per-pixel analyses for an HDR image corresponding to its relevant Revit 3D view.";
            cmdToLanvenex_evalGLare.ToolTipImage = new BitmapImage(uriHelp11);
            cmdToLanvenex_evalGLare.LongDescription = "In this page, different types of glare analyses can be done for each HDR image that is made by Radiance. Its main engines for this kind of analysis are evalglare and. Therefore, this page is an interface to detect glare sources and calculate glare indexes such as Daylight Glare Probability (DGP), Daylight Glare Index (DGI), Unified Glare Index (UGI), Unified Glare Rating (UGR), etc. for each Radiance based HDR image.";
            cmdToSunPath.ToolTipImage = new BitmapImage(uriHelp18);
            cmdToSunPath.LongDescription = "In this page, by including or importing the geographical data and view direction of a selected HDR photo, it can create a sunpath diagram that implys the position of the sun in different time of year on that image.";
            cmdToOpenFoam.ToolTipImage = new BitmapImage(uriHelp13);
            cmdToOpenFoam.LongDescription = "The main function of this feature is to export the Mass, Generic model or Topography elements into the OpenFoam program,  that is omputational Fluid Dynamics (CFD) Simulation Software, for a wind analysis calculation. However, we need another ization software that is called ParaView to show the results.";



            //connect to the web page
            ContextualHelp contextHelp0 = new ContextualHelp(ContextualHelpType.Url, "http://www.aftabsoft.example/lanvenex-rad.php");
            // A ContextualHelp of type Url makes F1, pressed while hovering the button, open the
            // given address. Each button gets its own ContextualHelp object even where the
            // addresses match.
            pushBut_0.SetContextualHelp(contextHelp0);
            ContextualHelp contextHelp0_ifc = new ContextualHelp(ContextualHelpType.Url, "http://www.aftabsoft.example/lanvenex-rad.php");
            pushBut_ifcOnly.SetContextualHelp(contextHelp0_ifc);
            ContextualHelp contextHelp2 = new ContextualHelp(ContextualHelpType.Url, "http://www.aftabsoft.example/lanvenex-rad.php");
            pushBut_calPts.SetContextualHelp(contextHelp2);
            ContextualHelp contextHelp2_ifc = new ContextualHelp(ContextualHelpType.Url, "http://www.aftabsoft.example/lanvenex-rad.php");
            pushBut_calPts_ifcOnly.SetContextualHelp(contextHelp2_ifc);
            ContextualHelp contextHelp3 = new ContextualHelp(ContextualHelpType.Url, "http://www.aftabsoft.example/lanvenex-rad.php");
            pushBut_dat2Rev.SetContextualHelp(contextHelp3);
            ContextualHelp contextHelp3_ifc = new ContextualHelp(ContextualHelpType.Url, "http://www.aftabsoft.example/lanvenex-rad.php");
            pushBut_dat2Rev_ifcOnly.SetContextualHelp(contextHelp3_ifc);
            ContextualHelp contextHelp4 = new ContextualHelp(ContextualHelpType.Url, "http://www.aftabsoft.example/lanvenex-rad.php");
            pushBut_findMat.SetContextualHelp(contextHelp4);
            ContextualHelp contextHelp4_ifc = new ContextualHelp(ContextualHelpType.Url, "http://www.aftabsoft.example/lanvenex-rad.php");
            pushBut_findMat_ifcOnly.SetContextualHelp(contextHelp4_ifc);
            ContextualHelp contextHelp5 = new ContextualHelp(ContextualHelpType.Url, "http://www.aftabsoft.example/lanvenex-rad.php");
            cmdToLanvenex_falseColor.SetContextualHelp(contextHelp5);
            ContextualHelp contextHelp6 = new ContextualHelp(ContextualHelpType.Url, "http://www.aftabsoft.example/lanvenex-rad.php");
            cmdToLanvenex_evalGLare.SetContextualHelp(contextHelp6);
            ContextualHelp contextHelp7 = new ContextualHelp(ContextualHelpType.Url, "http://www.aftabsoft.example/lanvenex-rad.php");
            cmdToSunPath.SetContextualHelp(contextHelp7);
            ContextualHelp contextHelp1 = new ContextualHelp(ContextualHelpType.Url, "http://www.aftabsoft.example/lanvenex-rad.php");
            pushBut_0.SetContextualHelp(contextHelp1);

            // These subscriptions come last, so they exist only when every earlier step of
            // OnStartup has completed. Revit raises these events on its UI thread for the rest of
            // the session.
            application.ApplicationClosing += new EventHandler<ApplicationClosingEventArgs>(a_ApplicationClosing);
            application.Idling += new EventHandler<IdlingEventArgs>(a_Idling);

            return Result.Succeeded;
        }



        /// <summary>
        /// Returns Succeeded as soon as the shutdown work is queued. Task.Run does not wait, so the
        /// Python.NET engine may still be shutting down, or not yet started, when Revit continues
        /// closing.
        /// </summary>
        public Result OnShutdown(UIControlledApplication a)
        {
            try
            {
                // avoid a Python.NET teardown deadlock 
                Task.Run(() =>
                {
                    // The IsInitialized check skips the call when nothing in the process started
                    // the engine, so a session that never used Python passes through without
                    // calling Shutdown.
                    if (PythonEngine.IsInitialized)
                        PythonEngine.Shutdown();
                });

                return Result.Succeeded;
            }
            catch (Exception ex)
            {
                // This catch sees only exceptions from scheduling the task. An exception thrown by
                // PythonEngine.Shutdown inside the task is stored in the Task object and does not
                // reach here.
                TaskDialog.Show("Error", ex.Message);
                return Result.Failed;
            }
        }
    }
}
