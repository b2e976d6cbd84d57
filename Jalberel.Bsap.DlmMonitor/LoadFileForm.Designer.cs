namespace Jalberel.Bsap.DlmMonitor {
    partial class LoadFileForm {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.ipGroup = new System.Windows.Forms.GroupBox();
            this.ipListBox = new System.Windows.Forms.ListBox();
            this.serialGroup = new System.Windows.Forms.GroupBox();
            this.serialListBox = new System.Windows.Forms.ListBox();
            this.browseButton = new System.Windows.Forms.Button();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.customTextBox = new System.Windows.Forms.TextBox();
            this.customGroup = new System.Windows.Forms.GroupBox();
            this.fileToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.ipGroup.SuspendLayout();
            this.serialGroup.SuspendLayout();
            this.customGroup.SuspendLayout();
            this.SuspendLayout();
            // 
            // ipGroup
            // 
            this.ipGroup.Controls.Add(this.ipListBox);
            this.ipGroup.Location = new System.Drawing.Point(144, 7);
            this.ipGroup.Name = "ipGroup";
            this.ipGroup.Size = new System.Drawing.Size(130, 153);
            this.ipGroup.TabIndex = 1;
            this.ipGroup.TabStop = false;
            this.ipGroup.Text = "IP Log Files: ";
            // 
            // ipListBox
            // 
            this.ipListBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ipListBox.FormattingEnabled = true;
            this.ipListBox.Location = new System.Drawing.Point(3, 16);
            this.ipListBox.Name = "ipListBox";
            this.ipListBox.Size = new System.Drawing.Size(124, 134);
            this.ipListBox.TabIndex = 0;
            this.ipListBox.SelectedIndexChanged += new System.EventHandler(this.ipListBox_SelectedIndexChanged);
            this.ipListBox.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ipListBox_MouseMove);
            this.ipListBox.MouseLeave += new System.EventHandler(this.ipListBox_MouseLeave);
            // 
            // serialGroup
            // 
            this.serialGroup.Controls.Add(this.serialListBox);
            this.serialGroup.Location = new System.Drawing.Point(9, 7);
            this.serialGroup.Name = "serialGroup";
            this.serialGroup.Size = new System.Drawing.Size(130, 153);
            this.serialGroup.TabIndex = 0;
            this.serialGroup.TabStop = false;
            this.serialGroup.Text = "Serial Log Files: ";
            // 
            // serialListBox
            // 
            this.serialListBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.serialListBox.FormattingEnabled = true;
            this.serialListBox.Location = new System.Drawing.Point(3, 16);
            this.serialListBox.Name = "serialListBox";
            this.serialListBox.Size = new System.Drawing.Size(124, 134);
            this.serialListBox.TabIndex = 0;
            this.serialListBox.SelectedIndexChanged += new System.EventHandler(this.serialListBox_SelectedIndexChanged);
            this.serialListBox.MouseMove += new System.Windows.Forms.MouseEventHandler(this.serialListBox_MouseMove);
            this.serialListBox.MouseLeave += new System.EventHandler(this.serialListBox_MouseLeave);
            // 
            // browseButton
            // 
            this.browseButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.browseButton.Image = global::Jalberel.Bsap.DlmMonitor.Properties.Resources.openfolderHS;
            this.browseButton.Location = new System.Drawing.Point(225, 14);
            this.browseButton.Name = "browseButton";
            this.browseButton.Size = new System.Drawing.Size(34, 26);
            this.browseButton.TabIndex = 1;
            this.browseButton.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.browseButton.Click += new System.EventHandler(this.browseButton_Click);
            // 
            // openFileDialog
            // 
            this.openFileDialog.Filter = "Log Files (*.dlm; *.log)|*.dlm;*.log|All Files (*.*)|*.*";
            this.openFileDialog.RestoreDirectory = true;
            this.openFileDialog.Title = "Load Custom Log File";
            // 
            // customTextBox
            // 
            this.customTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.customTextBox.Location = new System.Drawing.Point(7, 19);
            this.customTextBox.Name = "customTextBox";
            this.customTextBox.Size = new System.Drawing.Size(212, 20);
            this.customTextBox.TabIndex = 0;
            this.customTextBox.TextChanged += new System.EventHandler(this.customTextBox_TextChanged);
            // 
            // customGroup
            // 
            this.customGroup.Controls.Add(this.customTextBox);
            this.customGroup.Controls.Add(this.browseButton);
            this.customGroup.Location = new System.Drawing.Point(9, 166);
            this.customGroup.Name = "customGroup";
            this.customGroup.Size = new System.Drawing.Size(265, 46);
            this.customGroup.TabIndex = 2;
            this.customGroup.TabStop = false;
            this.customGroup.Text = "Custom Log File: ";
            // 
            // LoadFileForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.ClientSize = new System.Drawing.Size(286, 260);
            this.Controls.Add(this.customGroup);
            this.Controls.Add(this.serialGroup);
            this.Controls.Add(this.ipGroup);
            this.Name = "LoadFileForm";
            this.Text = "Load Log File";
            this.Controls.SetChildIndex(this.ipGroup, 0);
            this.Controls.SetChildIndex(this.serialGroup, 0);
            this.Controls.SetChildIndex(this.customGroup, 0);
            this.ipGroup.ResumeLayout(false);
            this.serialGroup.ResumeLayout(false);
            this.customGroup.ResumeLayout(false);
            this.customGroup.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox ipGroup;
        private System.Windows.Forms.GroupBox serialGroup;
        private System.Windows.Forms.Button browseButton;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
        private System.Windows.Forms.ListBox ipListBox;
        private System.Windows.Forms.ListBox serialListBox;
        private System.Windows.Forms.TextBox customTextBox;
        private System.Windows.Forms.GroupBox customGroup;
        private System.Windows.Forms.ToolTip fileToolTip;
    }
}
