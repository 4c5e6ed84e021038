using System;
using System.Collections.Generic;

namespace DalnoLio.Civil3D
{
    /// <summary>
    /// Form for creating an alignment from an SDMS PC/PT alignment file: the points in order, "name,northing,easting[,radius,R|L]";
    /// a point with a radius is a PC whose curve, turning right (R) or left (L), runs to the next point, its PT
    /// </summary>
    internal class AlignFromPCPTAliModalDialog : AlignFromPIAliModalDialog
    {
        public AlignFromPCPTAliModalDialog(string helpKey, string defaultStyle, string defaultLabelSet) : base(helpKey, defaultStyle, defaultLabelSet)
        {
            Text = "Create Alignment from SDMS PC/PT File";
        }

        protected override string ReadGeometry(List<string[]> lines, List<double[]> entities)
        {
            if (lines.Count < 2)
            {
                return "The file holds fewer than two points.";
            }

            for (int i = 0; i < lines.Count - 1; i++)
            {
                double[] ends = { Number(lines[i][2]), Number(lines[i][1]), Number(lines[i + 1][2]), Number(lines[i + 1][1]) };
                if (lines[i].Length < 4 || lines[i][3].Trim().Length == 0)
                {
                    entities.Add(ends);
                    continue;
                }

                double radius = Number(lines[i][3]);
                string turn = lines[i].Length > 4 ? lines[i][4].Trim().ToUpper() : "";
                if (turn != "R" && turn != "L")
                {
                    return "The curve at " + lines[i][0] + " turns neither R nor L.";
                }
                if (Math.Sqrt(Math.Pow(ends[2] - ends[0], 2) + Math.Pow(ends[3] - ends[1], 2)) > 2 * radius)
                {
                    return "The curve at " + lines[i][0] + " is too short for its radius.";
                }
                entities.Add(new double[] { ends[0], ends[1], ends[2], ends[3], radius, turn == "R" ? 1 : 0 });
            }
            return "";
        }
    }
}
