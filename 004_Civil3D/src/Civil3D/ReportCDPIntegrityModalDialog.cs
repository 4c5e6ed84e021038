/*
 * Builds an integrity report for a zipped data pack, or for every zip found under a folder in
 * batch mode, and writes it to an Excel workbook. CheckCDP extracts the zip into a temp folder
 * named after it, unpacks nested zips one level, and adds rows for the metadata and DT1773
 * documents. It then grades each drawing, XML or leftover file, sends the table to
 * Reports_Support.ExportCDPStatusToExcel and deletes the temp folder. Work runs on the UI thread,
 * with Application.DoEvents calls so the progress bar and text repaint between steps.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Windows.Forms;

using System.Linq;
using System.Threading.Tasks;

namespace DalnoLio.Civil3D
{
    class ReportCDPIntegrityModalDialog : Form
    {
        /// <summary>
        /// Set true by the constructor; nothing shown here clears it.
        /// </summary>
        public static bool IsRunning;
        /// <summary>
        /// Fixed at construction; decides whether txtBxTrgt holds one zip path or a folder to
        /// search for zips.
        /// </summary>
        bool Batch;

        /// <summary>
        /// Overwritten by each CheckCDP call, so in batch mode these hold the lists from the last
        /// zip processed.
        /// </summary>
        public static string[] AllFiles;
        public static string[] DwgFiles;
        public static string[] XmlFiles;
        public static string[] BakFiles;
        public static string[] DwlFiles;
        public static string[] DocLokFiles;
        public static string[] ErrFiles;
        private System.ComponentModel.IContainer components;
        private Button btnCancel;
        private Button btnOK;
        private ToolTip ToolTip1;
        private Button BrowseButton;
        private TextBox txtBxSave;
        private GroupBox grpBxSelectZip;
        private Button btnHelp;
        private FolderBrowserDialog folderBrowserDialog1;
        private SaveFileDialog saveFileDialog1;
        private ProgressBar pBar;
        private TextBox txtBxProgress;
        private Button btnAddIncFld;
        private TextBox txtBxTrgt;
        private OpenFileDialog openFileDialog1;

        private string HelpKey { get; set; }

        public ReportCDPIntegrityModalDialog(string helpKey, bool batch = false)
        {
            InitializeComponent();
            HelpKey = helpKey;
            Batch = batch;

            IsRunning = true;

            pBar.Visible = false;

            // Batch reports are written beside each zip, so the save-path picker is hidden.
            if (Batch)
            {
                BrowseButton.Visible = false;
                txtBxSave.Visible = false;
                grpBxSelectZip.Text = "Select CDP Folder";
            }

            return;
        }

        /// <summary>
        /// Puts the save box back to the normal window colour, then lets the user choose the report
        /// path.
        /// </summary>
        void SaveAsButton_Click(object sender, EventArgs e)
        {
            txtBxSave.BackColor = System.Drawing.SystemColors.Window;
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                string fname = saveFileDialog1.FileName;
                txtBxSave.Text = fname;
            }
        }
        void BtnOK_Click(object sender, EventArgs e)
        {
            if (!Batch)
                CheckCDP(txtBxTrgt.Text, txtBxSave.Text);
            else
            {
                if (!Directory.Exists(txtBxTrgt.Text))
                {
                    txtBxTrgt.BackColor = System.Drawing.Color.Red;
                    return;
                }
                // Searches subfolders too; e.g. C:\Packs\A\site.zip is reported to
                // C:\Packs\A\site-CDPIntegrityCheck.xlsx.
                var zipFiles = Directory.GetFiles(txtBxTrgt.Text, "*.zip", SearchOption.AllDirectories);
                if (zipFiles.Length > 0)
                {
                    foreach (var zipFile in zipFiles)
                    {
                        string outputFile = Path.GetDirectoryName(zipFile) + "\\" + Path.GetFileNameWithoutExtension(zipFile) + "-CDPIntegrityCheck.xlsx";
                        CheckCDP(zipFile, outputFile);
                    }
                }
            }
            return;
        }

        /// <summary>
        /// Every exit path re-enables btnOK and clears the wait cursor, so a new run can start
        /// after a failure.
        /// </summary>
        void CheckCDP(string zipFile, string outputFile)
        {
            if (!File.Exists(zipFile))
            {
                txtBxTrgt.BackColor = System.Drawing.Color.Red;
                return;
            }
            // In batch mode this prompt appears once for each existing report, and answering No
            // skips only that zip.
            if (File.Exists(outputFile))
                if (Common.WinMessageBox("CDP Integrity Report", Path.GetFileName(outputFile) + "\nFile exists. Overwrite?", "YesNo", "Asterisk") == "No")
                    return;


            // Path.GetTempPath ends with a separator, so e.g. Pack1.zip becomes %TEMP%\Pack1; zips
            // with the same base name share this folder.
            string tempPath = Path.GetTempPath() + Path.GetFileNameWithoutExtension(zipFile);

            UseWaitCursor = true;
            btnOK.Enabled = false;
            System.Windows.Forms.Application.DoEvents();

            pBar.Visible = true;
            pBar.Value = 0;
            txtBxProgress.Text = "Unpacking...";
            
            // ZipFile.ExtractToDirectory throws when a target file already exists, so a folder
            // left by an earlier run is removed first.
            if (Directory.Exists(tempPath))
            {
                try
                {
                    Directory.Delete(tempPath, true);
                }
                catch (Exception msg)
                {
                    pBar.Visible = false;
                    UseWaitCursor = false;
                    btnOK.Enabled = true;
                    txtBxProgress.Text = "";
                    System.Windows.Forms.Application.DoEvents();
                    Common.WinMessageBox("CDP Integrity Report", "Temp directory access error:\n" + msg.Message + "\nReport could not be created.", "OK", "Asterisk");
                    return;
                }


            }
            try
            {
                ZipFile.ExtractToDirectory(zipFile, tempPath);
            }
            catch
            {
                pBar.Visible = false;
                UseWaitCursor = false;
                btnOK.Enabled = true;
                System.Windows.Forms.Application.DoEvents();
                txtBxProgress.Text = "Cannot open Zip file. Possibly Corrupt.";
                return;
            }

            var excelTable = new List<List<string>>();


            // Captured before nested zips are unpacked, so it excludes their contents.
            AllFiles = Directory.GetFiles(tempPath, "*.*", SearchOption.AllDirectories);

            // unpack embedded zips
            var embeddedZips = Directory.GetFiles(tempPath, "*.zip", SearchOption.AllDirectories);
            // Each nested zip goes into a sibling folder with its own base name; zips found inside
            // those are not unpacked, because this list was taken beforehand.
            if(embeddedZips.Length > 0)
            {
                foreach (var embeddedZip in embeddedZips)
                {
                    try
                    {
                        ZipFile.ExtractToDirectory(embeddedZip, Path.Combine(Path.GetDirectoryName(embeddedZip), Path.GetFileNameWithoutExtension(embeddedZip)));
                    }
                    catch
                    {
                        pBar.Visible = false;
                        UseWaitCursor = false;
                        btnOK.Enabled = true;
                        System.Windows.Forms.Application.DoEvents();
                        txtBxProgress.Text = "Cannot open embedded Zip file. Possibly Corrupt.";
                        return;
                    }
                }
            }

            // Matches .doc and .docx names containing "meta"; names with "~$" are Office owner
            // files and are skipped.
            var metaFiles = Directory.GetFiles(tempPath, "*meta*.doc*", SearchOption.AllDirectories);
            if (metaFiles.Length > 0)
            {
                foreach (var meta in metaFiles)
                {
                    if(!meta.Contains("~$"))
                    {
                        List<string> row = new List<string>() { "METADATA:", Common.RelativePathTo(tempPath, meta)};
                        // Only a name ending in "c" (.doc) gets a FAIL; a .docx row keeps just its
                        // label and path.
                        if(meta.EndsWith("c"))
                        {
                            row.Add("FAIL");
                            row.Add("Wrong metadata form provided. Use DalnoLio-C3D-ContrDataPack.docx");
                        }
                        excelTable.Add(row);
                    }
                }
            }
            else
            {
                // Missing documents still produce a row, so the sheet always shows the check was
                // made.
                List<string> row = new List<string>() { "METADATA:", "NOT PRESENT" };
                excelTable.Add(row);
            }
                

            var dtFiles = Directory.GetFiles(tempPath, "*DT1773*.doc*", SearchOption.AllDirectories);
            if (dtFiles.Length > 0)
            {
                foreach (var dt in dtFiles)
                {
                    if(!dt.Contains("~$") )
                    {
                        List<string> row = new List<string>() { "DT1773:", Common.RelativePathTo(tempPath, dt) };
                        excelTable.Add(row);
                    }
                }
            }
            else
            {
                List<string> row = new List<string>() { "DT1773:", "NOT PRESENT" };
                excelTable.Add(row);
            }

            // These later scans include the nested-zip folders; "*.dwl*" also catches longer lock
            // extensions such as .dwl2.
            DwgFiles = Directory.GetFiles(tempPath, "*.dwg", SearchOption.AllDirectories);
            XmlFiles = Directory.GetFiles(tempPath, "*.xml", SearchOption.AllDirectories);
            BakFiles = Directory.GetFiles(tempPath, "*.bak", SearchOption.AllDirectories);
            DwlFiles = Directory.GetFiles(tempPath, "*.dwl*", SearchOption.AllDirectories);
            DocLokFiles = Directory.GetFiles(tempPath, "*~$*", SearchOption.AllDirectories);
            ErrFiles = Directory.GetFiles(tempPath, "*.err", SearchOption.AllDirectories);

            // The order of these AddRange calls sets the row order in the sheet: drawings first,
            // error files last.
            List<string> allTargetFiles = new List<string>();
            allTargetFiles.AddRange(DwgFiles);
            allTargetFiles.AddRange(XmlFiles);
            allTargetFiles.AddRange(BakFiles);
            allTargetFiles.AddRange(DwlFiles);
            allTargetFiles.AddRange(DocLokFiles);
            allTargetFiles.AddRange(ErrFiles);

            // Step is 1, so the bar fills after one PerformStep per listed file.
            pBar.Maximum = allTargetFiles.Count;
            
            // Header row dividing the document rows above from the per-file rows below.
            excelTable.Add(new List<string>() { "", "FILE", "PASS/FAIL", "COMMENTS" });

            foreach (string file in allTargetFiles)
            {
                pBar.PerformStep();
                txtBxProgress.Text = Common.RelativePathTo(tempPath, file);
                txtBxProgress.SelectionStart = txtBxProgress.Text.Length;
                System.Windows.Forms.Application.DoEvents();

                // The blank first cell lines each file row up under the header's FILE column.
                var excelRow = new List<string>() { "", Common.RelativePathTo(tempPath, file) };

                // Drawings and XML are graded; every other listed file is reported as extraneous.
                if (file.ToLower().EndsWith(".dwg") || file.ToLower().EndsWith(".xml"))
                {
                  
                  // ProcessCDPFile runs on a thread pool thread; the list it returns supplies the
                  // PASS/FAIL and comment cells.
                  var task = Task.Run(() =>
                    {
                        // Synchronous work
                        return Reports_Support.ProcessCDPFile(file);
                    });
                  
                // Blocks the UI thread for up to 120 seconds per file; the form does not repaint
                // during the wait.
                bool completed = task.Wait(TimeSpan.FromSeconds(120));
                
                if (completed)
                {
                    var row = task.Result;
                    excelRow.AddRange(row);
                }
                else
                {
                    // A timeout leaves the row with a message in the PASS/FAIL column and moves on
                    // to the next file.
                    excelRow.Add("File timed out.");
                }
                }
                else
                {
                    excelRow.Add("FAIL");
                    excelRow.Add("Extraneous file.");
                }
                    
                excelTable.Add(excelRow);
            }
            txtBxProgress.Text = "Building Excel Worksheet...";
            // The export receives the whole table, including document rows of two to four cells
            // and the header.
            Reports_Support.ExportCDPStatusToExcel(outputFile, excelTable);

            pBar.Visible = false;
            txtBxProgress.Text = "";
            // Cleanup errors are ignored because the report is already written.
            if (Directory.Exists(tempPath))
            {
                try
                {
                    Directory.Delete(tempPath, true);
                }
                catch
                {

                }

            }
            UseWaitCursor = false;
            btnOK.Enabled = true;
            System.Windows.Forms.Application.DoEvents();

            return;
        }

        void BtnHelp_Click(object sender, EventArgs e)
        {
            Common.GetHelpResources(HelpKey, true, "https://helpdesk.example/Content/Default.htm");
            return;
        }

        /// <summary>
        /// Single mode picks one .zip file; batch mode picks a folder, which BtnOK_Click searches
        /// recursively.
        /// </summary>
        void AddIncFld_Click(object sender, EventArgs e)
        {
            if (!Batch)
            {
                if(openFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    string fname = openFileDialog1.FileName;
                    txtBxTrgt.Text = fname;
                }
            }
            else
                if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
            {
                // Get the selected folder path  
                string selectedPath = folderBrowserDialog1.SelectedPath;  
                txtBxTrgt.Text = selectedPath;  
            }  
            return;
        }

        void ZipFile_Changed(object sender, EventArgs e)
        {
            // Fires on every keystroke or pick and derives the default report path; e.g.
            // D:\Out\site.zip gives D:\Out\site-CDPIntegrityCheck.xlsx.
            txtBxSave.Text = Path.GetDirectoryName(txtBxTrgt.Text) + "\\" + Path.GetFileNameWithoutExtension(txtBxTrgt.Text) + "-CDPIntegrityCheck.xlsx";
            txtBxProgress.Text = "";
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Close returns DialogResult.Cancel and is the CancelButton, so Esc closes the dialog;
        /// btnOK is the AcceptButton, so Enter starts a report.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.BrowseButton = new System.Windows.Forms.Button();
            this.txtBxSave = new System.Windows.Forms.TextBox();
            this.btnAddIncFld = new System.Windows.Forms.Button();
            this.txtBxTrgt = new System.Windows.Forms.TextBox();
            this.grpBxSelectZip = new System.Windows.Forms.GroupBox();
            this.btnHelp = new System.Windows.Forms.Button();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.pBar = new System.Windows.Forms.ProgressBar();
            this.txtBxProgress = new System.Windows.Forms.TextBox();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.grpBxSelectZip.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(180, 169);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(85, 30);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Close";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(89, 169);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(85, 30);
            this.btnOK.TabIndex = 5;
            this.btnOK.Text = "Create Report";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.BtnOK_Click);
            // 
            // BrowseButton
            // 
            this.BrowseButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.BrowseButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this.BrowseButton.Image = global::DalnoLio.Properties.Resources.Find16;
            this.BrowseButton.Location = new System.Drawing.Point(12, 128);
            this.BrowseButton.Margin = new System.Windows.Forms.Padding(0);
            this.BrowseButton.Name = "BrowseButton";
            this.BrowseButton.Size = new System.Drawing.Size(24, 24);
            this.BrowseButton.TabIndex = 8;
            this.ToolTip1.SetToolTip(this.BrowseButton, "Save the report file as...");
            this.BrowseButton.UseVisualStyleBackColor = true;
            this.BrowseButton.Click += new System.EventHandler(this.SaveAsButton_Click);
            // 
            // txtBxSave
            // 
            this.txtBxSave.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtBxSave.Location = new System.Drawing.Point(39, 131);
            this.txtBxSave.Name = "txtBxSave";
            this.txtBxSave.Size = new System.Drawing.Size(317, 20);
            this.txtBxSave.TabIndex = 9;
            this.ToolTip1.SetToolTip(this.txtBxSave, "Save directory");
            // 
            // btnAddIncFld
            // 
            this.btnAddIncFld.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnAddIncFld.Image = global::DalnoLio.Properties.Resources.Open16;
            this.btnAddIncFld.Location = new System.Drawing.Point(3, 18);
            this.btnAddIncFld.Margin = new System.Windows.Forms.Padding(0);
            this.btnAddIncFld.Name = "btnAddIncFld";
            this.btnAddIncFld.Size = new System.Drawing.Size(24, 24);
            this.btnAddIncFld.TabIndex = 9;
            this.ToolTip1.SetToolTip(this.btnAddIncFld, "Browse to target folder");
            this.btnAddIncFld.UseVisualStyleBackColor = true;
            this.btnAddIncFld.Click += new System.EventHandler(this.AddIncFld_Click);
            // 
            // txtBxTrgt
            // 
            this.txtBxTrgt.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtBxTrgt.Location = new System.Drawing.Point(30, 21);
            this.txtBxTrgt.Name = "txtBxTrgt";
            this.txtBxTrgt.Size = new System.Drawing.Size(311, 20);
            this.txtBxTrgt.TabIndex = 10;
            this.ToolTip1.SetToolTip(this.txtBxTrgt, "Target directory");
            this.txtBxTrgt.TextChanged += new System.EventHandler(this.ZipFile_Changed);
            // 
            // grpBxSelectZip
            // 
            this.grpBxSelectZip.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpBxSelectZip.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.grpBxSelectZip.Controls.Add(this.txtBxTrgt);
            this.grpBxSelectZip.Controls.Add(this.btnAddIncFld);
            this.grpBxSelectZip.Location = new System.Drawing.Point(9, 12);
            this.grpBxSelectZip.Name = "grpBxSelectZip";
            this.grpBxSelectZip.Size = new System.Drawing.Size(347, 54);
            this.grpBxSelectZip.TabIndex = 11;
            this.grpBxSelectZip.TabStop = false;
            this.grpBxSelectZip.Text = "Select CDP Zip";
            // 
            // btnHelp
            // 
            this.btnHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnHelp.Location = new System.Drawing.Point(271, 169);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(85, 30);
            this.btnHelp.TabIndex = 12;
            this.btnHelp.Text = "Help";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.BtnHelp_Click);
            // 
            // folderBrowserDialog1
            // 
            this.folderBrowserDialog1.RootFolder = System.Environment.SpecialFolder.MyComputer;
            this.folderBrowserDialog1.ShowNewFolderButton = false;
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.DefaultExt = "xlsx";
            this.saveFileDialog1.Filter = "Excel Files|*.xlsx";
            this.saveFileDialog1.Title = "Save File As...";
            // 
            // pBar
            // 
            this.pBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pBar.Location = new System.Drawing.Point(9, 74);
            this.pBar.Name = "pBar";
            this.pBar.Size = new System.Drawing.Size(347, 23);
            this.pBar.Step = 1;
            this.pBar.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.pBar.TabIndex = 13;
            // 
            // txtBxProgress
            // 
            this.txtBxProgress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtBxProgress.BackColor = System.Drawing.SystemColors.Control;
            this.txtBxProgress.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtBxProgress.Location = new System.Drawing.Point(9, 103);
            this.txtBxProgress.Name = "txtBxProgress";
            this.txtBxProgress.ReadOnly = true;
            this.txtBxProgress.Size = new System.Drawing.Size(347, 13);
            this.txtBxProgress.TabIndex = 15;
            this.txtBxProgress.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtBxProgress.WordWrap = false;
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.DefaultExt = "zip";
            this.openFileDialog1.FileName = "openFileDialog1";
            this.openFileDialog1.Filter = "Zip Files|*.zip";
            // 
            // ReportCDPIntegrityModalDialog
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(364, 211);
            this.Controls.Add(this.txtBxProgress);
            this.Controls.Add(this.pBar);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.grpBxSelectZip);
            this.Controls.Add(this.txtBxSave);
            this.Controls.Add(this.BrowseButton);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.ForeColor = System.Drawing.SystemColors.ControlText;
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(800, 250);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(380, 250);
            this.Name = "ReportCDPIntegrityModalDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "CDP Integrity Report";
            this.grpBxSelectZip.ResumeLayout(false);
            this.grpBxSelectZip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
