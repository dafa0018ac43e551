/*
 * Clicks every ribbon button listed in Expected through the add-in's host and checks both the
 * returned status and the calls the command leaves behind. It then cross-checks Expected against
 * the buttons each add-in declares and the command classes its assembly holds. Buttons feeds one
 * theory row per add-in and button key, so Expected alone decides which buttons run. The version
 * file and call log are read after each click, so those reads describe that click and must follow
 * it. A null entry marks a button that must stay disabled.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace Tests
{
    // Every ribbon button of each add-in, clicked in a document that its availability class accepts:
    // Execute returns Succeeded, RevitVer.tmp holds the Revit version name, and calls.log holds the module
    // calls the command makes (DOC = the document's title, VIEW = the active view's name, ROOT = the installation).
    public class CommandTests
    {
        /// <summary>
        /// Entries set to this null marker are detected by reference at the result check. An empty
        /// array would instead demand a successful click that logs no calls.
        /// </summary>
        static readonly string[] Disabled = null;

        /// <summary>
        /// Each array lists the expected log lines in the order the command makes them, with DOC,
        /// VIEW and ROOT still as placeholders. The keys of each inner dictionary must equal the
        /// add-in's buttons exactly, as the last test asserts, so adding or removing a button needs
        /// a matching change here.
        /// </summary>
        static readonly Dictionary<string, Dictionary<string, string[]>> Expected = new Dictionary<string, Dictionary<string, string[]>>
        {
            ["MireVex"] = new Dictionary<string, string[]>
            {
                ["cmd2Radiance"] = new[] { "rev2rad_script.RevitToRadiance(DOC, VIEW, ROOT, False)", "Export2Radiance_command.Export2Radiance_command(Radiance export of VIEW, DOC)" },
                ["cmd2Radiance_IFC"] = Disabled,
                ["testInstallation"] = new[] { "test_installation.test_installation(ROOT)" },
                ["click2Mat"] = new[] { "click2mat_ifc_script.ClickToFindMaterial(DOC, VIEW, ROOT)" },
                ["click2Mat_IFC"] = Disabled,
                ["cmd2calPoints"] = new[] { "rev2pts_script.createCalculationPoints(DOC, VIEW, ROOT)" },
                ["cmd2calPoints_IFC"] = Disabled,
                ["dat2Rev"] = new[] { "dat2rev_script.DataToRevit(DOC, VIEW, ROOT, False)" },
                ["dat2Rev_IFC"] = Disabled,
                ["cmdToLanvenex"] = new[] { "RevitToLanvenexFc.RevitToLanvenexFc(DOC, ROOT)" },
                ["cmdToEvalglare"] = new[] { "RevitToEvalglare.RevitToEvalglare(DOC, ROOT)" },
                ["RevitToOpenFoam"] = new[] { "rev2cfd_script.windAnalysisPage(DOC, VIEW, ROOT)" },
                ["cmdToLanvenexSunPath"] = new[] { "Revit2LanvenexSunPath.Revit2LanvenexSunPath(DOC, ROOT)" },
                ["cmdToEnergyAnalysis"] = new[] { "export_rooms2gltf_script.click2IDF_EnergyAnalysis(DOC, VIEW, ROOT)" },
                ["clickToApplyMat2visibleElements"] = new[] { "ApplyMat2visibleElements.applyMat2visibleElements(DOC, VIEW, ROOT)" },
                ["clickToCreateOuterShell"] = new[] { "createOuterShell.createOuterShell(DOC, VIEW, ROOT)" },
                ["clickToOffsetBoundaries"] = new[] { "offset_roomBoundaries.offset_roomBoundaries(DOC, VIEW, ROOT)" },
                ["clickToUpdateView"] = new[] { "Revit2updateView.Revit2updateView(DOC, ROOT)" },
                ["cmdToToolBox"] = new[] { "LanvenexRad_ToolBox.LanvenexRad_ToolBox(DOC, ROOT)" },
                ["clickToAddLumianire"] = new[] { "CreateLightFamily.CreateLightFamily(DOC, VIEW, ROOT)" },
                ["clickToimportIESFile"] = new[] { "iesImport.iesImport(DOC, VIEW, ROOT)" },
            },
            ["GarroVel"] = new Dictionary<string, string[]>
            {
                ["cmd2Radiance"] = new[] { "Revit2Rad_2017.RevitToRadiance(DOC, VIEW, ROOT, False)" },
                ["cmd2Radiance_IFC"] = Disabled,
                ["testInstallation"] = new[] { "test_installation_2017.test_installation(ROOT)" },
                ["click2Mat"] = new[] { "Click2findMat.Click2findMaterial(DOC, VIEW, ROOT)" },
                ["click2Mat_IFC"] = Disabled,
                ["cmd2calPoints"] = new[] { "createCalculationPoints_2017.createCalculationPoints(DOC, VIEW, ROOT)" },
                ["cmd2calPoints_IFC"] = Disabled,
                ["dat2Rev"] = new[] { "Data2Revit_2017.DataToRevit(DOC, VIEW, ROOT, False)" },
                ["dat2Rev_IFC"] = Disabled,
                ["cmdToLanvenex"] = new[] { "Revit2AftabFc.RevitToAftab(DOC, ROOT)" },
                ["cmdToEvalglare"] = new[] { "Revit2Evalglare.RevitToEvalglare(DOC, ROOT)" },
                ["RevitToOpenFoam"] = new[] { "windAnalysisPage.windAnalysisPage(DOC, VIEW, ROOT)" },
                ["cmdToLanvenexSunPath"] = new[] { "Revit2LanvenexSunPath.Revit2LanvenexSunPath(DOC, ROOT)" },
                ["clickToMakeFloorByTopo"] = new[] { "FloorByTopo.floorFromTopography(DOC, VIEW, ROOT)" },
                ["clickToApplyMat2visibleElements"] = new[] { "ApplyMat2visibleElements.applyMat2visibleElements(DOC, VIEW, ROOT)" },
                ["clickToUpdateView"] = new[] { "Revit2updateView.Revit2updateViewInterface(DOC, ROOT)" },
                ["cmdToToolBox"] = new[] { "LanvenexRad_ToolBox.LanvenexRad_ToolBox(DOC, ROOT)" },
                ["clickToimportIESFile"] = new[] { "iesImport.iesImport(DOC, VIEW, ROOT)" },
                ["clickToRerunAnalysis"] = new[] { "reDoSimulation.reDoSimulation(DOC, VIEW, ROOT)" },
            },
            ["ElbeLio"] = new Dictionary<string, string[]>
            {
                ["cmd2Radiance"] = new[] { "RevitToRadiance.RevitToRadiance(DOC, VIEW, ROOT, False)", "Export2Radiance_command.Export2Radiance_command(Radiance export of VIEW, DOC)" },
                ["cmd2Radiance_IFC"] = Disabled,
                ["testInstallation"] = new[] { "test_installation.test_installation(ROOT)" },
                ["click2Mat"] = new[] { "ClickToFindMaterial.ClickToFindMaterial(DOC, VIEW, ROOT)" },
                ["click2Mat_IFC"] = Disabled,
                ["cmd2calPoints"] = new[] { "createCalculationPoints.createCalculationPoints(DOC, VIEW, ROOT)" },
                ["cmd2calPoints_IFC"] = Disabled,
                ["dat2Rev"] = new[] { "DataToRevit.DataToRevit(DOC, VIEW, ROOT, False)" },
                ["dat2Rev_IFC"] = Disabled,
                ["cmdToLanvenex"] = new[] { "RevitToLanvenexFc.RevitToLanvenexFc(DOC, ROOT)" },
                ["cmdToEvalglare"] = new[] { "RevitToEvalglare.RevitToEvalglare(DOC, ROOT)" },
                ["RevitToOpenFoam"] = new[] { "windAnalysisPage.windAnalysisPage(DOC, VIEW, ROOT)" },
                ["cmdToLanvenexSunPath"] = new[] { "Revit2LanvenexSunPath.Revit2LanvenexSunPath(DOC, ROOT)" },
                ["cmdToEnergyAnalysis"] = new[] { "click2IDF_EnergyAnalysis.click2IDF_EnergyAnalysis(DOC, VIEW, ROOT)" },
                ["clickToApplyMat2visibleElements"] = new[] { "ApplyMat2visibleElements.applyMat2visibleElements(DOC, VIEW, ROOT)" },
                ["clickToCreateOuterShell"] = new[] { "createOuterShell.createOuterShell(DOC, VIEW, ROOT)" },
                ["clickToOffsetBoundaries"] = new[] { "offset_roomBoundaries.offset_roomBoundaries(DOC, VIEW, ROOT)" },
                ["clickToMakeFloorByTopo"] = new[] { "FloorByTopo.FloorByTopo(DOC, VIEW, ROOT)" },
                ["clickToUpdateView"] = new[] { "Revit2updateView.Revit2updateView(DOC, ROOT)" },
                ["clickToAdjustSectionBoxHeight"] = new[] { "AdjustSectionBoxHeight.AdjustSectionBoxHeight(DOC)" },
                ["cmdToToolBox"] = new[] { "LanvenexRad_ToolBox.LanvenexRad_ToolBox(DOC, ROOT)" },
                ["clickToAddLumianire"] = new[] { "CreateLightFamily.CreateLightFamily(DOC, VIEW, ROOT)" },
                ["clickToimportIESFile"] = new[] { "iesImport.iesImport(DOC, VIEW, ROOT)" },
            },
            ["ZalmeTro"] = new Dictionary<string, string[]>
            {
                ["cmd2Radiance"] = new[] { "rev2rad_script.RevitToRadiance(DOC, VIEW, ROOT, False)", "Export2Radiance_command.Export2Radiance_command(Radiance export of VIEW, DOC)" },
                ["cmd2Radiance_IFC"] = Disabled,
                ["testInstallation"] = new[] { "test_installation.test_installation(ROOT)" },
                ["click2Mat"] = new[] { "click2mat_ifc_script.ClickToFindMaterial(DOC, VIEW, ROOT)" },
                ["click2Mat_IFC"] = Disabled,
                ["cmd2calPoints"] = new[] { "rev2pts_script.createCalculationPoints(DOC, VIEW, ROOT)" },
                ["cmd2calPoints_IFC"] = Disabled,
                ["dat2Rev"] = new[] { "dat2rev_script.DataToRevit(DOC, VIEW, ROOT, False)" },
                ["dat2Rev_IFC"] = Disabled,
                ["cmdToLanvenex"] = new[] { "RevitToAftabFc.RevitToAftabFc(DOC, ROOT)" },
                ["cmdToEvalglare"] = new[] { "RevitToEvalglare.RevitToEvalglare(DOC, ROOT)" },
                ["RevitToOpenFoam"] = new[] { "rev2cfd_script.windAnalysisPage(DOC, VIEW, ROOT)" },
                ["cmdToLanvenexSunPath"] = new[] { "Revit2LanvenexSunPath.Revit2LanvenexSunPath(DOC, ROOT)" },
                ["cmdToEnergyAnalysis"] = new[] { "export_rooms2gltf_script.click2IDF_EnergyAnalysis(DOC, VIEW, ROOT)" },
                ["clickToApplyMat2visibleElements"] = new[] { "ApplyMat2visibleElements.applyMat2visibleElements(DOC, VIEW, ROOT)" },
                ["clickToCreateOuterShell"] = new[] { "createOuterShell.createOuterShell(DOC, VIEW, ROOT)" },
                ["clickToOffsetBoundaries"] = new[] { "offset_roomBoundaries.offset_roomBoundaries(DOC, VIEW, ROOT)" },
                ["clickToUpdateView"] = new[] { "Revit2updateView.Revit2updateView(DOC, ROOT)" },
                ["cmdToToolBox"] = new[] { "LanvenexRad_ToolBox.LanvenexRad_ToolBox(DOC, ROOT)" },
                ["clickToAddLumianire"] = new[] { "CreateLightFamily.CreateLightFamily(DOC, VIEW, ROOT)" },
                ["clickToimportIESFile"] = new[] { "iesImport.iesImport(DOC, VIEW, ROOT)" },
            },
        };

        // 003's test_InstallationFiles does not write RevitVer.tmp.
        static readonly HashSet<string> WithoutRevitVersion = new HashSet<string> { "ElbeLio/testInstallation" };

        /// <summary>
        /// Flattens Expected into xUnit rows of add-in and button, one per inner key, so a button
        /// left out of Expected never runs in the click test.
        /// </summary>
        public static IEnumerable<object[]> Buttons() =>
            Expected.SelectMany(addin => addin.Value.Keys.Select(button => new object[] { addin.Key, button }));

        [Theory]
        [MemberData(nameof(Buttons))]
        public void Button_runs_its_tool_in_the_installation(string addin, string button)
        {
            // Looks up the pair of command class and availability class names wired to this
            // button.
            var (command, availability) = Addins.Buttons(addin)[button];
            // The installation root returned here is what replaces the ROOT placeholder below.
            string root = Addins.Installation();
            // Putting the button name in the title makes each click's document distinct, and this
            // title replaces DOC, for example "House click2Mat".
            string title = "House " + button;
            // DocumentFor picks a document that the given availability class accepts, so every
            // enabled button is actually reached. Click returns a status word such as "Succeeded"
            // or "disabled".
            string result = Addins.Host(addin).Click(command, availability, Addins.DocumentFor(availability, title, addin));

            // Compares with the null marker by reference, so only entries set to Disabled take
            // this branch.
            if (Expected[addin][button] == Disabled)
            {
                // A button expected to be disabled must also be wired to an always-disabled
                // availability class, so the status below cannot come from some other check.
                Assert.EndsWith(".Button_alwaysDisable", availability);
                Assert.Equal("disabled", result);
                return;
            }
            Assert.Equal("Succeeded", result);
            // Pairs in WithoutRevitVersion skip only the version-file check. The key is built as
            // add-in, slash, button, for example "ElbeLio/testInstallation".
            if (!WithoutRevitVersion.Contains(addin + "/" + button))
                Assert.Equal(Addins.Version[addin], Addins.RevitVersionFile());
            // Placeholders are replaced in a fixed order with case-sensitive Replace: DOC, then
            // VIEW, then ROOT, so the inserted installation path is never rewritten, and a title
            // like "House clickToUpdateView" is left alone by the VIEW step. For MireVex
            // cmd2Radiance the second line becomes
            // "Export2Radiance_command.Export2Radiance_command(Radiance export of {3D}, House
            // cmd2Radiance)". The comparison is element by element, so an absent, extra or
            // reordered call fails, and the active view is always expected to be named {3D}.
            Assert.Equal(Expected[addin][button].Select(line => line.Replace("DOC", title).Replace("VIEW", "{3D}").Replace("ROOT", root)), Addins.Calls());
        }

        [Theory]
        [InlineData("MireVex")]
        [InlineData("GarroVel")]
        [InlineData("ElbeLio")]
        [InlineData("ZalmeTro")]
        public void Every_button_names_classes_of_its_assembly_and_every_command_has_a_button(string addin)
        {
            var buttons = Addins.Buttons(addin);
            var assembly = Addins.Host(addin).Assembly;
            // Each button's two class names must resolve in the add-in's own assembly and
            // implement the matching Revit interface.
            foreach (var (command, availability) in buttons.Values)
            {
                // GetType without the throw flag returns null for an unknown name, and
                // IsAssignableFrom(null) is false, so an unknown class fails the assertion with
                // its name as the message.
                Assert.True(typeof(Autodesk.Revit.UI.IExternalCommand).IsAssignableFrom(assembly.GetType(command)), command);
                Assert.True(typeof(Autodesk.Revit.UI.IExternalCommandAvailability).IsAssignableFrom(assembly.GetType(availability)), availability);
            }
            var commands = assembly.GetTypes().Where(t => typeof(Autodesk.Revit.UI.IExternalCommand).IsAssignableFrom(t)).Select(t => t.FullName);
            // Both sides are sorted and compared as sequences. A command class with no button
            // fails, and so does one class wired to two buttons, since the assembly side lists
            // each type once.
            Assert.Equal(commands.OrderBy(c => c), buttons.Values.Select(b => b.Command).OrderBy(c => c));
            // Expected must hold exactly the declared buttons, because the click test runs only
            // the buttons listed in Expected.
            Assert.Equal(Expected[addin].Keys.OrderBy(b => b), buttons.Keys.OrderBy(b => b));
        }
    }
}
