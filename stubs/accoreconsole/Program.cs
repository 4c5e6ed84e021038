// Stand-in for the host program's start: accoreconsole.exe /i <drawing> /s <script>
using System;
using System.IO;

namespace AcCoreConsole
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            string drawing = null;
            string script = null;
            // Only /i and /s are read; the real console also takes /l and /isolate.
            for (int i = 0; i + 1 < args.Length; i++)
            {
                if (args[i].Equals("/i", StringComparison.OrdinalIgnoreCase))
                {
                    drawing = args[++i];
                }
                else if (args[i].Equals("/s", StringComparison.OrdinalIgnoreCase))
                {
                    script = args[++i];
                }
            }
            HostConsole console = new HostConsole(Console.Out);
            console.Open(drawing);
            console.RunScript(script == null ? new string[0] : File.ReadAllLines(script));
            return 0;
        }
    }
}
