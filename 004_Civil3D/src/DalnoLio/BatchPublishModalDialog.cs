/*
 * Manages publish collections, where each collection is a subfolder of CollRoot holding a copy of
 * BatchPublish.dll, a DSDPublish.xml with DSD file paths and a plot configuration name, and
 * generated Publish.scr and Publish.bat files. The constructor refreshes the dll copies, fills the
 * configuration combo from .pc3 files, lists the collection folders and selects the first one.
 * Selecting a collection runs ColSel_Changed, which sets CollPath, loads the XML into the list and
 * rebuilds the script lines. SaveCollection writes the script, XML and batch file into CollPath.
 * Run saves and then launches accoreconsole.exe. CollPath and PublishScr are set only in
 * ColSel_Changed, so saving depends on a selection having happened first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.ApplicationServices.Core;
using Autodesk.AutoCAD.Interop;

using System.Xml.Linq;
using System.Reflection;
using System.Drawing;
using System.Diagnostics;

namespace DalnoLio
{
    internal partial class BatchPublishModalDialog : System.Windows.Forms.Form
    {
        /// <summary>
        /// Root folder whose immediate subdirectories are the collections; the constructor creates
        /// it if missing.
        /// </summary>
        private string CollRoot { get; set; }
        /// <summary>
        /// Folder of the selected collection, set in ColSel_Changed and used by ReadCollection,
        /// SaveCollection, WriteXML and Run.
        /// </summary>
        private string CollPath;
        private string HelpKey { get; set; }
        /// <summary>
        /// Lines written to Publish.scr, rebuilt on every collection selection.
        /// </summary>
        private string[] PublishScr;
        private string SrcDll { get; set; }
        /// <summary>
        /// Active AutoCAD profile name, passed with /p so the console session uses the same profile
        /// as the dialog.
        /// </summary>
        private string Profile;
        /// <summary>
        /// AutoCAD install folder; accoreconsole.exe is expected directly inside it.
        /// </summary>
        private string EXEPath;

        ListBox.SelectedObjectCollection SelectedDSDs
        {
            get { return lstBxDSD.SelectedItems; }
        }

        /// <summary>
        /// Selected collection name, or null when nothing is selected.
        /// </summary>
        private string PubCol
        {
            get { return (string)cmbBxCol.SelectedItem; }
        }

        readonly string assemblypath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

        public BatchPublishModalDialog(string collectionsRoot, string sourceDll, string helpKey)
        {
            InitializeComponent();
            HelpKey = helpKey;
            CollRoot = collectionsRoot;
            SrcDll = sourceDll;

            btnCancel.DialogResult = DialogResult.Cancel;
            
            // Setting the configuration selection below raises SelChanged_ConfigFile, which
            // enables Save again.
            btnSave.Enabled = false;

            EXEPath = Autodesk.AutoCAD.ApplicationServices.Application.AcadApplication.Path;
            
            if (!Directory.Exists(CollRoot))
            {
                Directory.CreateDirectory(CollRoot);
            }
            
            // copy dll
            foreach (string col in Directory.GetFiles(CollRoot, "BatchPublish.dll", SearchOption.AllDirectories))
            {
                // Every BatchPublish.dll found at any depth under the root is overwritten with
                // SrcDll; a failed copy is ignored and the loop moves on to the next file.
                try
                {
                    File.Copy(SrcDll, col, true);
                }
                catch
                {
                }
            }

            // Get configuration file names
            AcadPreferences Prefs = (AcadPreferences)Autodesk.AutoCAD.ApplicationServices.Application.Preferences;

            Profile = Prefs.Profiles.ActiveProfile;

            // Only file names are kept, searched recursively, so the same name in two subfolders
            // appears twice in the combo.
            foreach (string pc3 in Directory.GetFiles(Prefs.Files.PrinterConfigPath, "*.pc3", SearchOption.AllDirectories))
            {
                cmbBxConfig.Items.Add(Path.GetFileName(pc3));
            }
            
            // The named configuration is preferred, then the first sorted entry; with no .pc3
            // files nothing is selected.
            if (cmbBxConfig.Items.Contains("DalnoLio PDF.pc3"))
            {
                cmbBxConfig.SelectedItem = "DalnoLio PDF.pc3";
            }
            else if (cmbBxConfig.Items.Count > 0)
            {
                cmbBxConfig.SelectedIndex = 0;
            }

            ReadCollectionsDirectory();

            // Setting the index raises ColSel_Changed, which loads this collection.
            if (cmbBxCol.Items.Count > 0)
            {
                cmbBxCol.SelectedIndex = 0;
            }
        }

        private void BtnHelp_Click(object sender, EventArgs e)
        {
            Common.GetHelpResources(HelpKey, true, "https://help.example/Content/Default.htm");
        }

        private void ColSel_Changed(object sender, EventArgs e)
        {
            CollPath = Path.Combine(CollRoot, PubCol);

            ReadCollection();

            // The dll path is quoted so that spaces survive in the script; the last line runs the
            // command after netload.
            PublishScr = new string[] { "netload", "\"" + Path.Combine(CollPath, "BatchPublish.dll") + "\"", "DOTBatchPublishDSD" };

            // Also enables or disables Run depending on the loaded file count.
            SetWidth();
        }

        private void BtnClick_Run(object sender, EventArgs e)
        {
            if (PubCol == null)
            {
                return;
            }

            // Saving first makes the console read the file list and configuration currently shown
            // in the dialog.
            SaveCollection();

            var startInfo = new ProcessStartInfo();
            startInfo.FileName = EXEPath + "\\accoreconsole.exe";
            // For profile P and CollPath C:\c\A this gives /p "P" /s "C:\c\A\Publish.scr"; the
            // process is not awaited, so the dialog stays usable.
            startInfo.Arguments = "/p \"" + Profile + "\" /s \"" + Path.Combine(CollPath, "Publish.scr") + "\"";
            _ = Process.Start(startInfo);

            btnSave.Enabled = false;
        }

        private void ReadCollectionsDirectory()
        {
            lstBxDSD.Items.Clear();
            cmbBxCol.Items.Clear();

            string[] copcols = Directory.GetDirectories(CollRoot);

            if (copcols.Length == 0)
            {
                return;
            }

            foreach (string d in copcols)
            {
                // The last path segment is the folder name, so root\Roads becomes "Roads".
                string[] p = d.Split(Path.DirectorySeparatorChar);
                cmbBxCol.Items.Add(p[p.Length - 1]);
            }
        }

        private void ReadCollection()
        {
            // The list is cleared before the existence check, so a folder without XML shows an
            // empty list.
            lstBxDSD.Items.Clear();

            string XMLPath = Path.Combine(CollPath, "DSDPublish.xml");
            
            if (!File.Exists(XMLPath))
            {
                Autodesk.AutoCAD.ApplicationServices.Core.Application.ShowAlertDialog("Error reading collection.");
                return;
            }

            XElement doc = XElement.Load(XMLPath);

            // Each File element's text becomes one list entry, in document order.
            foreach (string item in from el in doc.Descendants("File") select (string)el)
            {
                _ = lstBxDSD.Items.Add(item);
            }

            // Only the first Config element is read; if its name is not among the loaded .pc3
            // files, the current selection is kept and an alert is shown.
            string c = (string)(from el in doc.Descendants("Config") select el).First();

            if (cmbBxConfig.Items.Contains(c))
            {
                cmbBxConfig.SelectedItem = c;
            }
            else
            {
                Autodesk.AutoCAD.ApplicationServices.Core.Application.ShowAlertDialog("Configuration file specified in the Publish Collection is not contained in the current profile.\nSwitch profiles or selecte from the available plot configuration files.");
            }
        }

        private void BtnClick_AddCol(object sender, EventArgs e)
        {
            using (GetStringModalDialog d = new GetStringModalDialog("Batch Publish|New Collection", "Name:"))
            {
                // Cancelling the name prompt creates nothing.
                if (Autodesk.AutoCAD.ApplicationServices.Application.ShowModalDialog(this.Handle, d, false) != DialogResult.OK)
                {
                    return;
                }

                string n = d.Txt;

                if (Directory.Exists(Path.Combine(CollRoot, n)))
                {
                    Autodesk.AutoCAD.ApplicationServices.Core.Application.ShowAlertDialog("\nCollection already exists");
                    return;
                }

                string p = Path.Combine(CollRoot, n);
                _ = Directory.CreateDirectory(p);
                // Copied without overwrite, into the folder created just above.
                File.Copy(SrcDll, Path.Combine(p, "BatchPublish.dll"));

                // The new collection starts with an empty DSDList and the currently selected
                // configuration.
                XDocument xd = new XDocument(new XDeclaration("1.0", "utf-8", "yes"),
                    new XElement("Collection",
                        new XElement("DSDList"),
                        new XElement("Settings",
                            new XElement("Config", cmbBxConfig.SelectedItem))));
                xd.Save(Path.Combine(p, "DSDPublish.xml"));

                // Selecting the new name raises ColSel_Changed, which sets CollPath and
                // PublishScr; SaveCollection needs both, so this order matters.
                ReadCollectionsDirectory();
                cmbBxCol.SelectedItem = n;
                SaveCollection();
            }
        }

        private void BtnClick_RemoveCol(object sender, EventArgs e)
        {
            if (cmbBxCol.SelectedItem == null)
            {
                return;
            }

            // Deletes the collection folder recursively, including its dll, XML, script and batch
            // file.
            Directory.Delete(Path.Combine(CollRoot, cmbBxCol.SelectedItem.ToString()), true);
            ReadCollectionsDirectory();

            if (cmbBxCol.Items.Count > 0)
            {
                cmbBxCol.SelectedIndex = 0;
            }
            
            btnSave.Enabled = false;
        }

        private void BtnClickAddFile(object sender, EventArgs e)
        {
            if (openFileDialog1.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            // Entries are full paths; an exact duplicate string is skipped, and Save is enabled
            // only when at least one path is added.
            foreach (string f in openFileDialog1.FileNames)
            {
                if (!lstBxDSD.Items.Contains(f))
                {
                    lstBxDSD.Items.Add(f);
                    btnSave.Enabled = true;
                }
            }
            SetWidth();
        }

        private void BtnClickRemoveFile(object sender, EventArgs e)
        {

            // The selection is copied first because removing items changes SelectedItems, which
            // cannot be enumerated while it changes.
            List<string> x = SelectedDSDs.Cast<string>().ToList();
            foreach (string item in x)
            {
                lstBxDSD.Items.Remove(item);
            }
            SetWidth();
            btnSave.Enabled = true;
        }

        private void BtnClick_Save(object sender, EventArgs e)
        {
            SaveCollection();
            btnSave.Enabled = false;
        }

        private void SaveCollection()
        {
            if (PubCol == null)
            {
                return;
            }

            File.WriteAllLines(Path.Combine(CollPath, "Publish.scr"), PublishScr);
            WriteXML();
            // The batch file holds the same console command that Run builds, so the collection can
            // be started outside this dialog.
            File.WriteAllLines(Path.Combine(CollPath, "Publish.bat"), new string[] { "\"" + EXEPath + "\\accoreconsole.exe\" /p \"" + Profile + "\" /s \"" + Path.Combine(CollPath, "Publish.scr") + "\"" });
        }

        private void WriteXML()
        {
            XDocument xd = new XDocument(new XDeclaration("1.0", "utf-8", "yes"),
                new XElement("Collection",
                    new XElement("DSDList", from string items in lstBxDSD.Items.Cast<string>().ToList()
                                            select new XElement("File", items)),
                new XElement("Settings",
                            new XElement("Config", cmbBxConfig.SelectedItem))));
            xd.Save(Path.Combine(CollPath, "DSDPublish.xml"));
        }

        private void SelChanged_ConfigFile(object sender, EventArgs e)
        {
            btnSave.Enabled = true;
        }

        private void SetWidth()
        {
            // w is the width the form uses besides the list, kept so the new form width equals
            // widest item plus scrollbar plus w.
            int w = Width - lstBxDSD.Width;

            Graphics g = lstBxDSD.CreateGraphics();
            int maxWidth = 0;
            float maxItemWidth = 0;
            int count = lstBxDSD.Items.Count;

            if (count > 0)
            {
                // Run is enabled only when at least one DSD file is listed.
                btnRun.Enabled = true;
            }
            else
            {
                btnRun.Enabled = false;
            }

            for (int i = 0; i < count; i++)
            {
                float itemWidth = g.MeasureString(lstBxDSD.Items[i].ToString(), lstBxDSD.Font).Width;

                if (itemWidth > maxItemWidth)
                {
                    maxItemWidth = itemWidth;
                }
            }
            g.Dispose();

            // For a widest item of 300.4, scrollbar 17 and w 36 this gives 353; the form then
            // clamps it to its 396 to 900 size limits, here 396.
            maxWidth = (int)(maxItemWidth + SystemInformation.VerticalScrollBarWidth + w);
            Width = maxWidth;
        }
    }
}
