// Stand-in for the host's COM preferences (Autodesk.AutoCAD.Interop.AcadPreferences): the user profiles and the tool
// palette path, read and written where the host keeps them, under its registry key.
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Autodesk.AutoCAD.Interop;
using Microsoft.Win32;

namespace Autodesk.AutoCAD.Interop
{
    public partial interface AcadPreferences
    {
        AcadPreferencesFiles Files { get; }
        AcadPreferencesProfiles Profiles { get; }
    }

    public partial interface AcadPreferencesFiles
    {
        string ToolPalettePath { get; set; }
        string PrinterConfigPath { get; }
    }

    public partial interface AcadPreferencesProfiles
    {
        string ActiveProfile { get; set; }
        void GetAllProfileNames(out object pNames);
        void DeleteProfile(string ProfileName);
        void ImportProfile(string ProfileName, string RegFile, bool IncludePathInfo);
    }

    internal sealed partial class HostPreferences : AcadPreferences, AcadPreferencesFiles, AcadPreferencesProfiles
    {
        // the host's key under HKEY_CURRENT_USER; its Profiles subkey holds one subkey per profile, and names the
        // active one in its default value
        internal const string ProductKey = @"Software\Autodesk\AutoCAD\R24.3\ACAD-7100:409";
        private const string ProfilesKey = ProductKey + @"\Profiles";

        public AcadPreferencesFiles Files => this;
        public AcadPreferencesProfiles Profiles => this;

        public string ToolPalettePath
        {
            get
            {
                using (RegistryKey general = Registry.CurrentUser.CreateSubKey(ProfilesKey + @"\" + ActiveProfile + @"\General"))
                {
                    return (string)general.GetValue("ToolPalettePath", "");
                }
            }
            set
            {
                using (RegistryKey general = Registry.CurrentUser.CreateSubKey(ProfilesKey + @"\" + ActiveProfile + @"\General"))
                {
                    general.SetValue("ToolPalettePath", value);
                }
            }
        }

        // the plotter configurations' folder (made when missing, as the host's install does)
        public string PrinterConfigPath
        {
            get
            {
                using (RegistryKey general = Registry.CurrentUser.CreateSubKey(ProfilesKey + @"\" + ActiveProfile + @"\General"))
                {
                    string folder = (string)general.GetValue("PrinterConfigDir", Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Autodesk", "Plotters"));
                    Directory.CreateDirectory(folder);
                    return folder;
                }
            }
        }

        public string ActiveProfile
        {
            get
            {
                using (RegistryKey profiles = Registry.CurrentUser.CreateSubKey(ProfilesKey))
                {
                    return (string)profiles.GetValue("", "");
                }
            }
            set
            {
                using (RegistryKey profiles = Registry.CurrentUser.CreateSubKey(ProfilesKey))
                {
                    if (!profiles.GetSubKeyNames().Contains(value, StringComparer.OrdinalIgnoreCase))
                    {
                        throw new ArgumentException("No such profile: " + value);
                    }
                    profiles.SetValue("", value);
                }
                CreateProfileKeys(value);
            }
        }

        public void GetAllProfileNames(out object pNames)
        {
            using (RegistryKey profiles = Registry.CurrentUser.CreateSubKey(ProfilesKey))
            {
                pNames = profiles.GetSubKeyNames().Select(StoredName).ToArray();
            }
        }

        // the active profile cannot be deleted
        public void DeleteProfile(string ProfileName)
        {
            if (string.Equals(ProfileName, ActiveProfile, StringComparison.OrdinalIgnoreCase))
            {
                throw new InvalidOperationException("The active profile cannot be deleted.");
            }
            using (RegistryKey profiles = Registry.CurrentUser.CreateSubKey(ProfilesKey))
            {
                profiles.DeleteSubKeyTree(ProfileName);
            }
        }

        // an exported profile (.arg: registry export text); its keys below the exported profile's own key go under
        // the new profile's key, with their string and dword values
        public void ImportProfile(string ProfileName, string RegFile, bool IncludePathInfo)
        {
            // The IncludePathInfo argument is never read in this stub, so path values in the file
            // are always written. In the host, passing false leaves the file's path information
            // out of the imported profile.
            string[] lines = File.ReadAllLines(RegFile);
            CreateProfileKeys(ProfileName);
            RegistryKey profile = Registry.CurrentUser.CreateSubKey(ProfilesKey + @"\" + ProfileName);
            RegistryKey key = null;
            try
            {
                foreach (string line in lines.Select(l => l.Trim()))
                {
                    Match section = Regex.Match(line, @"^\[.*?\\Profiles\\[^\\\]]*(\\(?<sub>[^\]]*))?\]$");
                    Match value = Regex.Match(line, "^\"(?<name>(\\\\.|[^\"])*)\"=(\"(?<text>(\\\\.|[^\"])*)\"|dword:(?<dword>[0-9a-fA-F]{8}))$");
                    if (section.Success)
                    {
                        key?.Dispose();
                        string sub = section.Groups["sub"].Value;
                        key = sub.Length == 0 ? profile.CreateSubKey("") : profile.CreateSubKey(sub);
                    }
                    else if (value.Success && key != null)
                    {
                        string name = Unescape(value.Groups["name"].Value);
                        if (value.Groups["dword"].Success)
                        {
                            key.SetValue(name, unchecked((int)Convert.ToUInt32(value.Groups["dword"].Value, 16)), RegistryValueKind.DWord);
                        }
                        else
                        {
                            key.SetValue(name, Unescape(value.Groups["text"].Value));
                        }
                    }
                }
            }
            finally
            {
                key?.Dispose();
                profile.Dispose();
            }
        }

        private static string Unescape(string text) => text.Replace("\\\"", "\"").Replace("\\\\", "\\");
    }
}

namespace Autodesk.AutoCAD.ApplicationServices
{
    public static partial class Application
    {
        public static object Preferences { get; } = new HostPreferences();
    }
}
