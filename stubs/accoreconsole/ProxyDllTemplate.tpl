// Stand-in for the host's subassembly proxy template: the subassembly's static constructor fills the placeholders
// and compiles this into <guid>_Proxy.dll. Each method tells which subassembly, xaml and version it serves.
using System;

namespace Autodesk.SubassemblyComposer.CivilRuntime
{
    public class %SubassemblyClassName_Proxy%
    {
        private void Report(string method)
        {
            Console.WriteLine("%SubassemblyClassName_Proxy%." + method + " (xaml %XamlFileName_Proxy%, version %Version_Proxy%)");
        }

        public void GetLogicalNames()
        {
            Report("GetLogicalNames");
        }

        public void GetInputParameters()
        {
            Report("GetInputParameters");
        }

        public void GetOutputParameters()
        {
            Report("GetOutputParameters");
        }

        public void Draw()
        {
            Report("Draw");
        }
    }
}
