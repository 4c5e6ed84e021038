/*
 * Runs the subassembly assemblies through the console's SUBASSEMBLY command and loads the DRATENIA
 * plug-in with NETLOAD, checking what the output reports. Each subassembly run copies its assembly
 * into a fresh folder, so the proxy compiled for it lands beside it, and every one of the four
 * calls must appear in the output with its xaml identifier.
 */
using System.IO;
using Xunit;

namespace Tests
{
    // A1-A3: the subassemblies (001, 002) run as the corridor runtime calls them; the DRATENIA plug-in (003) loads
    public class PartsTests
    {
        [Theory]
        [InlineData("MDTDaylight.dll", "Subassembly.MDTDaylight", "MDTDaylight", "cbaaf7d263104305bf08903a695f23fa", "13.4.2455.0")]
        [InlineData("C3DScripts.dll", "Subassembly.MDTParameterReferences", "MDTParameterReferences", "a5523b2fafe24b5f988a831e79c7d51f", "13.4.2162.0")]
        public void SubassemblyCompilesItsProxyAndServesTheFourCalls(string dll, string className, string name, string xaml, string version)
        {
            string folder = Host.TempFolder();
            // The folder starts empty, so the proxy file checked below can only have come from
            // this run.
            File.Copy(Path.Combine(Host.Bin, dll), Path.Combine(folder, dll));

            string output = Host.RunProgram("SUBASSEMBLY \"" + Path.Combine(folder, dll) + "\" " + className);

            // The proxy is named after the xaml identifier; the output serves as the failure
            // message.
            Assert.True(File.Exists(Path.Combine(folder, xaml + "_Proxy.dll")), output);
            foreach (string method in new[] { "GetLogicalNames", "GetInputParameters", "GetOutputParameters", "Draw" })
            {
                Assert.Contains(name + "." + method + " (xaml " + xaml + ", version " + version + ")", output);
            }
        }

        // a host without the template beside its console: the proxy compiled on first use is loaded again
        [Theory]
        [InlineData("MDTDaylight.dll", "Subassembly.MDTDaylight", "MDTDaylight")]
        [InlineData("C3DScripts.dll", "Subassembly.MDTParameterReferences", "MDTParameterReferences")]
        public void SubassemblyLoadsItsCompiledProxyWhereTheHostHasNoTemplate(string dll, string className, string name)
        {
            string folder = Host.TempFolder();
            File.Copy(Path.Combine(Host.Bin, dll), Path.Combine(folder, dll));
            string line = "SUBASSEMBLY \"" + Path.Combine(folder, dll) + "\" " + className;
            // The first run compiles the proxy beside the copied assembly; the second, from a host
            // folder holding only the console, its config and Civil3D.dll, has to load that proxy.
            Host.RunProgram(line);
            string host = Host.TempFolder();
            foreach (string file in new[] { "accoreconsole.exe", "accoreconsole.exe.config", "Civil3D.dll" })
            {
                File.Copy(Path.Combine(Host.Bin, file), Path.Combine(host, file));
            }

            string output = Host.RunProgramIn(host, line);

            foreach (string method in new[] { "GetLogicalNames", "GetInputParameters", "GetOutputParameters", "Draw" })
            {
                // Only the text up to "(xaml" is checked, without the identifier and version.
                Assert.Contains(name + "." + method + " (xaml", output);
            }
        }

        [Fact]
        public void DrateniaLoadsAndRegistersPipeAlongProfile()
        {
            // No drawing is opened; the command is typed in lower case, its selection prompt is
            // cancelled, and the unknown command is echoed in upper case.
            string output = Host.Run(null, "NETLOAD \"" + Path.Combine(Host.Bin, "DRATENIA.dll") + "\"", "pipealongprofile", "*Cancel*", "NoSuchCommand");

            Assert.Contains("Customization Loaded. The command \"PipeAlongProfile\" is now accessible.", output);
            Assert.Contains("Select a Pipe in a Profile View: *Cancel*", output);
            Assert.Contains("Unknown command \"NOSUCHCOMMAND\".", output);
        }
    }
}
