/*
 * Shows a modal dialog for copying PVIs to a destination profile: the user picks a profile name
 * from a drop-down and may tick one of two mutually exclusive boxes, either to give a new value or
 * an offset for the source value. Each checkbox enables only its own text box, and the two
 * checkbox handlers keep at most one ticked. Pressing OK validates only the enabled entry, parsing
 * it into the public NewValue or OsValue field, and shows an error icon beside the box instead of
 * closing when it fails. The caller reads Selection, UseNewValue, UseOsValue and the matching
 * number once the dialog returns OK.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace DalnoLio.Civil3D
{
    internal class CopyPVIModalDialog : System.Windows.Forms.Form
    {
        /// <summary>
        /// Written by ElevIsValid during the OK click, so it is meaningful only when the dialog
        /// closed with OK and UseNewValue is true.
        /// </summary>
        public double NewValue;
        /// <summary>
        /// Written by OffsetIsValid during the OK click, so it is meaningful only when the dialog
        /// closed with OK and UseOsValue is true.
        /// </summary>
        public double OsValue;

        // Returns the selected item from the drop down.
        public string Selection
        {
            // Null when the list given to the constructor was empty, since no item is then
            // selected.
            get => (string)(CmbBx1.SelectedItem);
        }
        public bool UseNewValue
        {
            get => chkBxNewVal.Checked;
        }
        public bool UseOsValue
        {
            get => chkBxOsVal.Checked;
        }
        /// <summary>
        /// Items keep the list's order and the first one is preselected, so Selection is non-null
        /// whenever the list has entries.
        /// </summary>
        public CopyPVIModalDialog(List<string> comboList)
        {
            InitializeComponent();
            // Cancel closes the dialog with a Cancel result without running any validation.
            btnCancel.DialogResult = DialogResult.Cancel;

            foreach (string i in comboList)
            {
                CmbBx1.Items.Add(i);
            }

            if (comboList.Count > 0)
            {
                CmbBx1.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Runs on every keystroke and also once from BtnClick_OK with btnOk as sender; only that
        /// second call turns a ratio or percentage into a plain decimal and writes it back into the
        /// box.
        /// </summary>
        private void TextChanged_NewVal(object sender, EventArgs e)
        {
            // clear previous error
            errorProvider1.SetError(txtBxNewVal, string.Empty);

            // ratio and percentage entries are converted when OK is pressed,
            // not while the user is still typing.
            if (sender == txtBxNewVal)
            {
                // Writing the converted text below raises this event again with the text box as
                // sender, and this return stops that nested call from converting a second time.
                return;
            }

            // capture the text value from within the text box and initilaize
            // a container to hold the validated double in the event it is 
            // a valid value.
            string txtVal = txtBxNewVal.Text;
            double pVal = double.NaN;

            // check if the users entry is valid;
            bool wasParsed = double.TryParse(txtVal.Replace(":", ""), out pVal);
            if (!wasParsed)
            {
                wasParsed = double.TryParse(txtVal.Replace("%", ""), out pVal);
            }
            if (!wasParsed)
            {
                return; // ends check if value entered by user isn't even valid,
                        // user will get the red error icon later if their value
                        // wasnt parsable.
            }

            if (txtVal.Contains(":"))
            {
                // convert from 6:1 to 0.167
                string[] rawSplit = txtVal.Split(':');

                // An empty left side, as in :1, is read as 0.
                if (rawSplit[0] == "")
                {
                    rawSplit[0] = "0";
                }

                // An empty right side, as in 6:, is read as 1, so 6: gives the same result as 6:1.
                if (rawSplit[1] == "")
                {
                    rawSplit[1] = "1";
                }

                //set value within textbox
                txtBxNewVal.Text = (Convert.ToDouble(rawSplit[1])/Convert.ToDouble(rawSplit[0])).ToString("0.####");
            }else if (txtVal.Contains("%"))
            {
                // convert from 6% to 0.06
                string[] rawSplit = txtVal.Split('%');

                if (rawSplit[0] == "")
                {
                    rawSplit[0] = "0";
                }

                //set value within textbox
                txtBxNewVal.Text = (Convert.ToDouble(rawSplit[0])/100.00).ToString("0.####");
            }
        }

        /// <summary>
        /// Offset entries get no ratio or percentage conversion, so editing only clears the box's
        /// error icon.
        /// </summary>
        private void TxtChanged_OsVal(object sender, EventArgs e)
        {
            // clear previous error
            errorProvider1.SetError(txtBxOsVal, string.Empty);
        }

        /// <summary>
        /// Parses the box into NewValue and shows Invalid input. beside it, returning false, when
        /// the text is not a number or is infinite; the OK click has already converted ratios and
        /// percentages before this runs.
        /// </summary>
        private bool ElevIsValid(Control txtBxControl)
        {
            bool returnvalue = true;

            errorProvider1.SetIconAlignment(txtBxControl, ErrorIconAlignment.MiddleLeft);

            // clear error if there is any
            errorProvider1.SetError(txtBxControl, string.Empty);

            // check if the users entry is valid;
            bool wasParsed = double.TryParse(txtBxControl.Text.Replace(":", ""), out NewValue);
            if (!wasParsed)
            {
                wasParsed = double.TryParse(txtBxControl.Text.Replace("%", ""), out NewValue);
            }

            // verify new elevation value just entered.  If it is infinite we
            // also error.
            if (
                !wasParsed
                ||
                NewValue == double.NegativeInfinity
                ||
                NewValue == double.PositiveInfinity
                )
            {
                errorProvider1.SetError(txtBxControl, "Invalid input.");
                returnvalue = false;
            }

            return returnvalue;
        }

        /// <summary>
        /// Same check as ElevIsValid but writing into OsValue and accepting plain numbers only, so
        /// 6% or 6:1 is rejected here.
        /// </summary>
        private bool OffsetIsValid(Control txtBxControl)
        {
            bool returnvalue = true;

            errorProvider1.SetIconAlignment(txtBxControl, ErrorIconAlignment.MiddleLeft);

            // clear error if there is any
            errorProvider1.SetError(txtBxControl, string.Empty);

            // verify new elevation value just entered.  If it is infinite we
            // also error.
            if (
                !double.TryParse(txtBxControl.Text, out OsValue)
                ||
                OsValue == double.NegativeInfinity
                ||
                OsValue == double.PositiveInfinity
                )
            {
                errorProvider1.SetError(txtBxControl, "Invalid input.");
                returnvalue = false;
            }

            return returnvalue;
        }

        /// <summary>
        /// Validates only the entry whose checkbox is ticked and closes with OK when it passes;
        /// with neither box ticked the dialog closes at once with nothing checked.
        /// </summary>
        private void BtnClick_OK(object sender, EventArgs e)
        {
            // abort if errors have
            bool hasError = false;

            // verify new elevation checkbox just instructed us to check
            if (chkBxNewVal.Checked)
            {
                // verify previous error has been resolved
                if (
                    errorProvider1.GetError(txtBxNewVal) != string.Empty
                    ||
                    errorProvider1.GetError(txtBxOsVal) != string.Empty
                    )
                {
                    // An error icon still showing from an earlier press blocks closing; typing in
                    // a box clears that box's icon.
                    hasError = true;
                }

                // verify new elevation value just entered.  If it is infinite we
                // also error.
                TextChanged_NewVal(btnOk, EventArgs.Empty);
                // TextChanged_NewVal, called just above with btnOk as sender, has already turned
                // any ratio or percentage into a plain decimal, so the converted text is what gets
                // parsed here.
                if (!ElevIsValid(txtBxNewVal))
                {
                    hasError = true;
                }
            }
            else if (chkBxOsVal.Checked)
            {
                // The offset branch looks only at its own box's earlier error.
                if (
                    errorProvider1.GetError(txtBxOsVal) != string.Empty
                    )
                {
                    hasError = true;
                }

                // verify new elevation value just entered.  If it is infinite we
                // also error.
                if (!OffsetIsValid(txtBxOsVal))
                {
                    hasError = true;
                }
            }

            if (hasError)
            {
                // Leaving DialogResult unset keeps the modal dialog open so the user can correct
                // the entry.
                return;
            }
            else
            { 
                // Setting DialogResult on a dialog shown modally closes it and returns OK to the
                // caller.
                DialogResult = DialogResult.OK;
            }
        }

        /// <summary>
        /// Ticking this box unticks the offset box, whose own handler then disables its text box;
        /// unticking just disables this box, so both may end up unticked.
        /// </summary>
        private void ChkChange_NewVal(object sender, EventArgs e)
        {
            if (chkBxNewVal.Checked == true)
            {
                chkBxOsVal.Checked = false;

                txtBxOsVal.Enabled = false;
                txtBxNewVal.Enabled = true;
            }
            else
            {
                txtBxNewVal.Enabled = false;
            }
        }

        /// <summary>
        /// Mirror of ChkChange_NewVal with the roles of the two boxes swapped.
        /// </summary>
        private void ChkChange_OffsetVal(object sender, EventArgs e)
        {
            if (chkBxOsVal.Checked == true)
            {
                chkBxNewVal.Checked = false;

                txtBxNewVal.Enabled = false;
                txtBxOsVal.Enabled = true;
            }
            else
            {
                txtBxOsVal.Enabled = false;
            }
        }

        #region Generated
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }
        #region Windows Form Designer generated code
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox CmbBx1;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.CheckBox chkBxNewVal;
        private System.Windows.Forms.CheckBox chkBxOsVal;
        private System.Windows.Forms.TextBox txtBxNewVal;
        private System.Windows.Forms.TextBox txtBxOsVal;
        /// <summary>
        /// Holds each box's error text, which BtnClick_OK reads back; an empty string means no
        /// error.
        /// </summary>
        private ErrorProvider errorProvider1;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.CmbBx1 = new System.Windows.Forms.ComboBox();
            this.chkBxNewVal = new System.Windows.Forms.CheckBox();
            this.chkBxOsVal = new System.Windows.Forms.CheckBox();
            this.txtBxNewVal = new System.Windows.Forms.TextBox();
            this.txtBxOsVal = new System.Windows.Forms.TextBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(140, 133);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnOk.Location = new System.Drawing.Point(59, 133);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 4;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.BtnClick_OK);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(41, 13);
            this.label1.TabIndex = 7;
            this.label1.Text = "Profiles";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // CmbBx1
            // 
            this.CmbBx1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.CmbBx1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CmbBx1.FormattingEnabled = true;
            this.CmbBx1.Location = new System.Drawing.Point(15, 28);
            this.CmbBx1.Margin = new System.Windows.Forms.Padding(3, 6, 3, 3);
            this.CmbBx1.Name = "CmbBx1";
            this.CmbBx1.Size = new System.Drawing.Size(200, 21);
            this.CmbBx1.TabIndex = 6;
            this.toolTip1.SetToolTip(this.CmbBx1, "Select the profile to copy the selected PVIs to.");
            // 
            // chkBxNewVal
            // 
            this.chkBxNewVal.AutoSize = true;
            this.chkBxNewVal.Location = new System.Drawing.Point(15, 65);
            this.chkBxNewVal.Name = "chkBxNewVal";
            this.chkBxNewVal.Size = new System.Drawing.Size(105, 17);
            this.chkBxNewVal.TabIndex = 8;
            this.chkBxNewVal.Text = "Appy new value:";
            this.toolTip1.SetToolTip(this.chkBxNewVal, "Copy stations only and apply new elevation value.");
            this.chkBxNewVal.UseVisualStyleBackColor = true;
            this.chkBxNewVal.CheckedChanged += new System.EventHandler(this.ChkChange_NewVal);
            // 
            // chkBxOsVal
            // 
            this.chkBxOsVal.AutoSize = true;
            this.chkBxOsVal.Location = new System.Drawing.Point(15, 91);
            this.chkBxOsVal.Name = "chkBxOsVal";
            this.chkBxOsVal.Size = new System.Drawing.Size(121, 17);
            this.chkBxOsVal.TabIndex = 9;
            this.chkBxOsVal.Text = "Offset source value:";
            this.toolTip1.SetToolTip(this.chkBxOsVal, "Copy stations only and offset the source elevation value.");
            this.chkBxOsVal.UseVisualStyleBackColor = true;
            this.chkBxOsVal.CheckedChanged += new System.EventHandler(this.ChkChange_OffsetVal);
            // 
            // txtBxNewVal
            // 
            this.txtBxNewVal.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtBxNewVal.Enabled = false;
            this.txtBxNewVal.Location = new System.Drawing.Point(140, 63);
            this.txtBxNewVal.Name = "txtBxNewVal";
            this.txtBxNewVal.Size = new System.Drawing.Size(72, 20);
            this.txtBxNewVal.TabIndex = 10;
            this.txtBxNewVal.TextChanged += new System.EventHandler(this.TextChanged_NewVal);
            // 
            // txtBxOsVal
            // 
            this.txtBxOsVal.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtBxOsVal.Enabled = false;
            this.txtBxOsVal.Location = new System.Drawing.Point(140, 89);
            this.txtBxOsVal.Name = "txtBxOsVal";
            this.txtBxOsVal.Size = new System.Drawing.Size(72, 20);
            this.txtBxOsVal.TabIndex = 11;
            this.txtBxOsVal.TextChanged += new System.EventHandler(this.TxtChanged_OsVal);
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // CopyPVIModalDialog
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(227, 168);
            this.Controls.Add(this.txtBxOsVal);
            this.Controls.Add(this.txtBxNewVal);
            this.Controls.Add(this.chkBxOsVal);
            this.Controls.Add(this.chkBxNewVal);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.CmbBx1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(400, 207);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(243, 207);
            this.Name = "CopyPVIModalDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Select Destination Profile";
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
        #endregion
    }
}
