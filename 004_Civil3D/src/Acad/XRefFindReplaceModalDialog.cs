using System;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using Autodesk.AutoCAD.DatabaseServices;

using ap = Autodesk.AutoCAD.ApplicationServices.Application;

namespace DalnoLio.Acad
{
    /// <summary>
    /// Form for finding and replacing text in the paths of the drawing's xrefs
    /// </summary>
    internal partial class XRefFindReplaceModalDialog : Form
    {
        private string HelpKey { get; set; }

        // ctor
        public XRefFindReplaceModalDialog(string helpKey)
        {
            // this call is required by designer
            InitializeComponent();

            HelpKey = helpKey;
        }

        // button click event for OK button: replaces the text (any case) in each xref path holding it, then reloads those xrefs
        private void BtnClick_OK(object sender, EventArgs e)
        {
            if (txtBxFind.Text.Length == 0)
            {
                return;
            }

            Database db = ap.DocumentManager.MdiActiveDocument.Database;
            ObjectIdCollection ids = new ObjectIdCollection();

            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                XrefGraph xg = db.GetHostDwgXrefGraph(false);
                for (int i = 1; i < xg.NumNodes; i++)
                {
                    BlockTableRecord xrefBlock = tr.GetObject(xg.GetXrefNode(i).BlockTableRecordId, OpenMode.ForRead) as BlockTableRecord;
                    if (xrefBlock.PathName.IndexOf(txtBxFind.Text, StringComparison.OrdinalIgnoreCase) < 0)
                    {
                        continue;
                    }

                    xrefBlock.UpgradeOpen();
                    xrefBlock.PathName = Regex.Replace(xrefBlock.PathName, Regex.Escape(txtBxFind.Text), txtBxReplace.Text.Replace("$", "$$"), RegexOptions.IgnoreCase);
                    ids.Add(xrefBlock.ObjectId);
                }
                tr.Commit();
            }

            if (ids.Count > 0)
            {
                db.ReloadXrefs(ids);
            }
            ap.DocumentManager.MdiActiveDocument.Editor.WriteMessage("\n" + ids.Count + " xref path(s) changed.");
        }

        // button click event for Dialog help button
        private void BtnClick_Help(object sender, EventArgs e)
        {
            Common.GetHelpResources(HelpKey);
        }
    }
}
