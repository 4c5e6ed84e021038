// Stand-in for what the host sets up for its user when it starts: its installed profile (<<C3D_Imperial>>, the active
// one when none is) with the keys it keeps in a profile, the workspace variables, the user's copy of its main
// customization file (MENUNAME), and the folder the host runs from.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.AutoCAD.Interop;
using Microsoft.Win32;

namespace Autodesk.AutoCAD.Interop
{
    internal sealed partial class HostPreferences
    {
        internal const string InstalledProfile = "<<C3D_Imperial>>";

        // the keys the host, and Civil 3D in it, keep in each profile
        private static readonly string[] profileKeys =
        {
            "General", @"Preferences\AeccUINetwork130", @"Preferences\AeccUiSurvey130", @"Dialogs\AllAnavDialogs", "Command Line Windows", "Toolbars", "Drawing Window"
        };

        // the installed profile always exists, and is the active one when no other (still there) is
        internal void Start()
        {
            CreateProfileKeys(InstalledProfile);
            GetAllProfileNames(out object names);
            ActiveProfile = ((string[])names).Contains(ActiveProfile, StringComparer.OrdinalIgnoreCase) ? ActiveProfile : InstalledProfile;
        }

        // Mono's registry keeps key names in lower case: a profile's key keeps the profile's name in its default value
        private static void CreateProfileKeys(string profile)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(ProfilesKey + @"\" + profile))
            {
                if (key.GetValue("") == null)
                {
                    key.SetValue("", profile);
                }
                foreach (string subKey in profileKeys)
                {
                    key.CreateSubKey(subKey).Dispose();
                }
            }
        }

        private static string StoredName(string keyName)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(ProfilesKey + @"\" + keyName))
            {
                return (string)key.GetValue("", keyName);
            }
        }
    }
}

namespace Autodesk.AutoCAD.ApplicationServices
{
    public static partial class Application
    {
        // the profile, the workspace variables not set yet, and the user's main customization file, copied from the
        // host's folder the first time
        internal static void StartUser()
        {
            ((HostPreferences)Preferences).Start();
            Dictionary<string, object> workspace = new Dictionary<string, object>
            {
                ["MENUNAME"] = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Autodesk", "C3D 2024", "enu", "support", "C3D"),
                ["WSCURRENT"] = "Civil 3D",
                ["MODEMACRO"] = "",
                ["NOMUTT"] = (short)0
            };
            foreach (KeyValuePair<string, object> variable in workspace)
            {
                if (!systemVariables.ContainsKey(variable.Key))
                {
                    SetSystemVariable(variable.Key, variable.Value);
                }
            }
            string menu = (string)GetSystemVariable("MENUNAME") + ".cuix";
            if (!File.Exists(menu))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(menu));
                File.Copy(Path.Combine(Path.GetDirectoryName(typeof(HostApplication).Assembly.Location), "C3D.cuix"), menu);
            }
        }
    }
}
