// Stand-in for the host's loading of a plug-in's native libraries: as Windows keeps each DLL's symbols to itself, a native
// library beside the plug-in (lib*.so) is loaded with its own symbols first, so that one bundling its own GLib (Magick.NET's)
// and the system's (under WinForms) do not meet.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;

namespace AcCoreConsole
{
    public partial class HostConsole
    {
        private const int RtldNow = 2;
        private const int RtldDeepBind = 8;

        [DllImport("libc", EntryPoint = "dlopen")]
        private static extern IntPtr DlOpen(string fileName, int flags);

        private static readonly List<string> pluginFolders = new List<string>();

        private static Assembly ResolvePluginAssembly(object sender, ResolveEventArgs args)
        {
            string name = new AssemblyName(args.Name).Name + ".dll";
            foreach (string folder in pluginFolders)
            {
                if (File.Exists(Path.Combine(folder, name)))
                {
                    return Assembly.LoadFrom(Path.Combine(folder, name));
                }
            }
            return null;
        }

        // a library of another machine kind does not load, and is left
        private static void LoadNativeLibraries(string folder)
        {
            if (!pluginFolders.Contains(folder))
            {
                pluginFolders.Add(folder);
                AppDomain.CurrentDomain.AssemblyResolve -= ResolvePluginAssembly;
                AppDomain.CurrentDomain.AssemblyResolve += ResolvePluginAssembly;
            }
            if (Environment.OSVersion.Platform != PlatformID.Unix)
            {
                return;
            }
            foreach (string library in Directory.GetFiles(folder, "lib*.so"))
            {
                DlOpen(library, RtldNow | RtldDeepBind);
            }
        }
    }
}
