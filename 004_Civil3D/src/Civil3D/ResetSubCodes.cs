/*
 * Lists, for each given subassembly, the current values of its code parameters next to the
 * defaults held for its class. On Reset it passes the same ids, defaults and code kind flags to
 * Assemblies_Support.ResetSubassemblyCodes, then closes with OK. Only parameters that have a
 * default and whose key prefix matches a chosen kind are shown. A subassembly whose class has no
 * defaults gets a single line saying so.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.Civil.DatabaseServices;
using AcadApp = Autodesk.AutoCAD.ApplicationServices.Application;

namespace DalnoLio.Civil3D
{
    // shows the chosen subassemblies' codes beside their defaults, and resets them
    internal partial class ResetSubCodes : Form
    {
        /// <summary>
        /// Kept from the constructor so that Reset applies the same subassemblies, defaults and
        /// kinds the list was built from.
        /// </summary>
        private readonly ObjectIdCollection SubassemblyIds;
        private readonly Dictionary<string, Dictionary<string, string>> DefaultCodes;
        private readonly bool PtCodes;
        private readonly bool LkCodes;
        private readonly bool ShpCodes;

        // ctor
        public ResetSubCodes(ObjectIdCollection subassemblyIds, Dictionary<string, Dictionary<string, string>> defaultCodes, bool ptCodes, bool lkCodes, bool shpCodes)
        {
            // this call is required by designer
            InitializeComponent();

            SubassemblyIds = subassemblyIds;
            DefaultCodes = defaultCodes;
            PtCodes = ptCodes;
            LkCodes = lkCodes;
            ShpCodes = shpCodes;

            // one line a code of the chosen kinds: subassembly, code, current value and its default
            using (Transaction ts = AcadApp.DocumentManager.MdiActiveDocument.Database.TransactionManager.StartTransaction())
            {
                foreach (ObjectId id in subassemblyIds)
                {
                    Subassembly subAss = ts.GetObject(id, OpenMode.ForRead) as Subassembly;
                    // The class key is the second dot-separated part of the macro or class name,
                    // so A.B.C gives B; a name with no dot throws here.
                    string subName = subAss.GeometryGenerator.MacroOrClassName.Split('.')[1];
                    Dictionary<string, string> subCodes;
                    if (!defaultCodes.TryGetValue(subName, out subCodes))
                    {
                        lstBxCodes.Items.Add(subAss.Name + " (" + subName + "): no default codes");
                        continue;
                    }
                    foreach (ParamString param in subAss.ParamsString)
                    {
                        if (subCodes.ContainsKey(param.Key) && IsChosen(param.Key))
                        {
                            lstBxCodes.Items.Add(subAss.Name + " " + param.Key + ": " + param.Value + " -> " + subCodes[param.Key]);
                        }
                    }
                }
                // Only reads were made; committing just ends the transaction.
                ts.Commit();
            }
        }

        private bool IsChosen(string key)
        {
            // Prefixes are matched ignoring case, so ptcode1 counts as a point code when PtCodes
            // is set; SPcode keys follow the ShpCodes flag.
            return (key.StartsWith("PTcode", StringComparison.OrdinalIgnoreCase) && PtCodes)
                || (key.StartsWith("LKcode", StringComparison.OrdinalIgnoreCase) && LkCodes)
                || (key.StartsWith("SPcode", StringComparison.OrdinalIgnoreCase) && ShpCodes);
        }

        // button click event for Dialog Reset button
        private void BtnClick_Reset(object sender, EventArgs e)
        {
            Assemblies_Support.ResetSubassemblyCodes(SubassemblyIds, DefaultCodes, PtCodes, LkCodes, ShpCodes);
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
