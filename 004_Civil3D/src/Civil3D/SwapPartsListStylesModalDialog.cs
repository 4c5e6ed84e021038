/*
 * Lets the user pick a parts list, then a style its part sizes use, then another style of the same
 * kind, and on OK gives that other style to every size of the list that used the first one.
 * Choosing a parts list refills the From box, and choosing a From style refills the To box, so the
 * boxes fill in a cascade through the two SelectedIndexChanged handlers. The fromIds and toIds
 * lists run parallel to the box items, so a box's SelectedIndex is also the index of the matching
 * ObjectId. Each handler works in its own transaction on the active drawing's database.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.Civil.ApplicationServices;
using Autodesk.Civil.DatabaseServices;
using Autodesk.Civil.DatabaseServices.Styles;

namespace DalnoLio.Civil3D
{
    // swaps a style the sizes of a parts list use for another of the same kind
    internal partial class SwapPartsListStylesModalDialog : Form
    {
        private string HelpKey { get; set; }

        // the ids of the styles listed in the From and To boxes, in their order
        private readonly List<ObjectId> fromIds = new List<ObjectId>();
        private readonly List<ObjectId> toIds = new List<ObjectId>();

        // ctor
        public SwapPartsListStylesModalDialog(string helpKey)
        {
            // this call is required by designer
            InitializeComponent();

            HelpKey = helpKey;
            // Setting SelectedIndex to 0 fires the parts-list handler, which fills the From box
            // and through it the To box; with no parts lists, both boxes stay empty and OK returns
            // at once.
            cmbBxPartsList.Items.AddRange(Networks_Support.GetPartsListsNames().ToArray());
            if (cmbBxPartsList.Items.Count > 0)
                cmbBxPartsList.SelectedIndex = 0;
        }

        // the part sizes of the chosen parts list
        private List<PartSize> GetPartSizes(Transaction tr)
        {
            List<PartSize> sizes = new List<PartSize>();
            // The parts list is found by the name shown in the box; only the families it returns
            // for DomainType.Network are read, and each family's sizes are added by index from 0
            // to PartSizeCount - 1, all opened for read.
            PartsList pl = tr.GetObject(CivilApplication.ActiveDocument.Styles.PartsListSet[cmbBxPartsList.Text], OpenMode.ForRead) as PartsList;
            foreach (ObjectId pfId in pl.GetPartFamilyIdsByDomain(DomainType.Network))
            {
                PartFamily pf = tr.GetObject(pfId, OpenMode.ForRead) as PartFamily;
                for (int i = 0; i < pf.PartSizeCount; i++)
                    sizes.Add(tr.GetObject(pf[i], OpenMode.ForRead) as PartSize);
            }
            return sizes;
        }

        // the styles the list's sizes use
        private void CmbBxPartsList_SelectedIndexChanged(object sender, EventArgs e)
        {
            cmbBxFrom.Items.Clear();
            // Items and ids are cleared together so their indices stay aligned.
            fromIds.Clear();
            Database db = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Database;
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                foreach (PartSize ps in GetPartSizes(tr))
                {
                    // Sizes without a style are skipped, and a style is listed once however many
                    // sizes share it, so sizes using styles A, A, B give From items A and B.
                    if (!ps.PartStyleId.IsNull && !fromIds.Contains(ps.PartStyleId))
                    {
                        fromIds.Add(ps.PartStyleId);
                        cmbBxFrom.Items.Add((tr.GetObject(ps.PartStyleId, OpenMode.ForRead) as StyleBase).Name);
                    }
                }
                tr.Commit();
            }
            if (cmbBxFrom.Items.Count > 0)
                cmbBxFrom.SelectedIndex = 0;
        }

        // the other styles of the same kind
        private void CmbBxFrom_SelectedIndexChanged(object sender, EventArgs e)
        {
            cmbBxTo.Items.Clear();
            toIds.Clear();
            Database db = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Database;
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                StylesRoot styles = CivilApplication.ActiveDocument.Styles;
                ObjectId fromId = fromIds[cmbBxFrom.SelectedIndex];
                // The kind of the From style decides the candidates: a PipeStyle offers the pipe
                // styles, any other style offers the structure styles.
                IEnumerable<ObjectId> kind = tr.GetObject(fromId, OpenMode.ForRead) is PipeStyle ? (IEnumerable<ObjectId>)styles.PipeStyles : styles.StructureStyles;
                foreach (ObjectId id in kind)
                {
                    if (id != fromId)
                    {
                        toIds.Add(id);
                        cmbBxTo.Items.Add((tr.GetObject(id, OpenMode.ForRead) as StyleBase).Name);
                    }
                }
                tr.Commit();
            }
            if (cmbBxTo.Items.Count > 0)
                cmbBxTo.SelectedIndex = 0;
        }

        // every size using the From style takes the To style
        private void BtnOK_Click(object sender, EventArgs e)
        {
            // With either box empty, the click does nothing and the dialog stays open.
            if (cmbBxFrom.SelectedIndex < 0 || cmbBxTo.SelectedIndex < 0)
                return;

            Autodesk.AutoCAD.ApplicationServices.Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            int count = 0;
            using (Transaction tr = doc.Database.TransactionManager.StartTransaction())
            {
                foreach (PartSize ps in GetPartSizes(tr))
                {
                    if (ps.PartStyleId == fromIds[cmbBxFrom.SelectedIndex])
                    {
                        // Only the sizes whose style matches are upgraded to write, so count ends
                        // as the number of sizes changed, and the commit below keeps all changes
                        // together.
                        ps.UpgradeOpen();
                        ps.PartStyleId = toIds[cmbBxTo.SelectedIndex];
                        count++;
                    }
                }
                tr.Commit();
            }
            doc.Editor.WriteMessage("\n" + count + " part sizes of '" + cmbBxPartsList.Text + "' now use style '" + cmbBxTo.Text + "'.");

            // Setting DialogResult closes the modal dialog; Cancel gets its result from the button
            // itself.
            DialogResult = DialogResult.OK;
        }

        // button click event for Dialog help button
        private void BtnClick_Help(object sender, EventArgs e)
        {
            Common.GetHelpResources(HelpKey);
        }
    }
}
