using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using AcCoreConsole;
using Xunit;

// the host's state (the active document, the prompt answers) is one per process
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    // runs scripts on the host console: in-process through its core, or as the program itself
    internal static class Host
    {
        /// <summary>
        /// The plug-in DLL, the data folder and accoreconsole.exe are all looked for in this
        /// directory.
        /// </summary>
        internal static readonly string Bin = AppDomain.CurrentDomain.BaseDirectory;

        internal static string Data(string name) => Path.Combine(Bin, "data", name);

        // the script line that loads the DalnoLio plug-in
        internal static string LoadDalnoLio => "NETLOAD \"" + Path.Combine(Bin, "DalnoLio.dll") + "\"";

        // opens the drawing and runs the script after loading the DalnoLio plug-in
        internal static string RunDalnoLio(string drawing, out HostConsole console, params string[] script) =>
            Run(drawing, out console, new[] { LoadDalnoLio }.Concat(script).ToArray());

        internal static string TempFolder()
        {
            // Each call gets a new folder, so tests that write files never share one or find
            // another test's leftovers.
            string folder = Path.Combine(Path.GetTempPath(), "c3dtests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        // runs the action under a culture writing a decimal comma (de-DE), then gives the thread its own back
        internal static void InCommaCulture(Action action)
        {
            // Saved before switching so that the finally block can give it back even when the
            // action throws.
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                action();
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        // opens the drawing (a new one for null) and runs the script lines; returns what the console printed
        internal static string Run(string drawing, params string[] script) => Run(drawing, out HostConsole console, script);

        internal static string Run(string drawing, out HostConsole console, params string[] script)
        {
            // Each run has its own writer, so the returned text holds only what this run printed.
            StringWriter output = new StringWriter();
            console = new HostConsole(output);
            console.Open(drawing);
            console.RunScript(script);
            return output.ToString();
        }

        // mono accoreconsole.exe /s <script>: the program's own start (the subassemblies look for the template beside it)
        internal static string RunProgram(params string[] script) => RunProgramIn(Bin, script);

        // the same with the console copied into another folder (a host install holding other files)
        internal static string RunProgramIn(string hostFolder, params string[] script)
        {
            // The script goes to a fresh folder, so runs that happen one after another never
            // overwrite each other's run.scr.
            string scriptPath = Path.Combine(TempFolder(), "run.scr");
            File.WriteAllLines(scriptPath, script);
            ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + Path.Combine(hostFolder, "accoreconsole.exe") + "\" /s \"" + scriptPath + "\"")
            {
                RedirectStandardOutput = true,
                UseShellExecute = false
            };
            using (Process process = Process.Start(start))
            {
                // The output is read to its end before waiting. A child that fills the redirected
                // pipe would otherwise block, and WaitForExit would never return.
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return output;
            }
        }
    }
}
