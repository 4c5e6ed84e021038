/*
 * Lets the user pick one of the active drawing's paper space page setups and copy its plot
 * settings onto chosen paper space layouts. The constructor reads the plot settings and layout
 * dictionaries once to fill the combo box and the checked list with names. The OK handler then
 * reopens both dictionaries by those names and copies the chosen setup onto each checked layout.
 */
using System;
using System.Linq;
using System.Windows.Forms;

using Autodesk.AutoCAD.DatabaseServices;

using Application = Autodesk.AutoCAD.ApplicationServices.Application;

namespace DalnoLio.Acad
{
    /// <summary>
    /// Form for applying one of the drawing's page setups to the checked layouts
    /// </summary>
    internal partial class ApplyPageSetupModalDialog : Form
    {
        /// <summary>
        /// Key handed to Common.GetHelpResources by the Help button; it is set once in the
        /// constructor.
        /// </summary>
        private string HelpKey { get; set; }

        // ctor: lists the paper space page setups and the layouts (in tab order)
        public ApplyPageSetupModalDialog(string helpKey)
        {
            // this call is required by designer
            InitializeComponent();

            HelpKey = helpKey;

            Database db = Application.DocumentManager.MdiActiveDocument.Database;
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                foreach (DBDictionaryEntry entry in tr.GetObject(db.PlotSettingsDictionaryId, OpenMode.ForRead) as DBDictionary)
                {
                    // Model space page setups are skipped, so the combo box lists only setups
                    // meant for paper space layouts.
                    if (!(tr.GetObject(entry.Value, OpenMode.ForRead) as PlotSettings).ModelType)
                    {
                        cmbBxPageSetups.Items.Add(entry.Key);
                    }
                }

                DBDictionary layouts = tr.GetObject(db.LayoutDictionaryId, OpenMode.ForRead) as DBDictionary;
                // Sorted by TabOrder so the list follows the order of the layout tabs.
                foreach (Layout layout in layouts.Cast<DBDictionaryEntry>().Select(entry => tr.GetObject(entry.Value, OpenMode.ForRead) as Layout).OrderBy(l => l.TabOrder))
                {
                    // The Model layout is left out; only paper space layouts can be checked.
                    if (!layout.ModelType)
                    {
                        chkLstBxLayouts.Items.Add(layout.LayoutName);
                    }
                }
                tr.Commit();
            }

            // With at least one setup, the first is preselected; with none, SelectedItem stays
            // null and the OK handler changes nothing.
            if (cmbBxPageSetups.Items.Count > 0)
            {
                cmbBxPageSetups.SelectedIndex = 0;
            }
        }

        // button click event for OK button: the checked layouts take the page setup's settings
        private void BtnClick_OK(object sender, EventArgs e)
        {
            if (cmbBxPageSetups.SelectedItem == null)
            {
                return;
            }

            Database db = Application.DocumentManager.MdiActiveDocument.Database;
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                DBDictionary setups = tr.GetObject(db.PlotSettingsDictionaryId, OpenMode.ForRead) as DBDictionary;
                // The combo box holds dictionary keys, so the selected name finds the setup again
                // here.
                PlotSettings pageSetup = tr.GetObject(setups.GetAt((string)cmbBxPageSetups.SelectedItem), OpenMode.ForRead) as PlotSettings;
                DBDictionary layouts = tr.GetObject(db.LayoutDictionaryId, OpenMode.ForRead) as DBDictionary;

                // Each checked item is a layout name as added in the constructor; with none
                // checked, nothing is written and the message reports 0 layouts.
                foreach (string layoutName in chkLstBxLayouts.CheckedItems)
                {
                    Layout layout = tr.GetObject(layouts.GetAt(layoutName), OpenMode.ForWrite) as Layout;
                    // The layout is opened for write so that CopyFrom can overwrite its plot
                    // settings with the page setup's.
                    layout.CopyFrom(pageSetup);
                }
                tr.Commit();
            }
            Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage("\nPage setup '" + cmbBxPageSetups.SelectedItem + "' applied to " + chkLstBxLayouts.CheckedItems.Count + " layout(s).");
        }

        // button click event for Dialog help button
        private void BtnClick_Help(object sender, EventArgs e)
        {
            Common.GetHelpResources(HelpKey);
        }
    }
}
