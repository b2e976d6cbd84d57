/*
 * Provides a settings dialog that copies the stored application settings into its controls when it
 * is built. The user changes them there, and the OK handler writes them back. The request and
 * response labels hold the chosen colours until OK, and one shared colour dialog serves both
 * colour buttons. The refresh rate is shown in seconds but stored in milliseconds. In a process
 * named iexplore, the settings are never saved to disk and the Default button is disabled.
 */
namespace Jalberel.Bsap.DlmMonitor
{
    #region Using Directives
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Diagnostics;
    #endregion

    #region Class SettingsForm
    /// <summary>
    /// This class implements the form for editing the DLM Monitor's settings.
    /// </summary>
    internal class SettingsForm : ToolForm
    {
        /// <summary>
        /// Creates a new SettingsForm instance.
        /// </summary>
        public SettingsForm()
        {
            // The controls must exist before the saved settings are copied into them below.
            InitializeComponent();

            // The label backgrounds are seeded from the saved colours because the OK handler reads
            // the colours back from these labels, not from the settings.
            requestsLabel.BackColor         = Properties.Settings.Default.RequestsColor;
            responsesLabel.BackColor        = Properties.Settings.Default.ResponsesColor;
            // These calls read the BackColor set just above, so they must stay after those
            // assignments or the text colour would be derived from the old background.
            requestsLabel.ForeColor         = DlmMonitor.DetermineForeColor(requestsLabel.BackColor);
            responsesLabel.ForeColor        = DlmMonitor.DetermineForeColor(responsesLabel.BackColor);

            // RefreshRate is stored in milliseconds and shown in seconds, so 1500 appears as 1.5.
            // NumericUpDown throws if the stored value falls outside the control's Minimum and
            // Maximum, so a saved rate below 500 ms or a count below 10 or above 10,000 would fail
            // here.
            refreshRateControl.Value        = (decimal)Properties.Settings.Default.RefreshRate/1000;
            // These counts are whole numbers that convert to decimal without loss. A stored value
            // does not need to be a multiple of the control's increment of 10.
            maxDisplayedMessagesControl.Value  = Properties.Settings.Default.MaxDisplayedMessages;
            maxReadMessagesControl.Value  = Properties.Settings.Default.MaxReadMessages;
            groupByPacketCheck.Checked      = Properties.Settings.Default.GroupByPacket;
            saveFiltersCheck.Checked      = Properties.Settings.Default.SaveFilters;

            //Check if ProcessName is iexplore (running in plugin mode)
            if (Process.GetCurrentProcess().ProcessName == "iexplore")
            {
                // Reset would persist the defaults, which plugin mode avoids, so the button is
                // disabled there.
                defaultButton.Enabled = false;
            }
        }
        
        /// <summary>
        /// This method handles clicking the requests color selection button.
        /// </summary>
        private void requestsButton_Click(object sender, EventArgs e)
        {
            // Cancelling the dialog leaves the label unchanged, so the pending choice is kept. The
            // dialog is shared with the responses button and keeps its last Color, so it opens on
            // whichever colour was picked most recently.
            if (colorChooser.ShowDialog(this) == DialogResult.OK)
            {
                requestsLabel.BackColor = colorChooser.Color;
                // The text colour is derived from the chosen background so the label stays
                // readable on dark or light colours.
                requestsLabel.ForeColor = DlmMonitor.DetermineForeColor(colorChooser.Color);
            }
        }

        /// <summary>
        /// This method handles clicking the responses color selection button.
        /// </summary>
        private void responsesButton_Click(object sender, EventArgs e)
        {
            if (colorChooser.ShowDialog(this) == DialogResult.OK)
            {
                // This mirrors the requests handler: only an OK result changes the pending colour
                // and the derived text colour.
                responsesLabel.BackColor = colorChooser.Color;
                responsesLabel.ForeColor = DlmMonitor.DetermineForeColor(colorChooser.Color);
            }
        }
        
        /// <summary>
        /// This method handles clicking the Default button to reset the settings and close the form.
        /// </summary>
        private void defaultButton_Click(object sender, EventArgs e)
        {
            // Reset restores every setting to its default, including filter preferences, and
            // persists that, so the values on the form are discarded rather than applied.
            Properties.Settings.Default.Reset();
            // Returning OK lets the caller reload the defaults just as it would after the OK
            // button.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
        
        /// <summary>
        /// This method handles clicking the OK button to close the form.
        /// </summary>
        private void okButton_Click(object sender, EventArgs e)
        {
            // The colours are read back from the label backgrounds, which act as the only store of
            // the user's choice until OK.
            Properties.Settings.Default.RequestsColor            = requestsLabel.BackColor;
            // The colours are copied back in the order they were loaded, one label per setting.
            Properties.Settings.Default.ResponsesColor         = responsesLabel.BackColor;
            // The control holds seconds with one decimal place (0.5 to 3600) and the setting holds
            // milliseconds, so 2.5 seconds is stored as 2500; the cast truncates any finer
            // fraction.
            Properties.Settings.Default.RefreshRate           = (int)(refreshRateControl.Value*1000);
            // The control limits this value to 10 through 10,000, so the cast to int cannot
            // overflow.
            Properties.Settings.Default.MaxDisplayedMessages     = (int)maxDisplayedMessagesControl.Value;
            Properties.Settings.Default.MaxReadMessages     = (int)maxReadMessagesControl.Value;
            // The check box states map directly onto the boolean settings.
            Properties.Settings.Default.GroupByPacket           = groupByPacketCheck.Checked;
            Properties.Settings.Default.SaveFilters           = saveFiltersCheck.Checked;

            //Check if ProcessName is iexplore (running in plugin mode)
            if (Process.GetCurrentProcess().ProcessName != "iexplore")
            {
                // In browser plugin mode the new values stay in memory for this session only and
                // are not written to the user's settings file.
                Properties.Settings.Default.Save();
            }
        }
        
        #region Private Methods
        /// <summary>
        /// Disposes the contents of the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Contained components are released only on an explicit Dispose, not during
            // finalization, where other managed objects may already be gone.
            if (disposing)
            {
                // This guard skips disposal when no component container was created.
                if(components != null)
                {
                    components.Dispose();
                }				
            }

            // The base class always runs, so the form's own handle and child controls are released
            // whether or not disposing is true.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Initializes the form and its contents.
        /// </summary>
        private void InitializeComponent()
        {
            this.responsesButton = new System.Windows.Forms.Button();
            this.requestsButton = new System.Windows.Forms.Button();
            this.refreshRateControl = new System.Windows.Forms.NumericUpDown();
            this.refreshRateLabel = new System.Windows.Forms.Label();
            this.colorChooser = new System.Windows.Forms.ColorDialog();
            this.requestsLabel = new System.Windows.Forms.Label();
            this.responsesLabel = new System.Windows.Forms.Label();
            this.maxDisplayedMessagesLabel = new System.Windows.Forms.Label();
            this.maxDisplayedMessagesControl = new System.Windows.Forms.NumericUpDown();
            this.panel1 = new System.Windows.Forms.Panel();
            this.maxReadMessagesControl = new System.Windows.Forms.NumericUpDown();
            this.maxReadMessagesLabel = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.defaultButton = new System.Windows.Forms.Button();
            this.panel3 = new System.Windows.Forms.Panel();
            this.saveFiltersLabel = new System.Windows.Forms.Label();
            this.groupByPacketLabel = new System.Windows.Forms.Label();
            this.saveFiltersCheck = new System.Windows.Forms.CheckBox();
            this.groupByPacketCheck = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.refreshRateControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.maxDisplayedMessagesControl)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.maxReadMessagesControl)).BeginInit();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // okButton
            // 
            
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // responsesButton
            // 
            this.responsesButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.responsesButton.Location = new System.Drawing.Point(162, 33);
            this.responsesButton.Name = "responsesButton";
            this.responsesButton.Size = new System.Drawing.Size(97, 24);
            this.responsesButton.TabIndex = 3;
            this.responsesButton.Text = "Change Color";
            this.responsesButton.Click += new System.EventHandler(this.responsesButton_Click);
            // 
            // requestsButton
            // 
            this.requestsButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.requestsButton.Location = new System.Drawing.Point(162, 3);
            this.requestsButton.Name = "requestsButton";
            this.requestsButton.Size = new System.Drawing.Size(97, 24);
            this.requestsButton.TabIndex = 1;
            this.requestsButton.Text = "Change Color";
            this.requestsButton.Click += new System.EventHandler(this.requestsButton_Click);
            // 
            // refreshRateControl
            // 
            this.refreshRateControl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.refreshRateControl.DecimalPlaces = 1;
            this.refreshRateControl.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.refreshRateControl.Location = new System.Drawing.Point(162, 8);
            this.refreshRateControl.Maximum = new decimal(new int[] {
            3600,
            0,
            0,
            0});
            this.refreshRateControl.Minimum = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            this.refreshRateControl.Name = "refreshRateControl";
            this.refreshRateControl.Size = new System.Drawing.Size(97, 20);
            this.refreshRateControl.TabIndex = 1;
            this.refreshRateControl.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // refreshRateLabel
            // 
            this.refreshRateLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.refreshRateLabel.Location = new System.Drawing.Point(3, 4);
            this.refreshRateLabel.Name = "refreshRateLabel";
            this.refreshRateLabel.Size = new System.Drawing.Size(156, 24);
            this.refreshRateLabel.TabIndex = 0;
            this.refreshRateLabel.Text = "Refresh Rate (seconds):";
            this.refreshRateLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // colorChooser
            // 
            this.colorChooser.AnyColor = true;
            // 
            // requestsLabel
            // 
            this.requestsLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.requestsLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.requestsLabel.Location = new System.Drawing.Point(3, 3);
            this.requestsLabel.Name = "requestsLabel";
            this.requestsLabel.Size = new System.Drawing.Size(155, 24);
            this.requestsLabel.TabIndex = 0;
            this.requestsLabel.Text = "Request Messages";
            this.requestsLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // responsesLabel
            // 
            this.responsesLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.responsesLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.responsesLabel.Location = new System.Drawing.Point(3, 33);
            this.responsesLabel.Name = "responsesLabel";
            this.responsesLabel.Size = new System.Drawing.Size(155, 24);
            this.responsesLabel.TabIndex = 2;
            this.responsesLabel.Text = "Response Messages";
            this.responsesLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // maxDisplayedMessagesLabel
            // 
            this.maxDisplayedMessagesLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.maxDisplayedMessagesLabel.Location = new System.Drawing.Point(3, 28);
            this.maxDisplayedMessagesLabel.Name = "maxDisplayedMessagesLabel";
            this.maxDisplayedMessagesLabel.Size = new System.Drawing.Size(156, 24);
            this.maxDisplayedMessagesLabel.TabIndex = 2;
            this.maxDisplayedMessagesLabel.Text = "Max. Displayed Messages:";
            this.maxDisplayedMessagesLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // maxDisplayedMessagesControl
            // 
            this.maxDisplayedMessagesControl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.maxDisplayedMessagesControl.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.maxDisplayedMessagesControl.Location = new System.Drawing.Point(162, 32);
            this.maxDisplayedMessagesControl.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.maxDisplayedMessagesControl.Minimum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.maxDisplayedMessagesControl.Name = "maxDisplayedMessagesControl";
            this.maxDisplayedMessagesControl.Size = new System.Drawing.Size(97, 20);
            this.maxDisplayedMessagesControl.TabIndex = 3;
            this.maxDisplayedMessagesControl.ThousandsSeparator = true;
            this.maxDisplayedMessagesControl.Value = new decimal(new int[] {
            500,
            0,
            0,
            0});
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.Controls.Add(this.maxReadMessagesControl);
            this.panel1.Controls.Add(this.maxReadMessagesLabel);
            this.panel1.Controls.Add(this.maxDisplayedMessagesControl);
            this.panel1.Controls.Add(this.refreshRateLabel);
            this.panel1.Controls.Add(this.refreshRateControl);
            this.panel1.Controls.Add(this.maxDisplayedMessagesLabel);
            this.panel1.Location = new System.Drawing.Point(12, 79);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(262, 81);
            this.panel1.TabIndex = 1;
            // 
            // maxReadMessagesControl
            // 
            this.maxReadMessagesControl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.maxReadMessagesControl.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.maxReadMessagesControl.Location = new System.Drawing.Point(162, 56);
            this.maxReadMessagesControl.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.maxReadMessagesControl.Minimum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.maxReadMessagesControl.Name = "maxReadMessagesControl";
            this.maxReadMessagesControl.Size = new System.Drawing.Size(97, 20);
            this.maxReadMessagesControl.TabIndex = 5;
            this.maxReadMessagesControl.ThousandsSeparator = true;
            this.maxReadMessagesControl.Value = new decimal(new int[] {
            5000,
            0,
            0,
            0});
            // 
            // maxReadMessagesLabel
            // 
            this.maxReadMessagesLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.maxReadMessagesLabel.Location = new System.Drawing.Point(3, 52);
            this.maxReadMessagesLabel.Name = "maxReadMessagesLabel";
            this.maxReadMessagesLabel.Size = new System.Drawing.Size(156, 24);
            this.maxReadMessagesLabel.TabIndex = 4;
            this.maxReadMessagesLabel.Text = "Max. Read Messages:";
            this.maxReadMessagesLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panel2
            // 
            this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel2.Controls.Add(this.requestsLabel);
            this.panel2.Controls.Add(this.requestsButton);
            this.panel2.Controls.Add(this.responsesLabel);
            this.panel2.Controls.Add(this.responsesButton);
            this.panel2.Location = new System.Drawing.Point(12, 12);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(262, 61);
            this.panel2.TabIndex = 0;
            // 
            // defaultButton
            // 
            this.defaultButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.defaultButton.Location = new System.Drawing.Point(12, 221);
            this.defaultButton.Name = "defaultButton";
            this.defaultButton.Size = new System.Drawing.Size(75, 23);
            this.defaultButton.TabIndex = 3;
            this.defaultButton.Text = "Default";
            this.defaultButton.UseVisualStyleBackColor = true;
            this.defaultButton.Click += new System.EventHandler(this.defaultButton_Click);
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.saveFiltersLabel);
            this.panel3.Controls.Add(this.groupByPacketLabel);
            this.panel3.Controls.Add(this.saveFiltersCheck);
            this.panel3.Controls.Add(this.groupByPacketCheck);
            this.panel3.Location = new System.Drawing.Point(12, 166);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(262, 46);
            this.panel3.TabIndex = 4;
            // 
            // saveFiltersLabel
            // 
            this.saveFiltersLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.saveFiltersLabel.Location = new System.Drawing.Point(3, 26);
            this.saveFiltersLabel.Name = "saveFiltersLabel";
            this.saveFiltersLabel.Size = new System.Drawing.Size(156, 17);
            this.saveFiltersLabel.TabIndex = 6;
            this.saveFiltersLabel.Text = "Save Filter Preferences";
            this.saveFiltersLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // groupByPacketLabel
            // 
            this.groupByPacketLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupByPacketLabel.Location = new System.Drawing.Point(2, 3);
            this.groupByPacketLabel.Name = "groupByPacketLabel";
            this.groupByPacketLabel.Size = new System.Drawing.Size(156, 17);
            this.groupByPacketLabel.TabIndex = 5;
            this.groupByPacketLabel.Text = "Group Messages by IP Packet";
            this.groupByPacketLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // saveFiltersCheck
            // 
            this.saveFiltersCheck.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.saveFiltersCheck.Location = new System.Drawing.Point(162, 26);
            this.saveFiltersCheck.Name = "saveFiltersCheck";
            this.saveFiltersCheck.Size = new System.Drawing.Size(14, 17);
            this.saveFiltersCheck.TabIndex = 1;
            this.saveFiltersCheck.UseVisualStyleBackColor = true;
            // 
            // groupByPacketCheck
            // 
            this.groupByPacketCheck.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.groupByPacketCheck.Location = new System.Drawing.Point(162, 3);
            this.groupByPacketCheck.Name = "groupByPacketCheck";
            this.groupByPacketCheck.Size = new System.Drawing.Size(14, 17);
            this.groupByPacketCheck.TabIndex = 0;
            this.groupByPacketCheck.UseVisualStyleBackColor = true;
            // 
            // SettingsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(286, 260);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.defaultButton);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Name = "SettingsForm";
            this.Text = "Settings";
            this.Controls.SetChildIndex(this.panel1, 0);
            this.Controls.SetChildIndex(this.panel2, 0);
            this.Controls.SetChildIndex(this.defaultButton, 0);
            this.Controls.SetChildIndex(this.panel3, 0);
            ((System.ComponentModel.ISupportInitialize)(this.refreshRateControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.maxDisplayedMessagesControl)).EndInit();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.maxReadMessagesControl)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        #region Private Members
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button responsesButton;
        private System.Windows.Forms.Button requestsButton;
        /// <summary>
        /// This control shows seconds from 0.5 to 3600 in steps of 0.1 and is scaled by 1000 to and
        /// from the stored millisecond value.
        /// </summary>
        private System.Windows.Forms.NumericUpDown refreshRateControl;
        private System.Windows.Forms.Label refreshRateLabel;
        /// <summary>
        /// One colour dialog is shared by both colour buttons, so its Color carries over from one
        /// pick to the next.
        /// </summary>
        private System.Windows.Forms.ColorDialog colorChooser;
        /// <summary>
        /// The background of this label is the working copy of the request colour, which is read
        /// back on OK.
        /// </summary>
        private System.Windows.Forms.Label requestsLabel;
        /// <summary>
        /// The background of this label is the working copy of the response colour, which is read
        /// back on OK.
        /// </summary>
        private System.Windows.Forms.Label responsesLabel;
        private System.Windows.Forms.Label maxDisplayedMessagesLabel;
        /// <summary>
        /// This control ranges from 10 to 10,000 in steps of 10.
        /// </summary>
        private System.Windows.Forms.NumericUpDown maxDisplayedMessagesControl;
        private Panel panel1;
        private System.Windows.Forms.Panel panel2;
        /// <summary>
        /// This control has the same range and step as the displayed-message count.
        /// </summary>
        private System.Windows.Forms.NumericUpDown maxReadMessagesControl;
        private System.Windows.Forms.Label maxReadMessagesLabel;
        /// <summary>
        /// This button is disabled in plugin mode because its reset writes the defaults straight to
        /// storage.
        /// </summary>
        private System.Windows.Forms.Button defaultButton;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.CheckBox groupByPacketCheck;
        private System.Windows.Forms.Label saveFiltersLabel;
        private System.Windows.Forms.Label groupByPacketLabel;
        private System.Windows.Forms.CheckBox saveFiltersCheck;
        #endregion
    }
    #endregion
}
