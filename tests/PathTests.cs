using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace Tests
{
    // The paths the commands rest on, beyond one click each.
    public class PathTests
    {
        // The find-material loop opens the material form once for each surface the user picks and stops at "" (Esc).
        [Theory]
        [InlineData("MireVex", "click2mat_ifc_script.ClickToFindMaterial", "materialForm_command.materialForm_command")]
        [InlineData("ElbeLio", "ClickToFindMaterial.ClickToFindMaterial", "materialForm_command.materialForm_command")]
        [InlineData("ZalmeTro", "click2mat_ifc_script.ClickToFindMaterial", "materialForm_command.materialForm_command")]
        public void Find_material_opens_the_form_for_each_pick_until_Esc(string addin, string click, string form)
        {
            var (command, availability) = Addins.Buttons(addin)["click2Mat"];
            string root = Addins.Installation();
            // Two picks separated by ';'. The list then runs out, which ends the loop as Esc
            // would.
            Environment.SetEnvironmentVariable("LANVENEX_PICKS", "glass;brick");
            try
            {
                Assert.Equal("Succeeded", Addins.Host(addin).Click(command, availability, Addins.DocumentFor(availability, "Office", addin)));
            }
            finally
            {
                // Cleared in finally so that later tests in this process see no picks, even if
                // Click throws.
                Environment.SetEnvironmentVariable("LANVENEX_PICKS", null);
            }
            // The pick call runs once per pick plus once more for the Esc that ends the loop. Two
            // picks give three pick calls, with a form call after each of the first two.
            string pick = click + "(Office, {3D}, " + root + ")";
            Assert.Equal(new[]
            {
                pick, form + "(" + root + ", glass, Office, {3D}, False, None)",
                pick, form + "(" + root + ", brick, Office, {3D}, False, None)",
                pick,
            }, Addins.Calls());
        }

        // With no installation on `path`, an IronPython command stops before it writes anything, naming the file it looked for.
        [Theory]
        [InlineData("GarroVel")]
        [InlineData("ElbeLio")]
        public void Without_an_installation_an_IronPython_command_fails_naming_the_missing_file(string addin)
        {
            var (command, availability) = Addins.Buttons(addin)["cmdToToolBox"];
            Addins.Installation();
            // On Linux, environment variable names are case-sensitive, so the lower-case "path"
            // read by the commands is separate from PATH. It is saved here to be restored in
            // finally.
            string installed = Environment.GetEnvironmentVariable("path");
            File.Delete("RevitVer.tmp");
            // Only the build folder remains on path, and it holds no lanvenex_initial.exe.
            Environment.SetEnvironmentVariable("path", Path.Combine(Addins.Root, "build"));
            string result;
            try
            {
                result = Addins.Host(addin).Click(command, availability, Addins.DocumentFor(availability, "Office", addin));
            }
            finally
            {
                Environment.SetEnvironmentVariable("path", installed);
            }
            // StartsWith, because the message continues past the missing file's name.
            Assert.StartsWith("failed: System.IO.FileNotFoundException: No folder of the path variable holds lanvenex_initial.exe.", result);
            Assert.False(File.Exists("RevitVer.tmp"));
        }

        // With no installation on `path`, a Python.NET command shows its error and returns Failed. Python.NET starts
        // once a process, so this runs in a stand-in Revit of its own; the test closes the message box as a user would.
        // It waits synchronously: every test stays on one thread, as Revit runs add-ins on its UI thread, because
        // Python.NET keeps the GIL on the thread that started it and shuts down from the main thread at exit.
        [Fact]
        public void Without_an_installation_a_Python_NET_command_fails_after_showing_its_error()
        {
            // A separate working directory, so that files the child writes do not mix with those
            // of the in-process tests.
            string work = Path.Combine(Addins.Root, "build", "test-no-installation");
            Directory.CreateDirectory(work);
            ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + Path.Combine(Addins.Root, "build", "RevitHost", "RevitHost.exe") + "\" \"" + Addins.Manifest("ZalmeTro") + "\" cmd2Radiance")
            { UseShellExecute = false, RedirectStandardOutput = true, WorkingDirectory = work };
            // Converts the Unix PATH into the ';'-separated lower-case path the add-ins search.
            // For example, "/usr/bin:/bin" becomes "/usr/bin;/bin", which holds no installation.
            start.EnvironmentVariables["path"] = Environment.GetEnvironmentVariable("PATH").Replace(':', ';');
            using (Process host = Process.Start(start))
            {
                // Stdout is drained while the loop waits, so a full pipe cannot block the child
                // before it exits.
                var output = host.StandardOutput.ReadToEndAsync();
                Stopwatch waited = Stopwatch.StartNew();
                // Polls every 500 ms for up to 60 s, pressing Return on any Error box that
                // appears, as a user would.
                while (!host.WaitForExit(500) && waited.Elapsed < TimeSpan.FromSeconds(60))
                {
                    // Matches the exact window title "Error". Several ids may come back, one per
                    // line, and only the first is used.
                    string window = Addins.Run("xdotool", "search --name ^Error$").Trim();
                    if (window.Length > 0)
                        Addins.Run("timeout", "5 xdotool windowfocus --sync " + window.Split('\n')[0] + " key Return");
                }
                // Kills a child still running after 60 s so the test cannot hang; the assertions
                // below then report what it printed.
                if (!host.HasExited) host.Kill();
                string printed = output.Result;
                Assert.Contains("[TaskDialog] Python Init Error", printed);
                Assert.Contains("cmd2Radiance: Failed", printed);
            }
        }
    }
}
