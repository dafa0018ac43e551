/*
 * Checks that each add-in's availability classes, created by reflection from that add-in's own
 * assembly, answer IsCommandAvailable as each row expects in three opened documents and with no
 * document at all. The no-document case must be false for every class.
 */
using System;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using RevitHost;
using Xunit;

namespace Tests
{
    // Each add-in's availability classes, asked as Revit asks them: in a project with a 3D view, a project with a
    // plan view, a family document, and with no document open.
    public class AvailabilityTests
    {
        /// <summary>
        /// Every add-in supplies the same four classes, and the rows expect one pattern. The plain
        /// check accepts both project views, the _3d check only the 3D view, the _family check only
        /// the family document, and Button_alwaysDisable accepts none.
        /// </summary>
        [Theory]
        [InlineData("MireVex", "MireVex.ButtonAccessibilityCheck", true, true, false)]
        [InlineData("MireVex", "MireVex.ButtonAccessibilityCheck_3d", true, false, false)]
        [InlineData("MireVex", "MireVex.ButtonAccessibilityCheck_family", false, false, true)]
        [InlineData("MireVex", "MireVex.Button_alwaysDisable", false, false, false)]
        [InlineData("GarroVel", "GarroVel.ButtonAccessibilityCheck", true, true, false)]
        [InlineData("GarroVel", "GarroVel.ButtonAccessibilityCheck_3d", true, false, false)]
        [InlineData("GarroVel", "GarroVel.ButtonAccessibilityCheck_family", false, false, true)]
        [InlineData("GarroVel", "GarroVel.Button_alwaysDisable", false, false, false)]
        [InlineData("ElbeLio", "ElbeLio.ButtonAccessibilityCheck", true, true, false)]
        [InlineData("ElbeLio", "ElbeLio.ButtonAccessibilityCheck_3d", true, false, false)]
        [InlineData("ElbeLio", "ElbeLio.ButtonAccessibilityCheck_family", false, false, true)]
        [InlineData("ElbeLio", "ElbeLio.Button_alwaysDisable", false, false, false)]
        [InlineData("ZalmeTro", "ZalmeTro.ButtonAccessibilityCheck", true, true, false)]
        [InlineData("ZalmeTro", "ZalmeTro.ButtonAccessibilityCheck_3d", true, false, false)]
        [InlineData("ZalmeTro", "ZalmeTro.ButtonAccessibilityCheck_family", false, false, true)]
        [InlineData("ZalmeTro", "ZalmeTro.Button_alwaysDisable", false, false, false)]
        public void Availability_follows_the_document_and_its_active_view(string addin, string availabilityClass, bool project3D, bool projectPlan, bool family)
        {
            // Passing true to GetType makes a misspelt class name throw instead of returning null.
            // Activator also needs a public parameterless constructor on the class.
            var check = (IExternalCommandAvailability)Activator.CreateInstance(Addins.Host(addin).Assembly.GetType(availabilityClass, true));
            string version = Addins.Version[addin];

            // Judging by which column each call is checked against, the first flag picks a family
            // document and the second a 3D active view. Each call gets a fresh, empty CategorySet.
            Assert.Equal(project3D, check.IsCommandAvailable(AddinHost.OpenDocument("House", false, true, version), new CategorySet()));
            Assert.Equal(projectPlan, check.IsCommandAvailable(AddinHost.OpenDocument("House", false, false, version), new CategorySet()));
            Assert.Equal(family, check.IsCommandAvailable(AddinHost.OpenDocument("Luminaire", true, true, version), new CategorySet()));
            Assert.False(check.IsCommandAvailable(new UIApplication(null), new CategorySet()));
        }
    }
}
