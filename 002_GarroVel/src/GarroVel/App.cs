/*
 * Builds the add-in's Revit ribbon at startup. OnStartup first checks that lanvenex_initial.exe
 * sits in a folder listed in the PATH variable, and fails startup if it does not. It then creates
 * or reuses the DalmeRex tab and its LanvenexRad panel, declares push and split buttons whose
 * command and availability classes are named as strings resolved in this same assembly, and adds
 * them to the panel. Afterwards it decorates the returned buttons with icons, tooltips, long
 * descriptions and F1 help. Icons come from a bitmaps folder found from the same PATH lookup that
 * drives the startup check. The ribbonPanel helper repeats the tab-and-panel lookup on its own.
 */
#pragma warning disable 1591

using System;
using System.Collections.Generic;
using System.Reflection;
using System.IO;
using System.Windows.Media.Imaging;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Events;
using Autodesk.Revit.DB;

namespace GarroVel
{
    /// <summary>
    /// Revit's external application entry point: Revit calls OnStartup when it loads the add-in and
    /// OnShutdown when it closes. Everything visible on the ribbon is built inside OnStartup; the
    /// class keeps no fields, so no state survives between the two calls.
    /// </summary>
    class App : IExternalApplication
    {
        /// <summary>
        /// Returns the first PATH folder, in PATH order, that holds the named file, or string.Empty
        /// when none does. The result is the folder entry exactly as written in PATH, not the full
        /// file path, so it may or may not end with a backslash. OnStartup uses it both as the
        /// installation check and as the base for the icon folder.
        /// </summary>
        string LocateEXE(string filename)
        {
            // Windows environment variable names are case-insensitive, so "path" reads the usual
            // PATH variable.
            string path = Environment.GetEnvironmentVariable("path");
            // Entries are split only on ';' and are not trimmed or unquoted, so an entry with
            // surrounding spaces or quotes will not match. An empty entry, from ";;" or a trailing
            // ';', tests the bare file name against the current directory, and a hit there also
            // yields string.Empty.
            string[] splitpath = path.Split(';');
            foreach (string s in splitpath)
            {
                // This first test matches entries that already end in a backslash, e.g.
                // "D:\tools\bin\" plus the name gives "D:\tools\bin\lanvenex_initial.exe".
                if (File.Exists(s + filename))
                {
                    // Returns the entry with its trailing backslash kept; callers that build paths
                    // from it must cope with either form.
                    return s;
                }
                else
                {
                    // This second test covers entries without a trailing separator, e.g.
                    // "D:\tools\bin" becomes "D:\tools\bin\lanvenex_initial.exe". An entry that
                    // misses both tests is skipped.
                    if (File.Exists(s + "\\" + filename))
                    {
                        // Returns the entry without a trailing backslash, as written in PATH.
                        return s;
                    }
                }
            }
            // String.Empty doubles as "not found"; OnStartup compares against it to decide whether
            // startup fails.
            return string.Empty;
        }
        /// <summary>
        /// Handler for the UI application's Idling event, attached only at the end of a successful
        /// OnStartup. Revit raises Idling repeatedly while the UI is idle, so any work added here
        /// will run often.
        /// </summary>
        private void a_Idling(object sender, IdlingEventArgs e)
        {
        }
        /// <summary>
        /// Handler for ApplicationClosing, attached together with the Idling handler at the end of
        /// OnStartup.
        /// </summary>
        private void a_ApplicationClosing(object sender, ApplicationClosingEventArgs e)
        {
        }
        /// <summary>
        /// Returns the LanvenexRad panel on the DalmeRex tab, creating the tab and the panel first
        /// when they are absent. It performs the same steps OnStartup performs inline, and returns
        /// null if no panel of that name exists after the two creation attempts.
        /// </summary>
        public RibbonPanel ribbonPanel(UIControlledApplication a)
        {
            string tabName = "DalmeRex";
            RibbonPanel ribbonPanel = null;
            try
            {
                // Creating a tab that already exists throws; the empty catch swallows that and any
                // other exception, so a second call still reaches the lookup below.
                a.CreateRibbonTab(tabName);
            }
            catch { }
            try
            {
                // Same pattern for the panel: a failure to create it is ignored, and the lookup
                // below finds an existing panel of that name.
                RibbonPanel rP = a.CreateRibbonPanel(tabName, "LanvenexRad");
            }
            catch { }
            // The panels are read back from the tab instead of keeping the created one, because
            // creation is skipped whenever the panel already exists.
            List<RibbonPanel> myPanels = a.GetRibbonPanels(tabName);
            // The loop has no break, so if several panels carried the name, the last one listed
            // would win.
            foreach (RibbonPanel Panel in myPanels)
            {
                if (Panel.Name == "LanvenexRad")
                {
                    ribbonPanel = Panel;
                }
            }

            // Null when no panel named LanvenexRad is on the tab.
            return ribbonPanel;
        }
        /// <summary>
        /// Runs once when Revit loads the add-in. The order matters. The executable check must pass
        /// before anything is added to the ribbon. The panel must be found before buttons are
        /// added. Buttons must be added before their returned PushButton objects can take images
        /// and text. The event handlers are attached last.
        /// </summary>
        public Result OnStartup(UIControlledApplication application)
        {
            // LocateEXE is called again further on to find the icon folder; this first call only
            // decides whether startup continues.
            if (LocateEXE("lanvenex_initial.exe") == string.Empty)
            {
                TaskDialog.Show("Error", "No folder of the path variable holds lanvenex_initial.exe: the LanvenexRad installation was not found.");
                // Returning Failed here leaves the ribbon untouched and the event handlers
                // unsubscribed.
                return Result.Failed;
            }
            // Create ribbon tab.
            string tabName = "DalmeRex";
            // Stays null unless the lookup below finds the panel; the first AddItem call depends
            // on it.
            RibbonPanel ribbonPanel = null;
            try
            {
                // A repeat call, when the tab already exists, throws, and the empty catch absorbs
                // that.
                application.CreateRibbonTab(tabName);
            }
            catch { }
            // Create ribbon Panel.
            try
            {
                // Panel creation is allowed to fail silently for the same reason; the panel is
                // taken from the lookup below either way.
                RibbonPanel rP = application.CreateRibbonPanel(tabName, "LanvenexRad");

            }
            catch { }
            // As in the ribbonPanel helper, the last panel named LanvenexRad on the tab is the one
            // used.
            List<RibbonPanel> myPanels = application.GetRibbonPanels(tabName);
            foreach (RibbonPanel Panel in myPanels)
            {
                if (Panel.Name == "LanvenexRad")
                {
                    ribbonPanel = Panel;
                }
            }
            // Each command and availability class below is resolved by name inside this same
            // assembly file when the button is used, so the DLL path is shared by all buttons.
            string thisAssemblyPath = Assembly.GetExecutingAssembly().Location;

            // A split button groups several push buttons under one ribbon entry; its first
            // argument is an internal name that must stay unique on the panel, and the second is
            // the visible text.
            SplitButtonData splitButtonData1 = new SplitButtonData("cmd2Radiance_grp", "ExportToRadiance");
            // PushButtonData takes an internal name unique on the panel, the caption, the assembly
            // path and the full name of the command class to run on click.
            PushButtonData button1 = new PushButtonData("cmd2Radiance", "ExportToRadiance", thisAssemblyPath, "GarroVel.ExportToRad");
            // The class names are plain strings naming several different namespaces, so renaming
            // or moving a command class compiles cleanly but breaks only this button at run time.
            PushButtonData button1_3 = new PushButtonData("cmd2Radiance_IFC", "ExportToRadiance_IFC", thisAssemblyPath, "LanvenexExport_IFC_v17.ExportToRad_IFC");
            PushButtonData button1_2 = new PushButtonData("testInstallation", "TestInstallations", thisAssemblyPath, "Lanvenex_testInstallation_v17.test_InstallationFiles");

            // The ClickToFindMaterial group holds the standard command and its _IFC variant.
            SplitButtonData splitButtonData2 = new SplitButtonData("click2Mat_grp", "ClickToFindMaterial");
            PushButtonData button2 = new PushButtonData("click2Mat", "ClickToFindMaterial", thisAssemblyPath, "FindMat_v17.ClickToFindMat");
            PushButtonData button2_3 = new PushButtonData("click2Mat_IFC", "ClickToFindMaterial_IFC", thisAssemblyPath, "FindMat_IFC_v17.ClickToFindMat_IFC");

            // The calculation-points group pairs the standard command with its _IFC variant, in
            // the same pattern as the other groups.
            SplitButtonData splitButtonData3 = new SplitButtonData("cmd2calPoints_grp", "calculationPointsCreation");
            PushButtonData button3 = new PushButtonData("cmd2calPoints", "calculationPointsCreation", thisAssemblyPath, "Lanvenex_calPointsCreation_v17.calPointsCreation");
            PushButtonData button3_3 = new PushButtonData("cmd2calPoints_IFC", "calculationPointsCreation_IFC", thisAssemblyPath, "Aftab_calPointsCreation_IFC_v17.calPointsCreation_IFC");

            // The import group pairs ImportDatToRevit with its _IFC variant.
            SplitButtonData splitButtonData4 = new SplitButtonData("dat2Rev_grp", "ImportDatToRevit");
            PushButtonData button4 = new PushButtonData("dat2Rev", "ImportDatToRevit", thisAssemblyPath, "AftabImport_v17.ImportToRevit");
            PushButtonData button4_3 = new PushButtonData("dat2Rev_IFC", "ImportToRevit_IFC", thisAssemblyPath, "AftabImport_IFC_v17.ImportToRevit_IFC");

            // These four buttons are not grouped; they are added directly to the panel further
            // down.
            PushButtonData button5 = new PushButtonData("cmdToLanvenex", "OpenLanvenexFC", thisAssemblyPath, "AftabFC_v17.OpenAftabFc");
            PushButtonData button5_e = new PushButtonData("cmdToEvalglare", "OpenEvlaglareGUI", thisAssemblyPath, "AftabEvlaglare_v17.OpenEvlaglareGUI");
            PushButtonData button5_3 = new PushButtonData("RevitToOpenFoam", "RevitToOpenFoam", thisAssemblyPath, "WindAnalysis_v17.ExportToOpenFoam");
            PushButtonData button5_sun = new PushButtonData("cmdToLanvenexSunPath", "OpenSunPath", thisAssemblyPath, "SunPath_v17.OpenSunPath");

            // This split button holds the three tool commands declared next:
            // floor-from-topography, apply-material and view-update.
            SplitButtonData splitButtonData5 = new SplitButtonData("cmd2Radiance_grp_tool", "LanvenexTools");

            //// Create Topography2Floor[+-]
            PushButtonData button7 = new PushButtonData("clickToMakeFloorByTopo", "clickToMakeFloorByTopography", thisAssemblyPath, "FloorByTopo_v17.FloorByTopo");

            //// Create applyMat2visibleElement[+-]
            PushButtonData button8 = new PushButtonData("clickToApplyMat2visibleElements", "clickToApplyMaterialToVisibleElements", thisAssemblyPath, "ApplyMat2visibleElements_v17.ApplyMat2visibleElements");

            // Create UpdateViewCommand[+-]
            PushButtonData button9 = new PushButtonData("clickToUpdateView", "ClickToViewUpdatePage", thisAssemblyPath, "ViewUpdate_v17.ClickToViewUpdatePage");

            //// Create ToolBoxCmd[+-]
            PushButtonData button11 = new PushButtonData("cmdToToolBox", "OpenToolBox", thisAssemblyPath, "ToolBox_v17.OpenToolBox");

            PushButtonData button12 = new PushButtonData("clickToimportIESFile", "IESFileToLightFamily", thisAssemblyPath, "ImportIESFileToLightFamily_19.ImportIESFileToLightFamily");

            //// Create RerunAnalysisCmd[+-]
            PushButtonData button6 = new PushButtonData("clickToRerunAnalysis", "RerunAnalysis", thisAssemblyPath, "Rerun_v17.RerunAnalysis");

            // Set command availability.
            button1.AvailabilityClassName = "GarroVel.ButtonAccessibilityCheck_3d";
            // Every _IFC variant gets Button_alwaysDisable, while the non-IFC buttons get one of
            // the ButtonAccessibilityCheck classes.
            button1_3.AvailabilityClassName = "GarroVel.Button_alwaysDisable";
            // Buttons use three different ButtonAccessibilityCheck classes: plain, _3d and
            // _family. Each class decides, from the current document state, whether its button is
            // enabled.
            button1_2.AvailabilityClassName = "GarroVel.ButtonAccessibilityCheck";
            button2.AvailabilityClassName = "GarroVel.ButtonAccessibilityCheck_3d";
            button2_3.AvailabilityClassName = "GarroVel.Button_alwaysDisable";
            button3.AvailabilityClassName = "GarroVel.ButtonAccessibilityCheck_3d";
            button3_3.AvailabilityClassName = "GarroVel.Button_alwaysDisable";
            button4.AvailabilityClassName = "GarroVel.ButtonAccessibilityCheck";
            button4_3.AvailabilityClassName = "GarroVel.Button_alwaysDisable";
            button5.AvailabilityClassName = "GarroVel.ButtonAccessibilityCheck";
            button5_e.AvailabilityClassName = "GarroVel.ButtonAccessibilityCheck";
            button5_3.AvailabilityClassName = "GarroVel.ButtonAccessibilityCheck_3d";
            button5_sun.AvailabilityClassName = "GarroVel.ButtonAccessibilityCheck";
            button7.AvailabilityClassName = "GarroVel.ButtonAccessibilityCheck_3d";
            button8.AvailabilityClassName = "GarroVel.ButtonAccessibilityCheck_3d";
            button9.AvailabilityClassName = "GarroVel.ButtonAccessibilityCheck_3d";
            button11.AvailabilityClassName = "GarroVel.ButtonAccessibilityCheck";
            // Only the IES import button uses the _family availability check.
            button12.AvailabilityClassName = "GarroVel.ButtonAccessibilityCheck_family";
            button6.AvailabilityClassName = "GarroVel.ButtonAccessibilityCheck_3d";

            // Add buttons to the panel.
            SplitButton splitButton1 = ribbonPanel.AddItem(splitButtonData1) as SplitButton;
            // When no LanvenexRad panel was found, ribbonPanel is null and the AddItem call on the
            // previous line throws NullReferenceException, ending OnStartup. Within a split
            // button, the order of AddPushButton calls is the order of its list: ExportToRadiance,
            // its _IFC variant, then TestInstallations.
            PushButton button_3 = splitButton1.AddPushButton(button1);
            PushButton button1_IFC = splitButton1.AddPushButton(button1_3);
            PushButton button_2 = splitButton1.AddPushButton(button1_2);

            SplitButton splitButton2 = ribbonPanel.AddItem(splitButtonData2) as SplitButton;
            // Returned variable names do not follow the data names: button_1 holds
            // ClickToFindMaterial (from button2), button_3 holds ExportToRadiance (from button1)
            // and button_2 holds TestInstallations (from button1_2).
            PushButton button_1 = splitButton2.AddPushButton(button2);
            PushButton button2_IFC = splitButton2.AddPushButton(button2_3);

            SplitButton splitButton3 = ribbonPanel.AddItem(splitButtonData3) as SplitButton;
            // Button_calpoint holds calculationPointsCreation, and button3_IFC holds its _IFC
            // variant.
            PushButton button_calpoint = splitButton3.AddPushButton(button3);
            PushButton button3_IFC = splitButton3.AddPushButton(button3_3);

            SplitButton splitButton4 = ribbonPanel.AddItem(splitButtonData4) as SplitButton;
            PushButton button_4 = splitButton4.AddPushButton(button4);
            PushButton button4_IFC = splitButton4.AddPushButton(button4_3);

            // AddItem order sets the left-to-right order on the panel: four split groups, then
            // these four single buttons, then the tools group and three more single buttons.
            PushButton button5_FC = ribbonPanel.AddItem(button5) as PushButton;
            PushButton button5_glare = ribbonPanel.AddItem(button5_e) as PushButton;
            PushButton button5_3dflow = ribbonPanel.AddItem(button5_3) as PushButton;
            PushButton button5_sunPath = ribbonPanel.AddItem(button5_sun) as PushButton;

            SplitButton splitButton5 = ribbonPanel.AddItem(splitButtonData5) as SplitButton;
            // The tools group lists the floor-from-topography, apply-material and view-update
            // commands in that order.
            PushButton button_7 = splitButton5.AddPushButton(button7);
            PushButton button_8 = splitButton5.AddPushButton(button8);
            PushButton button_9 = splitButton5.AddPushButton(button9);

            // The last three single buttons open the ToolBox, the IES import and the RerunAnalysis
            // command.
            PushButton button_11 = ribbonPanel.AddItem(button11) as PushButton;
            PushButton button_12 = ribbonPanel.AddItem(button12) as PushButton;
            PushButton button_6 = ribbonPanel.AddItem(button6) as PushButton;

            // Set command images(24x24).
            string image_1 = "icon_toRad.png";
            // Every icon name below is combined with a bitmaps folder under the installation root
            // derived from the executable's PATH folder.
            string image2_1 = "icon_toRad_ifc.png";
            string image_1_sm = "icon_toRad_sm.png";
            string image2_1_sm = "icon_toRad_ifc_sm.png";
            string help_icon = "rev2rad-help_icon.png";
            // Same PATH lookup as the startup check, so it returns the same folder; that check has
            // already excluded string.Empty.
            string ex_file = LocateEXE("lanvenex_initial.exe");
            // Removes any trailing backslash so the suffix test below works for both forms
            // LocateEXE may return.
            ex_file = ex_file.TrimEnd('\\');
            // The comparison is ordinal and case-sensitive, so only a folder ending exactly in
            // "\bin" is treated as a bin folder; "\Bin" would be kept as it is.
            if (ex_file.EndsWith("\\bin", StringComparison.Ordinal))
            {
                // Drops the four characters "\bin". Example: "D:\Lan\bin\" is trimmed to
                // "D:\Lan\bin", then cut to "D:\Lan", so icons are read from "D:\Lan\bitmaps".
                ex_file = ex_file.Substring(0, ex_file.Length - 4);
            }
            // Path.Combine joins the parts, and the trailing backslash in "bitmaps\\" keeps it
            // from adding another; for example "D:\Lan" gives "D:\Lan\bitmaps\icon_toRad.png".
            string imageFile_1 = Path.Combine(ex_file, "bitmaps\\", image_1);
            // An absolute path becomes a file Uri; a relative path here would make the Uri
            // constructor throw UriFormatException.
            Uri imgBitmap1 = new Uri(imageFile_1);
            string imageFile_1_sm = Path.Combine(ex_file, "bitmaps\\", image_1_sm);
            Uri imgBitmap1_sm = new Uri(imageFile_1_sm);
            string imageFileHelp = Path.Combine(ex_file, "bitmaps\\", help_icon);
            Uri imgBitmapHelp = new Uri(imageFileHelp);
            string imageFile_1_ifc = Path.Combine(ex_file, "bitmaps\\", image2_1);
            Uri imgBitmap1_3 = new Uri(imageFile_1_ifc);
            string imageFile_1_ifc_sm = Path.Combine(ex_file, "bitmaps\\", image2_1_sm);
            Uri imgBitmap1_ifc_sm = new Uri(imageFile_1_ifc_sm);
            // ImageFileHelpIFC and imageFileHelp are built from the same help_icon name, so they
            // name the same file.
            string imageFileHelpIFC = Path.Combine(ex_file, "bitmaps\\", help_icon);
            Uri imgBitmapHelp_ifc = new Uri(imageFileHelp);

            // The TestInstallations button gets only large and small icons, without a help image.
            string image2 = "icon_test_installation.png";
            string image2_sm = "icon_test_installation_sm.png";
            string imageFile_2 = Path.Combine(ex_file, "bitmaps\\", image2);
            Uri imgBitmap2 = new Uri(imageFile_2);
            string imageFile_2_sm = Path.Combine(ex_file, "bitmaps\\", image2_sm);
            Uri imgBitmap2_sm = new Uri(imageFile_2_sm);

            // Icons for the calculation-points command: large, small and a help image for the
            // extended tooltip.
            string image_2 = "icon_toCalPts.png";
            string image_2_sm = "icon_toCalPts_sm.png";
            string help_icon_2 = "icon_toCalPts-help_icon.png";
            string imageFile_3 = Path.Combine(ex_file, "bitmaps\\", image_2);
            Uri imgBitmap3 = new Uri(imageFile_3);
            string imageFile_3_sm = Path.Combine(ex_file, "bitmaps\\", image_2_sm);
            Uri imgBitmap3_sm = new Uri(imageFile_3_sm);
            string imageFileHelp_2 = Path.Combine(ex_file, "bitmaps\\", help_icon_2);
            Uri imgBitmapHelp_2 = new Uri(imageFileHelp_2);

            // for _IFC button
            string image3_3 = "icon_toCalPts_ifc.png";
            string image3_3_sm = "icon_toCalPts_ifc_sm.png";
            // The _IFC calculation-points help image uses the same file name as the standard one.
            string help_icon_3 = "icon_toCalPts-help_icon.png";
            string imageFile_3_3 = Path.Combine(ex_file, "bitmaps\\", image3_3);
            Uri imgBitmap3_3 = new Uri(imageFile_3_3);
            string imageFile_3_3_sm = Path.Combine(ex_file, "bitmaps\\", image3_3_sm);
            Uri imgBitmap3_3_sm = new Uri(imageFile_3_3_sm);
            string imageFileHelp_3 = Path.Combine(ex_file, "bitmaps\\", help_icon_3);
            Uri imgBitmapHelp_3 = new Uri(imageFileHelp_3);

            // The import command and its _IFC variant share the dat2rev help image file name.
            string image4 = "icon_toRev.png";
            string image4_sm = "icon_toRev_sm.png";
            string help_icon_4 = "dat2rev-help_icon.png";
            string imageFile_4 = Path.Combine(ex_file, "bitmaps\\", image4);
            Uri imgBitmap4 = new Uri(imageFile_4);
            string imageFile_4_sm = Path.Combine(ex_file, "bitmaps\\", image4_sm);
            Uri imgBitmap4_sm = new Uri(imageFile_4_sm);
            string imageFileHelp_4 = Path.Combine(ex_file, "bitmaps\\", help_icon_4);
            Uri imgBitmapHelp_4 = new Uri(imageFileHelp_4);

            string image4_3 = "icon_toRev_ifc.png";
            string image4_3_sm = "icon_toRev_ifc_sm.png";
            string help_icon_4_3 = "dat2rev-help_icon.png";
            string imageFile_4_3 = Path.Combine(ex_file, "bitmaps\\", image4_3);
            Uri imgBitmap4_3 = new Uri(imageFile_4_3);
            string imageFile_4_3_sm = Path.Combine(ex_file, "bitmaps\\", image4_3_sm);
            Uri imgBitmap4_3_sm = new Uri(imageFile_4_3_sm);
            string imageFileHelp_4_3 = Path.Combine(ex_file, "bitmaps\\", help_icon_4_3);
            Uri imgBitmapHelp_4_3 = new Uri(imageFileHelp_4_3);

            // Icons for ClickToFindMaterial, used by button_1.
            string image3 = "icon_findMat.png";
            string image3_sm = "icon_findMat_sm.png";
            string help_icon_6 = "findMat-help_icon.png";
            string imageFile_6 = Path.Combine(ex_file, "bitmaps\\", image3);
            Uri imgBitmap6 = new Uri(imageFile_6);
            string imageFile_6_sm = Path.Combine(ex_file, "bitmaps\\", image3_sm);
            Uri imgBitmap6_sm = new Uri(imageFile_6_sm);
            string imageFileHelp_6 = Path.Combine(ex_file, "bitmaps\\", help_icon_6);
            Uri imgBitmapHelp_6 = new Uri(imageFileHelp_6);

            string image33_3 = "icon_findMat_ifc.png";
            string image33_3_sm = "icon_findMat_ifc_sm.png";
            string help_icon_6_3 = "icon_findMat_ifc_sm.png";
            string imageFile_6_3 = Path.Combine(ex_file, "bitmaps\\", image33_3);
            Uri imgBitmap6_3 = new Uri(imageFile_6_3);
            string imageFile_6_3_sm = Path.Combine(ex_file, "bitmaps\\", image33_3_sm);
            Uri imgBitmap6_3_sm = new Uri(imageFile_6_3_sm);
            string imageFileHelp_6_3 = Path.Combine(ex_file, "bitmaps\\", help_icon_6_3);
            Uri imgBitmapHelp_6_3 = new Uri(imageFileHelp_6_3);

            // Icons for the false-colour button (button5_FC).
            string image7 = "icon_toFC.png";
            string image7_sm = "icon_toFC_sm.png";
            string help_icon_7 = "LanvenexFC-help_icon.png";
            string imageFile_7 = Path.Combine(ex_file, "bitmaps\\", image7);
            Uri imgBitmap7 = new Uri(imageFile_7);
            string imageFile_7_sm = Path.Combine(ex_file, "bitmaps\\", image7_sm);
            Uri imgBitmap7_sm = new Uri(imageFile_7_sm);
            string imageFileHelp_7 = Path.Combine(ex_file, "bitmaps\\", help_icon_7);
            Uri imgBitmapHelp_7 = new Uri(imageFileHelp_7);

            // Icons for the glare-analysis button (button5_glare).
            string image8 = "icon_toEvalglare.png";
            string image8_sm = "icon_toEvalglare_sm.png";
            string help_icon_8 = "evalGlare-help_icon.png";
            string imageFile_8 = Path.Combine(ex_file, "bitmaps\\", image8);
            Uri imgBitmap8 = new Uri(imageFile_8);
            string imageFile_8_sm = Path.Combine(ex_file, "bitmaps\\", image8_sm);
            Uri imgBitmap8_sm = new Uri(imageFile_8_sm);
            string imageFileHelp_8 = Path.Combine(ex_file, "bitmaps\\", help_icon_8);
            Uri imgBitmapHelp_8 = new Uri(imageFileHelp_8);

            // Icons for the OpenFoam export button (button5_3dflow).
            string image9 = "icon_toCFD.png";
            string image9_sm = "icon_toCFD_sm.png";
            string help_icon_9 = "wind-help_icon.png";
            string imageFile_9 = Path.Combine(ex_file, "bitmaps\\", image9);
            Uri imgBitmap9 = new Uri(imageFile_9);
            string imageFile_9_sm = Path.Combine(ex_file, "bitmaps\\", image9_sm);
            Uri imgBitmap9_sm = new Uri(imageFile_9_sm);
            string imageFileHelp_9 = Path.Combine(ex_file, "bitmaps\\", help_icon_9);
            Uri imgBitmapHelp_9 = new Uri(imageFileHelp_9);

            // Icons for the sun-path button (button5_sunPath).
            string image10 = "sunpath-icon.png";
            string image10_sm = "sunpath-icon_sm.png";
            string help_icon_10 = "sunPath-help_icon.png";
            string imageFile_10 = Path.Combine(ex_file, "bitmaps\\", image10);
            Uri imgBitmap10 = new Uri(imageFile_10);
            string imageFile_10_sm = Path.Combine(ex_file, "bitmaps\\", image10_sm);
            Uri imgBitmap10_sm = new Uri(imageFile_10_sm);
            string imageFileHelp_10 = Path.Combine(ex_file, "bitmaps\\", help_icon_10);
            Uri imgBitmapHelp_10 = new Uri(imageFileHelp_10);

            // Icon variable numbers do not follow button numbers: imgBitmap5 goes to button_6
            // (RerunAnalysis), imgBitmap6_ to button_7, imgBitmap7_ to button_8, imgBitmap11 to
            // button_9, imgBitmap12 to button_11 and imgBitmap13 to button_12.
            string image5 = "Replay-icon.png";
            string image5_sm = "Replay-icon_sm.png";
            string imageFile_5 = Path.Combine(ex_file, "bitmaps\\", image5);
            Uri imgBitmap5 = new Uri(imageFile_5);
            string imageFile_5_sm = Path.Combine(ex_file, "bitmaps\\", image5_sm);
            Uri imgBitmap5_sm = new Uri(imageFile_5_sm);

            // The trailing underscore in imageFile_6_ and imgBitmap6_ keeps these names apart from
            // the ClickToFindMaterial icons imageFile_6 and imgBitmap6 above.
            string image6 = "Topo2Floor-icon.png";
            string image6_sm = "Topo2Floor-icon_sm.png";
            string imageFile_6_ = Path.Combine(ex_file, "bitmaps\\", image6);
            Uri imgBitmap6_ = new Uri(imageFile_6_);
            string imageFile_6__sm = Path.Combine(ex_file, "bitmaps\\", image6_sm);
            Uri imgBitmap6__sm = new Uri(imageFile_6__sm);

            // Icons for the apply-material tool (button_8), named with a trailing underscore to
            // keep them apart from the false-colour imgBitmap7 set.
            string image7_ = "applyMat2selElements-icon.png";
            string image7__sm = "applyMat2selElements-icon_sm.png";
            string imageFile_7_ = Path.Combine(ex_file, "bitmaps\\", image7_);
            Uri imgBitmap7_ = new Uri(imageFile_7_);
            string imageFile_7__sm = Path.Combine(ex_file, "bitmaps\\", image7__sm);
            Uri imgBitmap7__sm = new Uri(imageFile_7__sm);

            // Icons for the view-update tool (button_9).
            string image11 = "icon_toUpdateView.png";
            string image11_sm = "icon_toUpdateView_sm.png";
            string imageFile_11 = Path.Combine(ex_file, "bitmaps\\", image11);
            Uri imgBitmap11 = new Uri(imageFile_11);
            string imageFile_11_sm = Path.Combine(ex_file, "bitmaps\\", image11_sm);
            Uri imgBitmap11_sm = new Uri(imageFile_11_sm);

            // Icons for the ToolBox button (button_11).
            string image12 = "toolBox-icon.png";
            string image12_sm = "toolBox-icon_sm.png";
            string imageFile_12 = Path.Combine(ex_file, "bitmaps\\", image12);
            Uri imgBitmap12 = new Uri(imageFile_12);
            string imageFile_12_sm = Path.Combine(ex_file, "bitmaps\\", image12_sm);
            Uri imgBitmap12_sm = new Uri(imageFile_12_sm);

            // Icons for the IES import button (button_12).
            string image13 = "IES_Import-icon.png";
            string image13_sm = "IES_Import-icon_sm.png";
            string imageFile_13 = Path.Combine(ex_file, "bitmaps\\", image13);
            Uri imgBitmap13 = new Uri(imageFile_13);
            string imageFile_13_sm = Path.Combine(ex_file, "bitmaps\\", image13_sm);
            Uri imgBitmap13_sm = new Uri(imageFile_13_sm);

            // Set command tooltips.
            button_3.ToolTip = "Open the ExportToRadiance Interface to create all RAD, RIF, SKY and PTS files that are needed by Radiance to calculate or render.";
            button1_IFC.ToolTip = "Open the ExportToRadiance Interface to create all RAD, RIF, SKY and PTS files that are based on the imported IFC, OBJ or Rad model files and needed by Radiance to calculate or render.";
            // Tooltip text is set on the PushButton objects returned by AddItem and AddPushButton;
            // the data objects used to create them are not reused after that point.
            button_2.ToolTip = "Open this interface to validate the LanvenexRad Add-in, Radiance, Daysim and OpenFoam installations.";
            button_1.ToolTip = "Open The SelectingMaterial page to find and modify the Radiance exported material of each surface by clicking on it.";
            button2_IFC.ToolTip = "Open The SelectingMaterial page to find and modify the Radiance exported material of each surface from the imported IFC, OBJ or Rad model files by clicking on it.";
            button_calpoint.ToolTip = "Open the calPointsCreation Interface to create calculation Grid Points that are needed by Radiance to do any calculations for surface grids.";
            button3_IFC.ToolTip = "Open the calPointsCreation Interface to create calculation Grid Points that are based on the imported IFC, OBJ or Rad model files and needed by Radiance to do any calculations for surface grids.";
            button_4.ToolTip = "Open the ImportFromRadianceCalculationFile Interface to present that calculated points file as surface/points analysis grids in Revit.";
            button4_IFC.ToolTip = "Open the ImportFromRadianceCalculationFile Interface to present the calculated points file as surface/points analysis grids for the imported IFC, OBJ or Rad model files";
            button5_FC.ToolTip = "Open the LanvenexFalseColorAnalysisPage to read and present the HDR images that are created based on the selected Revit views.";
            // The tooltip names the Revit view, not the image file, because the HDR images are
            // tied to views.
            button5_glare.ToolTip = "Open the LanvenexGlareAnalysisPage to evaluate different glare analysis metrics for an HDR image that is created by Radiance and related a selected Revit views.";
            button5_3dflow.ToolTip = "Open the ExportToOpenFoam interface to do a wind analysis of an outdoor space for the current Revit 3D View.";
            button5_sunPath.ToolTip = "Open the LanvenexSunPathCreatorPage to create sunpath diagram for the HDR images that are created based on the selected Revit views.";
            // Unlike the others, this tooltip describes an immediate action rather than opening a
            // page.
            button_7.ToolTip = "By pressing this button, this tool can create floors from and in the same place as the selected topography.";
            button_8.ToolTip = "Open the Surface Normal Selection page that can help us to select which faces of visible elements in the current view can be painted by a New Material.";
            button_9.ToolTip = "Open the UpdateRevitView interface to update and modified viewpoint and view direction of the current Revit 3D View.";
            button_11.ToolTip = "Open the ToolBox page to find some hints about which tools and commands should be used based on your inputs about the project.";
            button_12.ToolTip = "open a photometric IES file and import it into a standard Lanvenex lighting Fixture Revit family, and  finally import such a family into the current Revit lighting fixture family.";
            button_6.ToolTip = "Open the FastSimulationPage to redo already done simulations, import the results or both recalculate and import the results as one step.";

            // Set command Images
            button_3.LargeImage = new BitmapImage(imgBitmap1);
            // LargeImage takes the full-size icon and Image, set in the next block, takes the
            // "_sm" variant; all 19 push buttons receive both.
            button1_IFC.LargeImage = new BitmapImage(imgBitmap1_3);
            button_2.LargeImage = new BitmapImage(imgBitmap2);
            button_calpoint.LargeImage = new BitmapImage(imgBitmap3);
            button3_IFC.LargeImage = new BitmapImage(imgBitmap3_3);
            button_4.LargeImage = new BitmapImage(imgBitmap4);
            button4_IFC.LargeImage = new BitmapImage(imgBitmap4_3);
            button_1.LargeImage = new BitmapImage(imgBitmap6);
            button2_IFC.LargeImage = new BitmapImage(imgBitmap6_3);
            button5_FC.LargeImage = new BitmapImage(imgBitmap7);
            button5_glare.LargeImage = new BitmapImage(imgBitmap8);
            button5_3dflow.LargeImage = new BitmapImage(imgBitmap9);
            button5_sunPath.LargeImage = new BitmapImage(imgBitmap10);
            button_7.LargeImage = new BitmapImage(imgBitmap6_);
            button_8.LargeImage = new BitmapImage(imgBitmap7_);
            button_9.LargeImage = new BitmapImage(imgBitmap11);
            button_11.LargeImage = new BitmapImage(imgBitmap12);
            button_12.LargeImage = new BitmapImage(imgBitmap13);
            button_6.LargeImage = new BitmapImage(imgBitmap5);

            // Set command Images
            button_3.Image = new BitmapImage(imgBitmap1_sm);
            // Small images use the "_sm" variants, in the same button order as the large images
            // above.
            button1_IFC.Image = new BitmapImage(imgBitmap1_ifc_sm);
            button_2.Image = new BitmapImage(imgBitmap2_sm);
            button_calpoint.Image = new BitmapImage(imgBitmap3_sm);
            button3_IFC.Image = new BitmapImage(imgBitmap3_3_sm);
            button_4.Image = new BitmapImage(imgBitmap4_sm);
            button4_IFC.Image = new BitmapImage(imgBitmap4_3_sm);
            button_1.Image = new BitmapImage(imgBitmap6_sm);
            button2_IFC.Image = new BitmapImage(imgBitmap6_3_sm);
            button5_FC.Image = new BitmapImage(imgBitmap7_sm);
            button5_glare.Image = new BitmapImage(imgBitmap8_sm);
            button5_3dflow.Image = new BitmapImage(imgBitmap9_sm);
            button5_sunPath.Image = new BitmapImage(imgBitmap10_sm);
            button_7.Image = new BitmapImage(imgBitmap6__sm);
            button_8.Image = new BitmapImage(imgBitmap7__sm);
            button_9.Image = new BitmapImage(imgBitmap11_sm);
            button_11.Image = new BitmapImage(imgBitmap12_sm);
            button_12.Image = new BitmapImage(imgBitmap13_sm);
            button_6.Image = new BitmapImage(imgBitmap5_sm);

            // Set command Long descriptions.
            button_3.ToolTipImage = new BitmapImage(imgBitmapHelp);
            // LongDescription and ToolTipImage make up the extended tooltip; the "\n" breaks and
            // the leading "-" items are kept as line breaks and bullets in the text. Twelve
            // buttons get both; TestInstallations, the three tools, ToolBox, IES import and
            // RerunAnalysis get neither.
            button_3.LongDescription = "The main functions of this feature are as follows:\n  -to create areas of interest or calculation surfaces / points,\n  -decide on which Revit categories should be included in the Export to Radiance and how they should be exported,\n  -choose which type of daylight analysis it is needed,\n  -define the exported views to Radiance,\n  -and finally export the model as Radiance model and create all other types of Radiance or Daysim files that the selected analysis needs.\nPress F1 to know more about it.";
            // The IFC export button reuses the main export help image.
            button1_IFC.ToolTipImage = new BitmapImage(imgBitmapHelp_ifc);
            button1_IFC.LongDescription = "The main functions of this feature are as follows:\n  -to replace the Revit models with imported IFC, OBJ or Rad files,\n  -to create areas of interest or calculation surfaces / points,\n  -decide on which Revit categories should be included in the Export to Radiance and how they should be exported,\n  -choose which type of daylight analysis it is needed,\n  -define the exported views to Radiance,\n  -and finally export the model as Radiance model and create all other types of Radiance or Daysim files that the selected analysis needs.\nPress F1 to know more about it.";
            button_calpoint.ToolTipImage = new BitmapImage(imgBitmapHelp_2);
            button_calpoint.LongDescription = "This feature provides five different ways that we can apply one or some of them together to create the calculation points that are based on defining their XYZ coordinate positions and directions.";
            button3_IFC.ToolTipImage = new BitmapImage(imgBitmapHelp_3);
            button3_IFC.LongDescription = "This feature provides five different ways that we can apply one or some of them together to create the calculation points file that are based on defining their XYZ coordinate positions and directions. The 3d model that is used in this page is based on the imported IFC, OBJ, or Rad model files.";
            button_4.ToolTipImage = new BitmapImage(imgBitmapHelp_4);
            button_4.LongDescription = "This feature allows to import all different type of calculations that are done by Radiance or Daysim and present them as falsecolor or value-based analysis surfaces. Here we can adjust how such analysis surfaces should be shown in the Revit current view.";
            button4_IFC.ToolTipImage = new BitmapImage(imgBitmapHelp_4_3);
            button4_IFC.LongDescription = "This feature allows to import all different type of calculations that are done by Radiance or Daysim and present them as falsecolor or value-based analysis surfaces. Here we can adjust how such analysis surfaces should be shown. The 3d model that is used in this page is based on the imported IFC, OBJ, or Rad model files.";
            button_1.ToolTipImage = new BitmapImage(imgBitmapHelp_6);
            button_1.LongDescription = "This feature can help to translate each specific Revit material that is used in the project as a Radiance material.";
            button2_IFC.ToolTipImage = new BitmapImage(imgBitmapHelp_6_3);
            // Each _IFC long description repeats its base text and adds a note that the model
            // comes from imported IFC, OBJ or Rad files.
            button2_IFC.LongDescription = "This feature can help to translate each specific imported surface material that is used in the project as a Radiance material. The 3d model that is used in this page is based on the imported IFC, OBJ, or Rad model files.";
            button5_FC.ToolTipImage = new BitmapImage(imgBitmapHelp_7);
            button5_FC.LongDescription = "The main goal of this feature is presenting and analyzing the HDR images which are created by Radiance or some other simulation software. Therefore, in this interface, the users are able to do different types of Per-pixel analyses for an HDR image corresponding to its relevant Revit 3D view.";
            button5_glare.ToolTipImage = new BitmapImage(imgBitmapHelp_8);
            button5_glare.LongDescription = "In this page, different types of glare analyses can be done for each HDR image that is made by Radiance. Its main engines for this kind of analysis are evalglare and. Therefore, this page is an interface to detect glare sources and calculate glare indexes such as Daylight Glare Probability (DGP), Daylight Glare Index (DGI), Unified Glare Index (UGI), Unified Glare Rating (UGR), etc. for each Radiance based HDR image.";
            button5_sunPath.ToolTipImage = new BitmapImage(imgBitmapHelp_10);
            button5_sunPath.LongDescription = "In this page, by including or importing the geographical data and view direction of a selected HDR photo, it can create a sunpath diagram that implys the position of the sun in different time of year on that image.";
            button5_3dflow.ToolTipImage = new BitmapImage(imgBitmapHelp_9);
            // The wind-analysis button gets a long description but, unlike the other eleven
            // described buttons, no F1 contextual help below.
            button5_3dflow.LongDescription = "The main function of this feature is to export the Mass, Generic model or Topography elements into the OpenFoam program,  that is omputational Fluid Dynamics (CFD) Simulation Software, for a wind analysis calculation. However, we need another visualization software that is called ParaView to show the results.";

            // Set command help content.
            ContextualHelp contextualHelp_2 = new ContextualHelp(ContextualHelpType.Url, "http://docs.example/addin-help.php");
            // Each ContextualHelp of type Url opens its address when the user presses F1 over the
            // button's tooltip; all of them point to the same page, with one object per button.
            button_3.SetContextualHelp(contextualHelp_2);
            ContextualHelp contextualHelp_2_3 = new ContextualHelp(ContextualHelpType.Url, "http://docs.example/addin-help.php");
            button1_IFC.SetContextualHelp(contextualHelp_2_3);
            ContextualHelp contextualHelp_3 = new ContextualHelp(ContextualHelpType.Url, "http://docs.example/addin-help.php");
            button_calpoint.SetContextualHelp(contextualHelp_3);
            ContextualHelp contextualHelp_3_3 = new ContextualHelp(ContextualHelpType.Url, "http://docs.example/addin-help.php");
            button3_IFC.SetContextualHelp(contextualHelp_3_3);
            ContextualHelp contextualHelp_4 = new ContextualHelp(ContextualHelpType.Url, "http://docs.example/addin-help.php");
            button_4.SetContextualHelp(contextualHelp_4);
            ContextualHelp contextualHelp_4_3 = new ContextualHelp(ContextualHelpType.Url, "http://docs.example/addin-help.php");
            button4_IFC.SetContextualHelp(contextualHelp_4_3);
            ContextualHelp contextualHelp_6 = new ContextualHelp(ContextualHelpType.Url, "http://docs.example/addin-help.php");
            button_1.SetContextualHelp(contextualHelp_6);
            ContextualHelp contextualHelp_6_3 = new ContextualHelp(ContextualHelpType.Url, "http://docs.example/addin-help.php");
            button2_IFC.SetContextualHelp(contextualHelp_6_3);
            ContextualHelp contextualHelp_7 = new ContextualHelp(ContextualHelpType.Url, "http://docs.example/addin-help.php");
            button5_FC.SetContextualHelp(contextualHelp_7);
            ContextualHelp contextualHelp_8 = new ContextualHelp(ContextualHelpType.Url, "http://docs.example/addin-help.php");
            button5_glare.SetContextualHelp(contextualHelp_8);
            ContextualHelp contextualHelp_10 = new ContextualHelp(ContextualHelpType.Url, "http://docs.example/addin-help.php");
            button5_sunPath.SetContextualHelp(contextualHelp_10);
            ContextualHelp contextualHelp_1 = new ContextualHelp(ContextualHelpType.Url, "http://docs.example/addin-help.php");
            // A second SetContextualHelp call on button_3 replaces the help set first; both point
            // to the same page.
            button_3.SetContextualHelp(contextualHelp_1);


            // Handlers are attached only after every ribbon step has completed, so any exception
            // or early return before this point leaves them unsubscribed.
            application.ApplicationClosing += new EventHandler<ApplicationClosingEventArgs>(a_ApplicationClosing);
            // Idling is raised repeatedly while Revit's UI is idle; the handler is attached here
            // for the whole session.
            application.Idling += new EventHandler<IdlingEventArgs>(a_Idling);
            // Succeeded tells Revit the add-in loaded; every earlier failure path either returns
            // Failed or throws before reaching this line.
            return Result.Succeeded;
        }

        /// <summary>
        /// Called by Revit when it closes. It returns Succeeded without detaching the two event
        /// handlers or touching the ribbon.
        /// </summary>
        public Result OnShutdown(UIControlledApplication a)
        {
            return Result.Succeeded;
        }
    }
}
