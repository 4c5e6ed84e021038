// Stand-in for Windows reg.exe over Mono's registry: "reg export <key> <file> /y" writes the key and its subkeys as a
// .reg file (regedit 5.00 text, UTF-16); "reg import <file>" writes a .reg file's keys and values into the registry.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Win32;

namespace Reg
{
    internal static class Program
    {
        private const string Header = "Windows Registry Editor Version 5.00";

        private static int Main(string[] args)
        {
            try
            {
                if (args.Length >= 3 && args[0].Equals("export", StringComparison.OrdinalIgnoreCase))
                {
                    // the file is overwritten: the callers pass /y
                    using (RegistryKey key = OpenKey(args[1], false))
                    {
                        if (key == null)
                        {
                            Console.Error.WriteLine("ERROR: The system was unable to find the specified registry key or value.");
                            return 1;
                        }
                        StringBuilder text = new StringBuilder(Header + "\r\n\r\n");
                        Export(key, FullName(args[1]), text);
                        File.WriteAllText(args[2], text.ToString(), Encoding.Unicode);
                    }
                }
                else if (args.Length >= 2 && args[0].Equals("import", StringComparison.OrdinalIgnoreCase))
                {
                    Import(File.ReadAllLines(args[1]));
                }
                else
                {
                    Console.Error.WriteLine("ERROR: Invalid syntax.");
                    return 1;
                }
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is ArgumentException)
            {
                Console.Error.WriteLine("ERROR: " + e.Message);
                return 1;
            }
            Console.WriteLine("The operation completed successfully.");
            return 0;
        }

        // HKEY_CURRENT_USER\path or HKEY_LOCAL_MACHINE\path (or HKCU, HKLM)
        private static RegistryKey OpenKey(string name, bool create)
        {
            string[] parts = FullName(name).Split(new[] { '\\' }, 2);
            // Only HKCU and HKLM roots are accepted here; reg.exe also takes HKCR, HKU and HKCC.
            RegistryKey root = parts[0] == "HKEY_CURRENT_USER" ? Registry.CurrentUser
                : parts[0] == "HKEY_LOCAL_MACHINE" ? Registry.LocalMachine : throw new ArgumentException("Invalid key name.");
            string path = parts.Length > 1 ? parts[1] : "";
            return create ? root.CreateSubKey(path) : root.OpenSubKey(path);
        }

        // the key as named (Mono's registry keeps key names in lower case), the root's name in full
        private static string FullName(string name)
        {
            string[] parts = name.Split(new[] { '\\' }, 2);
            string root = parts[0].Equals("HKCU", StringComparison.OrdinalIgnoreCase) ? "HKEY_CURRENT_USER"
                : parts[0].Equals("HKLM", StringComparison.OrdinalIgnoreCase) ? "HKEY_LOCAL_MACHINE" : parts[0].ToUpperInvariant();
            return parts.Length > 1 ? root + "\\" + parts[1] : root;
        }

        private static void Export(RegistryKey key, string name, StringBuilder text)
        {
            text.Append("[" + name + "]\r\n");
            foreach (string valueName in key.GetValueNames())
            {
                text.Append((valueName.Length == 0 ? "@" : Quote(valueName)) + "=" + Data(key, valueName) + "\r\n");
            }
            text.Append("\r\n");
            foreach (string subKeyName in key.GetSubKeyNames())
            {
                using (RegistryKey subKey = key.OpenSubKey(subKeyName))
                {
                    Export(subKey, name + "\\" + subKeyName, text);
                }
            }
        }

        // a value as the .reg text writes it
        private static string Data(RegistryKey key, string name)
        {
            object value = key.GetValue(name, null, RegistryValueOptions.DoNotExpandEnvironmentNames);
            switch (key.GetValueKind(name))
            {
                case RegistryValueKind.DWord:
                    return "dword:" + unchecked((uint)(int)value).ToString("x8");
                case RegistryValueKind.QWord:
                    return Hex("hex(b):", BitConverter.GetBytes((long)value));
                case RegistryValueKind.Binary:
                    return Hex("hex:", (byte[])value);
                case RegistryValueKind.ExpandString:
                    return Hex("hex(2):", Encoding.Unicode.GetBytes((string)value + "\0"));
                case RegistryValueKind.MultiString:
                    return Hex("hex(7):", Encoding.Unicode.GetBytes(string.Concat(((string[])value).Select(s => s + "\0")) + "\0"));
                default:
                    return Quote(value.ToString());
            }
        }

        private static string Quote(string text) => "\"" + text.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";

        /// <summary>
        /// All bytes go on one line, while reg export wraps long hex data onto lines ending in a
        /// backslash.
        /// </summary>
        private static string Hex(string prefix, byte[] bytes) => prefix + string.Join(",", bytes.Select(b => b.ToString("x2")));

        // [key] lines open (or create) a key; "name"=data and @=data lines set its values; a line ending in \ goes on
        // in the next one
        private static void Import(string[] lines)
        {
            RegistryKey key = null;
            try
            {
                foreach (string line in Join(lines))
                {
                    Match value = Regex.Match(line, "^(@|\"(?<name>(\\\\.|[^\"\\\\])*)\")=(?<data>.*)$");
                    // reg import deletes a key for a [-key] line and a value for a "name"=- line;
                    // here the first fails as an invalid key name and the second is skipped.
                    if (line.StartsWith("[") && line.EndsWith("]"))
                    {
                        key?.Dispose();
                        key = OpenKey(line.Substring(1, line.Length - 2), true);
                    }
                    else if (value.Success && key != null)
                    {
                        SetValue(key, Unquote(value.Groups["name"].Value), value.Groups["data"].Value);
                    }
                }
            }
            finally
            {
                key?.Dispose();
            }
        }

        private static IEnumerable<string> Join(string[] lines)
        {
            string joined = "";
            foreach (string line in lines.Select(l => l.Trim()))
            {
                joined += line;
                if (joined.EndsWith("\\"))
                {
                    joined = joined.Substring(0, joined.Length - 1);
                    continue;
                }
                yield return joined;
                joined = "";
            }
        }

        private static void SetValue(RegistryKey key, string name, string data)
        {
            Match hex = Regex.Match(data, @"^hex(\((?<kind>[0-9a-fA-F]+)\))?:(?<bytes>[0-9a-fA-F,\s]*)$");
            if (data.StartsWith("\"") && data.EndsWith("\""))
            {
                key.SetValue(name, Unquote(data.Substring(1, data.Length - 2)));
            }
            else if (data.StartsWith("dword:"))
            {
                key.SetValue(name, unchecked((int)Convert.ToUInt32(data.Substring(6), 16)), RegistryValueKind.DWord);
            }
            else if (hex.Success)
            {
                byte[] bytes = hex.Groups["bytes"].Value.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
                    .Select(b => Convert.ToByte(b.Trim(), 16)).ToArray();
                switch (hex.Groups["kind"].Success ? Convert.ToInt32(hex.Groups["kind"].Value, 16) : 3)
                {
                    case 2:
                        key.SetValue(name, Encoding.Unicode.GetString(bytes).TrimEnd('\0'), RegistryValueKind.ExpandString);
                        break;
                    case 7:
                        key.SetValue(name, Encoding.Unicode.GetString(bytes).TrimEnd('\0').Split('\0'), RegistryValueKind.MultiString);
                        break;
                    case 0xb:
                        key.SetValue(name, BitConverter.ToInt64(bytes, 0), RegistryValueKind.QWord);
                        break;
                    // Any other hex kind is stored as binary here, while reg import keeps the kind
                    // the line names, such as hex(0) or hex(4).
                    default:
                        key.SetValue(name, bytes, RegistryValueKind.Binary);
                        break;
                }
            }
        }

        private static string Unquote(string text) => Regex.Replace(text, @"\\(.)", "$1");
    }
}
