using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Autodesk.Revit.UI;
using RevitHost;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    // The four add-ins as the stand-in Revit loads them (build/<name>/<name>.addin), and the stand-in
    // LanvenexRad installation that their commands find through the variable `path`.
    static class Addins
    {
        /// <summary>
        /// Two folders above the test assembly's folder; Manifest and the App.cs lookups are
        /// relative to it.
        /// </summary>
        public static readonly string Root = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(typeof(Addins).Assembly.Location), "..", ".."));
        public static readonly Dictionary<string, string> Folder = new Dictionary<string, string>
        { ["MireVex"] = "001_MireVex", ["GarroVel"] = "002_GarroVel", ["ElbeLio"] = "003_ElbeLio", ["ZalmeTro"] = "004_ZalmeTro" };
        public static readonly Dictionary<string, string> Version = new Dictionary<string, string>
        { ["MireVex"] = "Autodesk Revit 2025", ["GarroVel"] = "Autodesk Revit 2017", ["ElbeLio"] = "Autodesk Revit 2024", ["ZalmeTro"] = "Autodesk Revit 2026" };

        /// <summary>
        /// There is one host per add-in for the whole run, so Startup runs and is asserted only on
        /// first load. Test parallelization is disabled for the assembly, so tests don't use this
        /// cache at once.
        /// </summary>
        private static readonly Dictionary<string, AddinHost> hosts = new Dictionary<string, AddinHost>();
        private static string installation;

        public static string Manifest(string addin) => Path.Combine(Root, "build", addin, addin + ".addin");

        // The add-in loaded from its manifest; 003 and 004 started (OnStartup), 001 and 002 not (WPF icons).
        public static AddinHost Host(string addin)
        {
            if (!hosts.ContainsKey(addin))
            {
                AddinHost host = AddinHost.Load(Manifest(addin));
                if (addin == "ElbeLio" || addin == "ZalmeTro")
                    Assert.Equal(Result.Succeeded, host.Startup());
                hosts[addin] = host;
            }
            return hosts[addin];
        }

        // Button name -> (command class, availability class): from the ribbon that OnStartup built, or for 001
        // and 002, whose OnStartup can't run here, read off their App.cs.
        public static Dictionary<string, (string Command, string Availability)> Buttons(string addin)
        {
            if (addin == "ElbeLio" || addin == "ZalmeTro")
                return Host(addin).Buttons().ToDictionary(b => b.Name, b => (b.Data.ClassName, b.Data.AvailabilityClassName));
            string app = File.ReadAllText(Path.Combine(Root, Folder[addin], "src", addin, "App.cs"));
            var availability = Regex.Matches(app, @"(\w+)\.AvailabilityClassName = ""([\w.]+)"";").Cast<Match>()
                .ToDictionary(m => m.Groups[1].Value, m => m.Groups[2].Value);
            // A button's variable name links it to its AvailabilityClassName line. A button
            // without one throws KeyNotFoundException, and a repeated button name throws in
            // ToDictionary.
            return Regex.Matches(app, @"(\w+) = new PushButtonData\(""(\w+)"", ""[^""]*"", \w+,\s*""([\w.]+)""\);").Cast<Match>()
                .ToDictionary(m => m.Groups[2].Value, m => (m.Groups[3].Value, availability[m.Groups[1].Value]));
        }

        // Lays the stand-in installation out once, puts it on `path`, and returns its root; calls.log and RevitVer.tmp are cleared.
        // Its folder's name ends in a letter of "bin", as a folder above `bin` may: the commands must cut `\bin` and no more.
        public static string Installation()
        {
            if (installation == null)
            {
                string dir = Path.Combine(Root, "build", "test-installation");
                if (Directory.Exists(dir)) Directory.Delete(dir, true);
                // layout.sh prints the bin folder it made; Trim drops the newline.
                string bin = Run("bash", Path.Combine(Root, "stubs", "Lanvenex", "layout.sh") + " " + dir + " \"Lanvenex Design\"").Trim();
                // This replaces the variable's value rather than adding to it.
                Environment.SetEnvironmentVariable("path", bin);
                installation = Path.Combine(dir, "Lanvenex Design");
            }
            // File.Delete does nothing when the file is missing, so the first call works too.
            File.Delete(Path.Combine(installation, "calls.log"));
            File.Delete(Path.Combine(installation, "RevitVer.tmp"));
            return installation;
        }

        /// <summary>
        /// A missing calls.log means no module was called. Installation() must have run first, or
        /// Path.Combine gets null and throws.
        /// </summary>
        public static string[] Calls() => File.Exists(Path.Combine(installation, "calls.log")) ? File.ReadAllLines(Path.Combine(installation, "calls.log")) : new string[0];

        public static string RevitVersionFile() => File.ReadAllText(Path.Combine(installation, "RevitVer.tmp")).Trim();

        // A document that the availability class accepts: a family document for the family check, else a project with a 3D view.
        public static UIApplication DocumentFor(string availability, string title, string addin)
        {
            return AddinHost.OpenDocument(title, availability.EndsWith("_family"), true, Version[addin]);
        }

        public static string Run(string file, string arguments)
        {
            ProcessStartInfo start = new ProcessStartInfo(file, arguments) { UseShellExecute = false, RedirectStandardOutput = true };
            using (Process process = Process.Start(start))
            {
                // Output is read to the end before WaitForExit, so a full output pipe cannot block
                // the child.
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return output;
            }
        }
    }
}
