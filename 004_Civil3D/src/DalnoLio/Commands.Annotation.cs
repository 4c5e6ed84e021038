/*
 * Registers the table and text style commands. It also marks Annotate as an AutoCAD command class,
 * so its command methods are registered too.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Autodesk.AutoCAD.Runtime;
using DalnoLio.Acad;

[assembly: CommandClass(typeof(DalnoLio.Acad.Annotate))]

namespace DalnoLio
{
    // annotation and tables
    public partial class Commands
    {
        [CommandMethod("DalnoLio", "DOTCreateDataLinksAndTables", CommandFlags.Modal)]
        public void CreateDataLinksAndTables()
        {
            Run("DOTCreateDataLinksAndTables", () => Tables.CreateDataLinksAndTables("DOTCreateDataLinksAndTables"));
        }

        /// <summary>
        /// This command is registered by its global name alone, with no group name, unlike the
        /// DalnoLio commands.
        /// </summary>
        [CommandMethod("cmd_RegisterTextStyleChange", CommandFlags.Modal)]
        public void RegisterTextStyleChange()
        {
            // the standard styles' height and width factor, from the "name,height,width factor" lines of TextStyleSizesFile
            Dictionary<string, List<double>> textStyles = File.ReadAllLines(DalnoLioApplication.Setting("TextStyleSizesFile"))
                .Where(line => line.Trim().Length > 0 && !line.StartsWith("#")).Select(line => line.Split(','))
                .ToDictionary(parts => parts[0].Trim(), parts => parts.Skip(1).Select(v => double.Parse(v, CultureInfo.InvariantCulture)).ToList());
            // The dictionary is built before Run is called, so a missing file, a non-numeric value
            // or a repeated style name throws here rather than inside Run. A line that starts with
            // a space and then "#" is not skipped. For example, "Standard,0.1,1.0" becomes
            // Standard → [0.1, 1.0].
            Run("cmd_RegisterTextStyleChange", () => Annotate.SetTextStyle(textStyles, DalnoLioApplication.Setting("StandardTextStylesFile"), "cmd_RegisterTextStyleChange"));
        }
    }
}
