using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;

using Application = Autodesk.AutoCAD.ApplicationServices.Application;

namespace DalnoLio.Acad
{
    /// <summary>
    /// Form for giving the selected text a standard text style, with its height and width factor
    /// </summary>
    internal partial class SetTextStyleModelessDialog : Form
    {
        /// <summary>
        /// Determine if the dialog is open.
        /// </summary>
        public static bool IsRunning = false;

        private string HelpKey { get; set; }

        /// <summary>
        /// Standard text styles: their height and width factor
        /// </summary>
        private Dictionary<string, List<double>> TextStyles { get; set; }

        /// <summary>
        /// Drawing the standard text styles are taken from when the drawing lacks them
        /// </summary>
        private string TextStylesSourceFile { get; set; }

        // ctor
        public SetTextStyleModelessDialog(Dictionary<string, List<double>> textStyles, string textStylesSourceFile, string helpKey)
        {
            // this call is required by designer
            InitializeComponent();

            HelpKey = helpKey;
            TextStyles = textStyles;
            TextStylesSourceFile = textStylesSourceFile;
            IsRunning = true;

            cmbBxTextStyle.Items.AddRange(textStyles.Keys.ToArray());
            if (cmbBxTextStyle.Items.Count > 0)
            {
                cmbBxTextStyle.SelectedIndex = 0;
            }
        }

        // the style's standard height and width factor, and its font when the drawing has it
        private void CmbBxTextStyle_SelectedIndexChanged(object sender, EventArgs e)
        {
            string textStyle = (string)cmbBxTextStyle.SelectedItem;
            List<double> values = TextStyles[textStyle];
            txtBxHeight.Text = values[0].ToString(CultureInfo.InvariantCulture);
            txtBxWidthFactor.Text = values.Count > 1 ? values[1].ToString(CultureInfo.InvariantCulture) : "1";

            object[] definition = Annotate_Support.GetTextStyleDefinition(textStyle);
            lblFont.Text = definition[0] == null ? "Font: (not in drawing)"
                : "Font: " + definition[0] + ((bool)definition[1] ? ", italic" : "") + ((bool)definition[2] ? ", bold" : "");
        }

        // button click event for Apply button: the selected text (pickfirst, or asked) takes the style, height and width factor
        private void BtnClick_Apply(object sender, EventArgs e)
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;
            Database db = doc.Database;
            string textStyle = (string)cmbBxTextStyle.SelectedItem;

            double height;
            double widthFactor;
            if (textStyle == null || !double.TryParse(txtBxHeight.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out height) || height <= 0
                || !double.TryParse(txtBxWidthFactor.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out widthFactor) || widthFactor <= 0)
            {
                MessageBox.Show("Enter a text height and width factor greater than 0.", Text);
                return;
            }

            PromptSelectionResult selRes = ed.SelectImplied();
            if (selRes.Status != PromptStatus.OK)
            {
                PromptSelectionOptions pso = new PromptSelectionOptions();
                pso.MessageForAdding = "\nSelect text: ";
                selRes = ed.GetSelection(pso, new SelectionFilter(new TypedValue[] { new TypedValue((int)DxfCode.Start, "TEXT,MTEXT") }));
                if (selRes.Status != PromptStatus.OK)
                {
                    return;
                }
            }

            using (DocumentLock docLock = doc.LockDocument())
            {
                if (!Annotate_Support.GetTextStyleNames().Contains(textStyle))
                {
                    Components.InsertTextStylesFromFile(db, TextStylesSourceFile, false);
                }
                if (!Annotate_Support.GetTextStyleNames().Contains(textStyle))
                {
                    ed.WriteMessage("\n" + textStyle + " is not available.");
                    return;
                }

                int count = 0;
                using (Transaction tr = db.TransactionManager.StartTransaction())
                {
                    ObjectId styleId = ((TextStyleTable)tr.GetObject(db.TextStyleTableId, OpenMode.ForRead))[textStyle];
                    foreach (ObjectId id in selRes.Value.GetObjectIds())
                    {
                        DBObject obj = tr.GetObject(id, OpenMode.ForWrite);
                        if (obj is DBText dbText)
                        {
                            dbText.TextStyleId = styleId;
                            dbText.Height = height;
                            dbText.WidthFactor = widthFactor;
                            count++;
                        }
                        else if (obj is MText mText)
                        {
                            mText.TextStyleId = styleId;
                            mText.TextHeight = height;
                            count++;
                        }
                    }
                    tr.Commit();
                }
                ed.WriteMessage("\n" + count + " text objects set to " + textStyle + ".");
            }
        }

        // button click event for Dialog help button
        private void BtnClick_Help(object sender, EventArgs e)
        {
            Common.GetHelpResources(HelpKey);
        }

        // button click event for Close button
        private void BtnClick_Close(object sender, EventArgs e)
        {
            Close();
        }

        // Form X button click event.  Set IsRunning bool to false.
        private void SetTextStyleModelessDialog_FormClosed(object sender, FormClosedEventArgs e)
        {
            IsRunning = false;
        }
    }
}
