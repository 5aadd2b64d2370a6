/*
 * Starts LanlaZa.exe under Mono with the starter program, the StarterExample plug-in and no typed
 * input, and expects both the plug-in and the starter to report themselves. InstantiatePlugin must
 * give null for a missing file and for a library holding no plug-in.
 */
using LanlazaDotNetSdk;
using Xunit;

namespace Tests
{
    public class StarterTests
    {
        [Fact]
        public void LanlaZaLaunchesTheStarterWhichStartsThePluginWithTheApplication()
        {
            string output = PluginTests.Mono($"\"{PluginTests.Bin}LanlaZa.exe\" \"{PluginTests.Bin}DotNetPluginStarter.exe\" \"{PluginTests.Bin}StarterExample.dll\"", "");
            Assert.Contains("HelloPlugin started with LanlaZa.IcadApplication", output);
            Assert.Contains("The starter set Global\\DotNetLoaderEvent.", output);
        }

        [Theory]
        [InlineData("NoSuchPlugin.dll")]
        [InlineData("Teigha.dll")]
        public void InstantiatePluginGivesNullWithoutAPlugin(string file)
        {
            Assert.Null(IcadInteraction.InstantiatePlugin(PluginTests.Bin + file));
        }
    }
}
