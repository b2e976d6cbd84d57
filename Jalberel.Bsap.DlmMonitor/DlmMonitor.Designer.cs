namespace Jalberel.Bsap.DlmMonitor {
    partial class DlmMonitor {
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
            this.menuStrip = new System.Windows.Forms.MenuStrip();
            this.fileMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.loadMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.settingsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.exitMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.statusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.mainSplit = new System.Windows.Forms.SplitContainer();
            this.filterList = new System.Windows.Forms.CheckedListBox();
            this.messageSplit = new System.Windows.Forms.SplitContainer();
            this.messageList = new System.Windows.Forms.ListView();
            this.timeStampColumn = new System.Windows.Forms.ColumnHeader();
            this.sizeColumn = new System.Windows.Forms.ColumnHeader();
            this.serialNumberColumn = new System.Windows.Forms.ColumnHeader();
            this.ebsapColumn = new System.Windows.Forms.ColumnHeader();
            this.typeColumn = new System.Windows.Forms.ColumnHeader();
            this.localColumn = new System.Windows.Forms.ColumnHeader();
            this.addressColumn = new System.Windows.Forms.ColumnHeader();
            this.rtuNameColumn = new System.Windows.Forms.ColumnHeader();
            this.detailSplit = new System.Windows.Forms.SplitContainer();
            this.fieldList = new System.Windows.Forms.ListView();
            this.fieldColumn = new System.Windows.Forms.ColumnHeader();
            this.valueColumn = new System.Windows.Forms.ColumnHeader();
            this.helpTextBox = new System.Windows.Forms.TextBox();
            this.refreshTimer = new System.Windows.Forms.Timer(this.components);
            this.menuStrip.SuspendLayout();
            this.statusStrip.SuspendLayout();
            this.mainSplit.Panel1.SuspendLayout();
            this.mainSplit.Panel2.SuspendLayout();
            this.mainSplit.SuspendLayout();
            this.messageSplit.Panel1.SuspendLayout();
            this.messageSplit.Panel2.SuspendLayout();
            this.messageSplit.SuspendLayout();
            this.detailSplit.Panel1.SuspendLayout();
            this.detailSplit.Panel2.SuspendLayout();
            this.detailSplit.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip
            // 
            this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileMenu});
            this.menuStrip.Location = new System.Drawing.Point(0, 0);
            this.menuStrip.Name = "menuStrip";
            this.menuStrip.Size = new System.Drawing.Size(1000, 24);
            this.menuStrip.TabIndex = 0;
            // 
            // fileMenu
            // 
            this.fileMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.loadMenuItem,
            this.settingsMenuItem,
            this.exitSeparator,
            this.exitMenuItem});
            this.fileMenu.Name = "fileMenu";
            this.fileMenu.Text = "&File";
            // 
            // loadMenuItem
            // 
            this.loadMenuItem.Name = "loadMenuItem";
            this.loadMenuItem.Text = "&Load Log File...";
            this.loadMenuItem.Click += new System.EventHandler(this.loadMenuItem_Click);
            // 
            // settingsMenuItem
            // 
            this.settingsMenuItem.Name = "settingsMenuItem";
            this.settingsMenuItem.Text = "&Settings...";
            this.settingsMenuItem.Click += new System.EventHandler(this.settingsMenuItem_Click);
            // 
            // exitSeparator
            // 
            this.exitSeparator.Name = "exitSeparator";
            // 
            // exitMenuItem
            // 
            this.exitMenuItem.Name = "exitMenuItem";
            this.exitMenuItem.Text = "E&xit";
            this.exitMenuItem.Click += new System.EventHandler(this.exitMenuItem_Click);
            // 
            // statusStrip
            // 
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.statusLabel});
            this.statusStrip.Location = new System.Drawing.Point(0, 578);
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.Size = new System.Drawing.Size(1000, 22);
            this.statusStrip.TabIndex = 2;
            // 
            // statusLabel
            // 
            this.statusLabel.Name = "statusLabel";
            this.statusLabel.Spring = true;
            this.statusLabel.Text = "No log file loaded.";
            this.statusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // mainSplit
            // 
            this.mainSplit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainSplit.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.mainSplit.Location = new System.Drawing.Point(0, 24);
            this.mainSplit.Name = "mainSplit";
            this.mainSplit.Panel1.Controls.Add(this.filterList);
            this.mainSplit.Panel2.Controls.Add(this.messageSplit);
            this.mainSplit.Size = new System.Drawing.Size(1000, 554);
            this.mainSplit.SplitterDistance = 200;
            this.mainSplit.TabIndex = 1;
            // 
            // filterList
            // 
            this.filterList.CheckOnClick = true;
            this.filterList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.filterList.IntegralHeight = false;
            this.filterList.Name = "filterList";
            this.filterList.TabIndex = 0;
            // 
            // messageSplit
            // 
            this.messageSplit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.messageSplit.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.messageSplit.Name = "messageSplit";
            this.messageSplit.Panel1.Controls.Add(this.messageList);
            this.messageSplit.Panel2.Controls.Add(this.detailSplit);
            this.messageSplit.Size = new System.Drawing.Size(796, 554);
            this.messageSplit.SplitterDistance = 520;
            this.messageSplit.TabIndex = 0;
            // 
            // messageList
            // 
            this.messageList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.timeStampColumn,
            this.sizeColumn,
            this.serialNumberColumn,
            this.ebsapColumn,
            this.typeColumn,
            this.localColumn,
            this.addressColumn,
            this.rtuNameColumn});
            this.messageList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.messageList.FullRowSelect = true;
            this.messageList.HideSelection = false;
            this.messageList.MultiSelect = false;
            this.messageList.Name = "messageList";
            this.messageList.TabIndex = 0;
            this.messageList.View = System.Windows.Forms.View.Details;
            this.messageList.SelectedIndexChanged += new System.EventHandler(this.messageList_SelectedIndexChanged);
            // 
            // timeStampColumn
            // 
            this.timeStampColumn.Text = "Time Stamp";
            this.timeStampColumn.Width = 150;
            // 
            // sizeColumn
            // 
            this.sizeColumn.Text = "Size";
            this.sizeColumn.Width = 40;
            // 
            // serialNumberColumn
            // 
            this.serialNumberColumn.Text = "Serial No.";
            this.serialNumberColumn.Width = 65;
            // 
            // ebsapColumn
            // 
            this.ebsapColumn.Text = "EBSAP";
            this.ebsapColumn.Width = 55;
            // 
            // typeColumn
            // 
            this.typeColumn.Text = "Type";
            this.typeColumn.Width = 190;
            // 
            // localColumn
            // 
            this.localColumn.Text = "Local";
            this.localColumn.Width = 45;
            // 
            // addressColumn
            // 
            this.addressColumn.Text = "Address";
            this.addressColumn.Width = 80;
            // 
            // rtuNameColumn
            // 
            this.rtuNameColumn.Text = "RTU Name";
            this.rtuNameColumn.Width = 70;
            // 
            // detailSplit
            // 
            this.detailSplit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.detailSplit.Name = "detailSplit";
            this.detailSplit.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.detailSplit.Panel1.Controls.Add(this.fieldList);
            this.detailSplit.Panel2.Controls.Add(this.helpTextBox);
            this.detailSplit.Size = new System.Drawing.Size(272, 554);
            this.detailSplit.SplitterDistance = 300;
            this.detailSplit.TabIndex = 0;
            // 
            // fieldList
            // 
            this.fieldList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.fieldColumn,
            this.valueColumn});
            this.fieldList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fieldList.FullRowSelect = true;
            this.fieldList.HideSelection = false;
            this.fieldList.MultiSelect = false;
            this.fieldList.Name = "fieldList";
            this.fieldList.TabIndex = 0;
            this.fieldList.View = System.Windows.Forms.View.Details;
            this.fieldList.SelectedIndexChanged += new System.EventHandler(this.fieldList_SelectedIndexChanged);
            // 
            // fieldColumn
            // 
            this.fieldColumn.Text = "Field";
            this.fieldColumn.Width = 140;
            // 
            // valueColumn
            // 
            this.valueColumn.Text = "Value";
            this.valueColumn.Width = 120;
            // 
            // helpTextBox
            // 
            this.helpTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpTextBox.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericMonospace, 8.25F);
            this.helpTextBox.Multiline = true;
            this.helpTextBox.Name = "helpTextBox";
            this.helpTextBox.ReadOnly = true;
            this.helpTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.helpTextBox.TabIndex = 0;
            this.helpTextBox.WordWrap = false;
            // 
            // refreshTimer
            // 
            this.refreshTimer.Tick += new System.EventHandler(this.refreshTimer_Tick);
            // 
            // DlmMonitor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1000, 600);
            this.Controls.Add(this.mainSplit);
            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this.menuStrip);
            this.MainMenuStrip = this.menuStrip;
            this.Name = "DlmMonitor";
            this.Text = "DLM Monitor";
            this.menuStrip.ResumeLayout(false);
            this.menuStrip.PerformLayout();
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.mainSplit.Panel1.ResumeLayout(false);
            this.mainSplit.Panel2.ResumeLayout(false);
            this.mainSplit.ResumeLayout(false);
            this.messageSplit.Panel1.ResumeLayout(false);
            this.messageSplit.Panel2.ResumeLayout(false);
            this.messageSplit.ResumeLayout(false);
            this.detailSplit.Panel1.ResumeLayout(false);
            this.detailSplit.Panel2.ResumeLayout(false);
            this.detailSplit.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.MenuStrip menuStrip;
        private System.Windows.Forms.ToolStripMenuItem fileMenu;
        private System.Windows.Forms.ToolStripMenuItem loadMenuItem;
        private System.Windows.Forms.ToolStripMenuItem settingsMenuItem;
        private System.Windows.Forms.ToolStripSeparator exitSeparator;
        private System.Windows.Forms.ToolStripMenuItem exitMenuItem;
        private System.Windows.Forms.StatusStrip statusStrip;
        private System.Windows.Forms.ToolStripStatusLabel statusLabel;
        private System.Windows.Forms.SplitContainer mainSplit;
        private System.Windows.Forms.CheckedListBox filterList;
        private System.Windows.Forms.SplitContainer messageSplit;
        private System.Windows.Forms.ListView messageList;
        private System.Windows.Forms.ColumnHeader timeStampColumn;
        private System.Windows.Forms.ColumnHeader sizeColumn;
        private System.Windows.Forms.ColumnHeader serialNumberColumn;
        private System.Windows.Forms.ColumnHeader ebsapColumn;
        private System.Windows.Forms.ColumnHeader typeColumn;
        private System.Windows.Forms.ColumnHeader localColumn;
        private System.Windows.Forms.ColumnHeader addressColumn;
        private System.Windows.Forms.ColumnHeader rtuNameColumn;
        private System.Windows.Forms.SplitContainer detailSplit;
        private System.Windows.Forms.ListView fieldList;
        private System.Windows.Forms.ColumnHeader fieldColumn;
        private System.Windows.Forms.ColumnHeader valueColumn;
        private System.Windows.Forms.TextBox helpTextBox;
        private System.Windows.Forms.Timer refreshTimer;
    }
}
