using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using Autodesk.AutoCAD.Runtime;

[assembly: InternalsVisibleTo("Tests")]

namespace DalnoLio
{
    // the plug-in's start: reads the deployment settings and attaches the context menus
    public class DalnoLioApplication : IExtensionApplication
    {
        // name=value pairs of DalnoLio.settings beside the DLL; relative paths are taken from the DLL's folder
        internal static Dictionary<string, string> Settings { get; } = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        internal static string LogFile
        {
            get { return Setting("LogFile"); }
        }

        internal static string Setting(string name)
        {
            string value;
            if (!Settings.TryGetValue(name, out value) || value.Length == 0)
            {
                return "";
            }
            return Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), value);
        }

        public void Initialize()
        {
            string settingsFile = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "DalnoLio.settings");
            if (File.Exists(settingsFile))
            {
                foreach (string line in File.ReadAllLines(settingsFile))
                {
                    int equals = line.IndexOf('=');
                    if (!line.StartsWith("#") && equals > 0)
                    {
                        Settings[line.Substring(0, equals).Trim()] = line.Substring(equals + 1).Trim();
                    }
                }
            }
        }

        public void Terminate()
        {
        }
    }

    // one command a job; helpKey is the command name
    public class Commands
    {
        // logs the command's use when the log file exists, then runs it
        private static void Run(string commandName, Action job)
        {
            if (File.Exists(DalnoLioApplication.LogFile))
            {
                Common.WriteLog(DalnoLioApplication.LogFile, commandName + ";", true);
            }
            job();
        }

        [CommandMethod("DalnoLio", "DOTOpenHyperlink", CommandFlags.Modal)]
        public void OpenHyperlink()
        {
            Run("DOTOpenHyperlink", Common.OpenHyperlink);
        }

        [CommandMethod("DalnoLio", "DOTRotateView", CommandFlags.Modal)]
        public void RotateView()
        {
            Run("DOTRotateView", Acad.Views.RotateView);
        }
    }
}
