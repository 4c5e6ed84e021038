/*
 * Runs a modeless Civil 3D dialog that loads a CSV list of drawings into a grid and then syncs the
 * rows the user ticks. Opening a CSV fills the grid and sets LogPath, which the OK handler later
 * uses for logging and for every sync call, so a file is opened before OK is pressed. On OK, the
 * ticked rows are grouped by file path and each group goes to Doc_Support.SyncFile. Before the run
 * and again after it, Doc.ToggleRefTemplates is called. The static IsRunning flag is set by the
 * constructor and cleared when the form closes.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.ApplicationServices.Core;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.Civil.DataShortcuts;
using Autodesk.Civil.ApplicationServices;
using Autodesk.Aec.PropertyData;
using Autodesk.Aec.PropertyData.DatabaseServices;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AcApp = Autodesk.AutoCAD.ApplicationServices.Core.Application;

namespace DalnoLio.Acad
{
    internal class SyncProjectFilesModelessDialog : Form
    {
        /// <summary>
        /// Set only in FileOpen_Click, from the folder and base name of the chosen CSV.
        /// </summary>
        private string LogPath { get; set; }
        /// <summary>
        /// Template paths from the constructor; BtnOK_Click checks that they exist and passes them
        /// to Doc.ToggleRefTemplates.
        /// </summary>
        private string[] RefTemps { get; set; }
        private string HelpKey { get; set; }
        
        /// <summary>
        /// Shared by all instances: set true when a dialog is built and false by both close paths.
        /// </summary>
        public static bool IsRunning = false;
        
        //related to shielding autocad from keyboard events
        public static IntPtr hndl;

        /// <summary>
        /// Constructor.  Initialize variables and starting needed methods.
        /// </summary>
        public SyncProjectFilesModelessDialog(string[] referenceTemplates, string helpKey)
        {
            InitializeComponent();
            HelpKey = helpKey;
            RefTemps = referenceTemplates;
            IsRunning = true;
            pBar.Visible = false;
            txtBxProgress.Visible = false;
            // Starts the CSV browser in the data shortcut working folder joined with the current
            // project folder.
            openFileDialog1.InitialDirectory = Autodesk.Civil.DataShortcuts.DataShortcuts.GetWorkingFolder() + "\\" + Autodesk.Civil.DataShortcuts.DataShortcuts.GetCurrentProjectFolder();
            
            // Reading Handle makes WinForms create the window handle now if it does not exist yet,
            // so hndl is set as soon as the dialog is built.
            hndl = this.Handle;
        }

        #region Events
        /// <summary>
        /// 'OK' button event.  Collects data from form, then initiates SyncFile.
        /// </summary>
        private void BtnOK_Click(object sender, EventArgs e)
        {
            int iCount = 0;
            //using variant for expandability in future.
            List<List<string>> variant = new List<List<string>>();

            //create list of selected objects and count of selected.
            for (int i = 0; i < dataGridView1.Rows.Count; i++)
            {
                // Runs on every row, ticked or not: any path under the user's profile "accdocs"
                // folder stops the whole run before anything is logged or synced. Both sides are
                // lowercased, so case does not matter.
                if (((string)dataGridView1[1, i].Value).ToLower().StartsWith(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile).ToLower(), "accdocs")))
                {
                    System.Windows.Forms.MessageBox.Show("This tool is not compatible with ACC Docs.", "Sync Project Files", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }

                // Column 0 is the Process checkbox; its cell value is turned into a bool.
                if (Convert.ToBoolean(dataGridView1[0, i].Value))
                {
                    iCount++;
                    // Keeps the path, object type and object name, in grid column order 1 to 3.
                    variant.Add(new List<string> { (string)dataGridView1[1, i].Value, (string)dataGridView1[2, i].Value, (string)dataGridView1[3, i].Value });
                }
            }

            //if none selected, highlight grid and exit.
            if (iCount == 0)
            {
                // Turns the grid red to show that nothing is ticked, then stops without logging.
                dataGridView1.BackColor = System.Drawing.Color.Red;
                return;
            }

            //create list of lists of drawings (format requirement of SyncFile)
            List<List<List<string>>> lstTest2 = new List<List<List<string>>>();
            for (int i = 0; i < variant.Count; i++)
            {
                // j is the number of groups before this row, so lstTest2[j - 1] is the group built
                // last.
                int j = lstTest2.Count;
                List<List<string>> lstTest = new List<List<string>>();

                if (variant.Count == 1)
                {
                    lstTest.Add(variant[i]);
                    lstTest2.Add(lstTest);
                }
                else if (i == 0)
                {
                    lstTest.Add(variant[i]);
                    lstTest2.Add(lstTest);
                }
                else if (variant[i][0] == variant[i - 1][0])
                {
                    lstTest2[j - 1].Add(variant[i]);
                }
                else
                {
                    lstTest.Add(variant[i]);
                    lstTest2.Add(lstTest);
                }
            }

            // Writes a separator line and a start time in MM/dd/yy H:mm:ss format to the log
            // beside the CSV.
            Common.WriteLog(LogPath, " ========================================" + "\n" + DateTime.Now.ToString("MM/dd/yy H:mm:ss") + ": START PROCESS.", true);

            //Turn off reference templates to prevent reloading of XRefs
            bool blSyncTemps = true;
            // blSyncTemps stays true only if every template file exists; with two templates where
            // one is missing, it is false.
            foreach (string temp in RefTemps)
            {
                if (!File.Exists(temp))
                {
                    blSyncTemps = false;
                }
            }
            // This first call gets the checkbox state. The calls after the run get blSyncTemps
            // instead.
            Doc.ToggleRefTemplates(chkBxRefTemps.Checked, RefTemps, LogPath);
            pBar.Value = 0;
            txtBxProgress.Text = "";
            btnOK.Enabled = false;
            // Lets the form repaint the cleared progress text and the disabled OK button before
            // the long loop blocks the UI thread.
            System.Windows.Forms.Application.DoEvents();

            //Begin sync.
            pBar.Visible = true;
            // The maximum is the count of ticked rows, and the bar steps once for each group.
            pBar.Maximum = iCount;
            txtBxProgress.Visible = true;
            foreach (List<List<string>> group in lstTest2)
            {
                pBar.PerformStep();
                // Shows the file path of the group's first row.
                txtBxProgress.Text = group[0][0];

                // The find, replace and remove texts are passed even while the remap checkbox
                // leaves their boxes disabled. txtBxRemove starts with a default value.
                string rtn = Doc_Support.SyncFile(group, LogPath, rdBtnForceSync.Checked, txtBxFind.Text, txtBxReplace.Text, txtBxRemove.Text);
                // A return of "Abort" skips the groups that are left, and no end line is written
                // to the log.
                if (rtn == "Abort")
                {
                    pBar.Visible = false;
                    txtBxProgress.Text = "Process Aborted.";
                    //turn back on reference templates that were previously on.
                    Doc.ToggleRefTemplates(blSyncTemps, RefTemps, LogPath);
                    btnOK.Enabled = true;
                    return;
                }
            }

            pBar.Visible = false;

            //turn back on reference templates that were previously on.
            Doc.ToggleRefTemplates(blSyncTemps, RefTemps, LogPath);

            UseWaitCursor = false;
            btnOK.Enabled = true;
            System.Windows.Forms.Application.DoEvents();

            Common.WriteLog(LogPath, DateTime.Now.ToString("MM/dd/yy H:mm:ss") + ": END PROCESS." + "\n\n", true);
            // The log path shown here is the one built from the CSV name in FileOpen_Click.
            txtBxProgress.Text = "Process complete." + "\r" + "Log file: " + LogPath;
        }

        /// <summary>
        /// 'Help' button event.  Opens help web page.
        /// </summary>
        private void BtnHelp_Click(object sender, EventArgs e)
        {
            Common.GetHelpResources(HelpKey, true, "https://help.example/Content/Default.htm");
        }

        /// <summary>
        /// 'Open File' button event.  Browses for file list csv, then populates grid when found.
        /// </summary>
        private void FileOpen_Click(object sender, EventArgs e)
        {
            txtBxOpenFile.BackColor = SystemColors.Window;
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                string path = openFileDialog1.FileName;
                txtBxOpenFile.Text = path;
                // For example, C:\p\list.csv gives C:\p\list.log.
                LogPath = Path.GetDirectoryName(path) + "\\" + Path.GetFileNameWithoutExtension(path) + ".log";
                string message = "Files do not exist.  Removed from list.";
                bool notExist = false;
                // Each CSV load replaces the grid contents completely.
                dataGridView1.Rows.Clear();

                // FileShare.ReadWrite lets the CSV be read while another program still has it
                // open.
                using (StreamReader sr = new StreamReader(File.Open(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                {
                    string line;
                    int count = 0;
                    while ((line = sr.ReadLine()) != null)
                    {
                        // Expected fields are: a mark ("X" in any case ticks the row), the path,
                        // the object type and the object name. The split is a plain comma split
                        // with no handling of quotes.
                        string[] lines = line.Split(',');
                        if (lines.Length < 2)
                        {
                            continue;
                        }
                        // The path goes through Common.GetPathForCurrentUser before the existence
                        // check, and the converted path is what the grid shows.
                        string filePath = Common.GetPathForCurrentUser(lines[1]);
                        if (!File.Exists(filePath))
                        {
                            message = message + "\n" + filePath;
                            notExist = true;
                        }
                        else
                        {
                            dataGridView1.Rows.Add();
                            // count is the grid row index; it moves only when a row is added, so
                            // skipped or missing lines leave no gaps.
                            dataGridView1[1, count].Value = filePath;
                            // A line with only two fields throws and leaves type and name empty.
                            // With three fields, the type is set and the name stays empty.
                            try
                            {
                                dataGridView1[2, count].Value = lines[2];
                                dataGridView1[3, count].Value = lines[3];
                            }
                            catch
                            {
                            }

                            if (lines[0].ToUpper() == "X")
                            {
                                dataGridView1[0, count].Value = true;
                            }
                            else
                            {
                                dataGridView1[0, count].Value = false;
                            }
                            count++;
                        }
                    }
                }
                // Sums the column widths, adds row headers only if they are visible (they are
                // hidden here) and adds 3. With the designer widths 51+73+90+94 this gives 311.
                // MinimumSize 485 and MaximumSize 800 then clamp the form width.
                int width = dataGridView1.Columns.Cast<DataGridViewColumn>().Sum(x => x.Width) + (dataGridView1.RowHeadersVisible ? dataGridView1.RowHeadersWidth : 0) + 3;
                this.Width = width + 60 + SystemInformation.VerticalScrollBarWidth;

                if (notExist)
                {
                    // Lists every missing path, one per line, after the grid has been filled with
                    // the ones that exist.
                    AcApp.ShowAlertDialog(message);
                }
            }
        }

        /// <summary>
        /// Close button click event.
        /// </summary>
        private void BtnClick_Close(object sender, EventArgs e)
        {
            IsRunning = false;
            // Close also raises FormClosing, so BtnClick_X runs as well.
            Close();
        }

        /// <summary>
        /// Form X button click event.  Set IsRunning bool to false.
        /// </summary>
        private void BtnClick_X(object sender, FormClosingEventArgs e)
        {
            // Handles every way the form can close, including the title bar X.
            IsRunning = false;
        }

        /// <summary>
        /// Remap Checkbox click event.  Enable/disable Remap controls.
        /// </summary>
        private void ChkChange_Remap(object sender, EventArgs e)
        {
            // The three labels and three text boxes are always enabled or disabled together.
            if (chkBxRemap.Checked)
            {
                lblFind.Enabled = true;
                lblReplace.Enabled = true;
                lblRemove.Enabled = true;
                txtBxReplace.Enabled = true;
                txtBxFind.Enabled = true;
                txtBxRemove.Enabled = true;
            }
            else
            {
                lblFind.Enabled = false;
                lblReplace.Enabled = false;
                lblRemove.Enabled = false;
                txtBxReplace.Enabled = false;
                txtBxFind.Enabled = false;
                txtBxRemove.Enabled = false;
            }
        }

        /// <summary>
        /// Sync Template Checkbox click event.  Enable/disable Remap controls.
        /// </summary>
        private void ChkChange_SyncTemplates(object sender, EventArgs e)
        {
            // Unticking templates clears chkBxRemap. If that changes its state, ChkChange_Remap
            // runs and disables the find, replace and remove controls too.
            if (chkBxRefTemps.Checked)
            {
                chkBxRemap.Enabled = true;
            }
            else
            {
                chkBxRemap.Checked = false;
                chkBxRemap.Enabled = false;
            }
        }

        #endregion

        #region WindowsFormsDesigner

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components holds the ToolTip, which is created with this container.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            btnCancel = new System.Windows.Forms.Button();
            btnOK = new System.Windows.Forms.Button();
            ToolTip1 = new System.Windows.Forms.ToolTip(components);
            chkBxRefTemps = new System.Windows.Forms.CheckBox();
            button1 = new System.Windows.Forms.Button();
            txtBxOpenFile = new System.Windows.Forms.TextBox();
            rdBtnSync = new System.Windows.Forms.RadioButton();
            rdBtnForceSync = new System.Windows.Forms.RadioButton();
            chkBxRemap = new System.Windows.Forms.CheckBox();
            lblReplace = new System.Windows.Forms.Label();
            lblFind = new System.Windows.Forms.Label();
            lblRemove = new System.Windows.Forms.Label();
            gBxFiles = new System.Windows.Forms.GroupBox();
            dataGridView1 = new System.Windows.Forms.DataGridView();
            chk = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            FilePath = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ObjectType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ObjectName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            btnHelp = new System.Windows.Forms.Button();
            groupBox1 = new System.Windows.Forms.GroupBox();
            txtBxRemove = new System.Windows.Forms.TextBox();
            txtBxReplace = new System.Windows.Forms.TextBox();
            txtBxFind = new System.Windows.Forms.TextBox();
            groupBox3 = new System.Windows.Forms.GroupBox();
            tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            pBar = new System.Windows.Forms.ProgressBar();
            txtBxProgress = new System.Windows.Forms.TextBox();
            openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            gBxFiles.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)dataGridView1).BeginInit();
            groupBox1.SuspendLayout();
            groupBox3.SuspendLayout();
            tableLayoutPanel1.SuspendLayout();
            SuspendLayout();
            // 
            // btnCancel
            // 
            btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            btnCancel.Location = new System.Drawing.Point(597, 600);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new System.Drawing.Size(85, 30);
            btnCancel.TabIndex = 4;
            btnCancel.Text = "Close";
            btnCancel.UseVisualStyleBackColor = true;
            btnCancel.Click += new System.EventHandler(BtnClick_Close);
            // 
            // btnOK
            // 
            btnOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            btnOK.Location = new System.Drawing.Point(506, 600);
            btnOK.Name = "btnOK";
            btnOK.Size = new System.Drawing.Size(85, 30);
            btnOK.TabIndex = 5;
            btnOK.Text = "OK";
            btnOK.UseVisualStyleBackColor = true;
            btnOK.Click += new System.EventHandler(BtnOK_Click);
            // 
            // chkBxRefTemps
            // 
            chkBxRefTemps.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            chkBxRefTemps.AutoSize = true;
            chkBxRefTemps.Location = new System.Drawing.Point(15, 76);
            chkBxRefTemps.Name = "chkBxRefTemps";
            chkBxRefTemps.Size = new System.Drawing.Size(183, 17);
            chkBxRefTemps.TabIndex = 6;
            chkBxRefTemps.Text = "Sync with Referenced Templates";
            ToolTip1.SetToolTip(chkBxRefTemps, "Sync files with designated reference templates.\r\nWARNING: Requires significantly more processing time.");
            chkBxRefTemps.UseVisualStyleBackColor = true;
            chkBxRefTemps.CheckedChanged += new System.EventHandler(ChkChange_SyncTemplates);
            // 
            // button1
            // 
            button1.ForeColor = System.Drawing.SystemColors.ControlText;
            button1.Image = Properties.Resources.Open16;
            button1.Location = new System.Drawing.Point(6, 18);
            button1.Margin = new System.Windows.Forms.Padding(0);
            button1.Name = "button1";
            button1.Size = new System.Drawing.Size(24, 24);
            button1.TabIndex = 9;
            ToolTip1.SetToolTip(button1, "Select file list CSV");
            button1.UseVisualStyleBackColor = true;
            button1.Click += new System.EventHandler(FileOpen_Click);
            //
            // txtBxOpenFile
            // 
            txtBxOpenFile.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            txtBxOpenFile.Location = new System.Drawing.Point(33, 21);
            txtBxOpenFile.Name = "txtBxOpenFile";
            txtBxOpenFile.Size = new System.Drawing.Size(718, 20);
            txtBxOpenFile.TabIndex = 10;
            ToolTip1.SetToolTip(txtBxOpenFile, "File list CSV");
            // 
            // rdBtnSync
            // 
            rdBtnSync.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            rdBtnSync.AutoSize = true;
            rdBtnSync.Checked = true;
            rdBtnSync.Location = new System.Drawing.Point(3, 4);
            rdBtnSync.Name = "rdBtnSync";
            rdBtnSync.Size = new System.Drawing.Size(175, 17);
            rdBtnSync.TabIndex = 12;
            rdBtnSync.TabStop = true;
            rdBtnSync.Text = "SYNCHRONIZEREFERENCES";
            ToolTip1.SetToolTip(rdBtnSync, "Sychronizes only the data references that have change.\r\n(excluding alignment masks)");
            rdBtnSync.UseVisualStyleBackColor = true;
            // 
            // rdBtnForceSync
            // 
            rdBtnForceSync.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            rdBtnForceSync.AutoSize = true;
            rdBtnForceSync.Location = new System.Drawing.Point(369, 4);
            rdBtnForceSync.Name = "rdBtnForceSync";
            rdBtnForceSync.Size = new System.Drawing.Size(239, 17);
            rdBtnForceSync.TabIndex = 13;
            rdBtnForceSync.Text = "AECCFORCESYNCHRONIZEREFERENCES";
            ToolTip1.SetToolTip(rdBtnForceSync, "Synchronizes all data references even if not required.\r\nThis option is required to synchronize changes to alignment masks.");
            rdBtnForceSync.UseVisualStyleBackColor = true;
            // 
            // chkBxRemap
            // 
            chkBxRemap.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            chkBxRemap.AutoSize = true;
            chkBxRemap.Enabled = false;
            chkBxRemap.Location = new System.Drawing.Point(15, 99);
            chkBxRemap.Name = "chkBxRemap";
            chkBxRemap.Size = new System.Drawing.Size(171, 17);
            chkBxRemap.TabIndex = 17;
            chkBxRemap.Text = "Remap Referenced Templates";
            ToolTip1.SetToolTip(chkBxRemap, "Find and replace text in the current reference template paths.\r\nWARNING: Requires significantly more processing time.");
            chkBxRemap.UseVisualStyleBackColor = true;
            chkBxRemap.CheckedChanged += new System.EventHandler(ChkChange_Remap);
            // 
            // lblReplace
            // 
            lblReplace.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            lblReplace.AutoSize = true;
            lblReplace.Enabled = false;
            lblReplace.Location = new System.Drawing.Point(193, 134);
            lblReplace.Name = "lblReplace";
            lblReplace.Size = new System.Drawing.Size(50, 13);
            lblReplace.TabIndex = 16;
            lblReplace.Text = "Replace:";
            ToolTip1.SetToolTip(lblReplace, "Replacement text for the reference template paths.");
            // 
            // lblFind
            // 
            lblFind.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            lblFind.AutoSize = true;
            lblFind.Enabled = false;
            lblFind.Location = new System.Drawing.Point(213, 100);
            lblFind.Name = "lblFind";
            lblFind.Size = new System.Drawing.Size(30, 13);
            lblFind.TabIndex = 15;
            lblFind.Text = "Find:";
            ToolTip1.SetToolTip(lblFind, "Text to find in the reference template paths");
            // 
            // lblRemove
            // 
            lblRemove.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            lblRemove.AutoSize = true;
            lblRemove.Enabled = false;
            lblRemove.Location = new System.Drawing.Point(193, 171);
            lblRemove.Name = "lblRemove";
            lblRemove.Size = new System.Drawing.Size(50, 13);
            lblRemove.TabIndex = 19;
            lblRemove.Text = "Remove:";
            ToolTip1.SetToolTip(lblRemove, "Reference template to remove.");
            // 
            // gBxFiles
            // 
            gBxFiles.Anchor =  AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            gBxFiles.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            gBxFiles.Controls.Add(txtBxOpenFile);
            gBxFiles.Controls.Add(button1);
            gBxFiles.Controls.Add(dataGridView1);
            gBxFiles.Location = new System.Drawing.Point(12, 12);
            gBxFiles.Name = "gBxFiles";
            gBxFiles.Size = new System.Drawing.Size(757, 291);
            gBxFiles.TabIndex = 11;
            gBxFiles.TabStop = false;
            gBxFiles.Text = "Files";
            // 
            // dataGridView1
            // 
            dataGridView1.AllowUserToAddRows = false;
            dataGridView1.AllowUserToDeleteRows = false;
            dataGridView1.AllowUserToResizeRows = false;
            dataGridView1.Anchor =  AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            dataGridView1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            dataGridView1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridView1.Columns.AddRange(chk, FilePath, ObjectType, ObjectName);
            dataGridView1.Location = new System.Drawing.Point(6, 48);
            dataGridView1.Name = "dataGridView1";
            dataGridView1.RowHeadersVisible = false;
            dataGridView1.ShowEditingIcon = false;
            dataGridView1.Size = new System.Drawing.Size(745, 237);
            dataGridView1.TabIndex = 0;
            // 
            // chk
            // 
            chk.HeaderText = "Process";
            chk.Name = "chk";
            chk.Width = 51;
            // 
            // FilePath
            // 
            FilePath.HeaderText = "File Path";
            FilePath.Name = "FilePath";
            FilePath.ReadOnly = true;
            FilePath.Width = 73;
            // 
            // ObjectType
            // 
            ObjectType.HeaderText = "Object Type";
            ObjectType.Name = "ObjectType";
            ObjectType.ReadOnly = true;
            ObjectType.Width = 90;
            // 
            // ObjectName
            // 
            ObjectName.HeaderText = "Object Name";
            ObjectName.Name = "ObjectName";
            ObjectName.ReadOnly = true;
            ObjectName.Width = 94;
            // 
            // btnHelp
            // 
            btnHelp.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            btnHelp.Location = new System.Drawing.Point(688, 600);
            btnHelp.Name = "btnHelp";
            btnHelp.Size = new System.Drawing.Size(85, 30);
            btnHelp.TabIndex = 12;
            btnHelp.Text = "Help";
            btnHelp.UseVisualStyleBackColor = true;
            btnHelp.Click += new System.EventHandler(BtnHelp_Click);
            // 
            // groupBox1
            // 
            groupBox1.Anchor =  AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            groupBox1.Controls.Add(lblRemove);
            groupBox1.Controls.Add(txtBxRemove);
            groupBox1.Controls.Add(chkBxRemap);
            groupBox1.Controls.Add(lblReplace);
            groupBox1.Controls.Add(lblFind);
            groupBox1.Controls.Add(txtBxReplace);
            groupBox1.Controls.Add(txtBxFind);
            groupBox1.Controls.Add(groupBox3);
            groupBox1.Controls.Add(chkBxRefTemps);
            groupBox1.Location = new System.Drawing.Point(12, 309);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new System.Drawing.Size(757, 223);
            groupBox1.TabIndex = 10;
            groupBox1.TabStop = false;
            groupBox1.Text = "Sync Options";
            // 
            // txtBxRemove
            // 
            txtBxRemove.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            txtBxRemove.Enabled = false;
            txtBxRemove.Location = new System.Drawing.Point(249, 168);
            txtBxRemove.Name = "txtBxRemove";
            txtBxRemove.Size = new System.Drawing.Size(502, 20);
            txtBxRemove.TabIndex = 18;
            txtBxRemove.Text = "ref-dwg-settings.dwt;ref-ex-dwg-settings.dwt";
            //
            // txtBxReplace
            // 
            txtBxReplace.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            txtBxReplace.Enabled = false;
            txtBxReplace.Location = new System.Drawing.Point(249, 131);
            txtBxReplace.Name = "txtBxReplace";
            txtBxReplace.Size = new System.Drawing.Size(502, 20);
            txtBxReplace.TabIndex = 14;
            //
            // txtBxFind
            // 
            txtBxFind.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            txtBxFind.Enabled = false;
            txtBxFind.Location = new System.Drawing.Point(249, 97);
            txtBxFind.Name = "txtBxFind";
            txtBxFind.Size = new System.Drawing.Size(502, 20);
            txtBxFind.TabIndex = 13;
            // 
            // groupBox3
            // 
            groupBox3.Anchor =  AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            groupBox3.Controls.Add(tableLayoutPanel1);
            groupBox3.Location = new System.Drawing.Point(6, 19);
            groupBox3.Name = "groupBox3";
            groupBox3.Size = new System.Drawing.Size(745, 51);
            groupBox3.TabIndex = 12;
            groupBox3.TabStop = false;
            groupBox3.Text = "DRef Sync Options";
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            tableLayoutPanel1.ColumnCount = 2;
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            tableLayoutPanel1.Controls.Add(rdBtnSync, 0, 0);
            tableLayoutPanel1.Controls.Add(rdBtnForceSync, 1, 0);
            tableLayoutPanel1.GrowStyle = System.Windows.Forms.TableLayoutPanelGrowStyle.FixedSize;
            tableLayoutPanel1.Location = new System.Drawing.Point(6, 18);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 1;
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            tableLayoutPanel1.Size = new System.Drawing.Size(733, 24);
            tableLayoutPanel1.TabIndex = 13;
            // 
            // pBar
            // 
            pBar.Anchor =  AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            pBar.Location = new System.Drawing.Point(12, 538);
            pBar.Name = "pBar";
            pBar.Size = new System.Drawing.Size(757, 23);
            pBar.Step = 1;
            pBar.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            pBar.TabIndex = 13;
            //
            // txtBxProgress
            // 
            txtBxProgress.AcceptsReturn = true;
            txtBxProgress.Anchor =  AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            txtBxProgress.BackColor = SystemColors.Control;
            txtBxProgress.BorderStyle = System.Windows.Forms.BorderStyle.None;
            txtBxProgress.Location = new System.Drawing.Point(12, 567);
            txtBxProgress.Multiline = true;
            txtBxProgress.Name = "txtBxProgress";
            txtBxProgress.ReadOnly = true;
            txtBxProgress.Size = new System.Drawing.Size(757, 24);
            txtBxProgress.TabIndex = 15;
            txtBxProgress.Text = "LblPb";
            txtBxProgress.TextAlign = HorizontalAlignment.Center;
            txtBxProgress.WordWrap = false;
            // 
            // openFileDialog1
            // 
            openFileDialog1.Filter = "CSV Files|*.csv";
            openFileDialog1.Title = "Select File List CSV";
            // 
            // SyncProjectFilesModelessDialog
            // 
            AcceptButton = btnOK;
            AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            CancelButton = btnCancel;
            ClientSize = new System.Drawing.Size(781, 642);
            Controls.Add(txtBxProgress);
            Controls.Add(pBar);
            Controls.Add(btnHelp);
            Controls.Add(gBxFiles);
            Controls.Add(groupBox1);
            Controls.Add(btnOK);
            Controls.Add(btnCancel);
            ForeColor = SystemColors.ControlText;
            MaximizeBox = false;
            MaximumSize = new System.Drawing.Size(800, 800);
            MinimizeBox = false;
            MinimumSize = new System.Drawing.Size(485, 514);
            Name = "SyncProjectFilesModelessDialog";
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            Text = "Sync Project Files";
            FormClosing += new System.Windows.Forms.FormClosingEventHandler(BtnClick_X);
            gBxFiles.ResumeLayout(false);
            gBxFiles.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)dataGridView1).EndInit();
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            groupBox3.ResumeLayout(false);
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.ToolTip ToolTip1;
        private System.Windows.Forms.GroupBox gBxFiles;
        private System.Windows.Forms.Button btnHelp;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.CheckBox chkBxRefTemps;
        private System.Windows.Forms.ProgressBar pBar;
        private System.Windows.Forms.TextBox txtBxProgress;
        /// <summary>
        /// The handlers read cells by index: 0 Process checkbox, 1 file path, 2 object type, 3
        /// object name.
        /// </summary>
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.TextBox txtBxOpenFile;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.GroupBox groupBox3;
        /// <summary>
        /// Filtered to CSV files; the constructor sets its starting folder.
        /// </summary>
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.DataGridViewCheckBoxColumn chk;
        private System.Windows.Forms.DataGridViewTextBoxColumn FilePath;
        private System.Windows.Forms.DataGridViewTextBoxColumn ObjectType;
        private System.Windows.Forms.DataGridViewTextBoxColumn ObjectName;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.RadioButton rdBtnSync;
        private System.Windows.Forms.RadioButton rdBtnForceSync;
        private System.Windows.Forms.Label lblReplace;
        private System.Windows.Forms.Label lblFind;
        private System.Windows.Forms.TextBox txtBxReplace;
        private System.Windows.Forms.TextBox txtBxFind;
        private System.Windows.Forms.CheckBox chkBxRemap;
        private System.Windows.Forms.Label lblRemove;
        private System.Windows.Forms.TextBox txtBxRemove;
        #endregion
    }
}
