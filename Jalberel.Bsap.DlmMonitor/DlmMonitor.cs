using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Jalberel.Bsap.Parser;
using Jalberel.Bsap.DlmMonitor.Properties;

namespace Jalberel.Bsap.DlmMonitor {
    /// <summary>
    /// The main window: lists the messages of a log as it grows and shows the fields of the one
    /// selected.
    /// </summary>
    internal partial class DlmMonitor : Form {
        public DlmMonitor() {
            InitializeComponent();
            messages = new List<BsapMessage>();

            foreach (MessageType type in MessageType.LoadMessageTypes().Values) {
                filterList.Items.Add(type, true);
            }
            // A filter stored while saving was off is not restored.
            if (!Settings.Default.SaveFilters) {
                Settings.Default.FilteredTypes = "";
            }
            ApplySettings();
        }

        /// <summary>
        /// The readable text colour for a background: black on light, white on dark.
        /// </summary>
        public static Color DetermineForeColor(Color backColor) {
            int brightness = (backColor.R * 299 + backColor.G * 587 + backColor.B * 114) / 1000;
            return (brightness >= 128) ? Color.Black : Color.White;
        }

        /// <summary>
        /// Starts a new message list for the chosen log and keeps reading it as it grows.
        /// </summary>
        internal void LoadLogFile(FileInfo file) {
            logFile = file;
            messages = new List<BsapMessage>();
            filePosition = 1;
            isIPLogFile = false;
            Text = "DLM Monitor - " + file.Name;
            ReadLogFile();
            RefreshMessageList();
            refreshTimer.Start();
        }

        /// <summary>
        /// Applies every setting: refresh rate, filter, colours, limits and grouping.
        /// </summary>
        internal void ApplySettings() {
            refreshTimer.Interval = Settings.Default.RefreshRate;

            // The checks are set from the filter setting, so its handler is hooked only afterwards;
            // Mono raises ItemCheck for items added checked too.
            filterList.ItemCheck -= filterList_ItemCheck;
            List<string> hiddenCodes = HiddenCodes();
            for (int i = 0; i < filterList.Items.Count; i++) {
                filterList.SetItemChecked(i, !hiddenCodes.Contains(((MessageType)filterList.Items[i]).Code));
            }
            filterList.ItemCheck += filterList_ItemCheck;

            RefreshMessageList();
        }

        /// <summary>
        /// Reads what the log holds beyond the saved position and reports it in the status bar.
        /// </summary>
        private bool ReadLogFile() {
            int count = messages.Count, position = filePosition;
            bool more, isIP;
            Exception error = BsapMessage.ReadLogFile(logFile, ref messages, ref filePosition, Settings.Default.MaxReadMessages, out more, out isIP);
            // A read that finds no new lines says false, so the flag of the read that found some stays.
            if (messages.Count > count) {
                isIPLogFile = isIP;
            }

            if (error != null) {
                statusLabel.Text = Describe(error);
            } else if (messages.Count > count || position == 1) {
                // A load reads from line 1 and always reports; a refresh that reads nothing new keeps
                // the status, so an earlier error stays shown.
                statusLabel.Text = messages.Count + " messages read." + (more ? " The log holds more messages." : "");
            }
            return messages.Count > count;
        }

        /// <summary>
        /// Lists the newest messages that pass the filter, keeping the selected one selected.
        /// </summary>
        private void RefreshMessageList() {
            object selected = (messageList.SelectedItems.Count > 0) ? messageList.SelectedItems[0].Tag : null;
            List<string> hiddenCodes = HiddenCodes();
            List<BsapMessage> shown = new List<BsapMessage>();
            for (int i = messages.Count - 1; i >= 0 && shown.Count < Settings.Default.MaxDisplayedMessages; i--) {
                // An empty packet has no type and always passes.
                if (messages[i].IsEmptyMessage || !hiddenCodes.Contains(messages[i].Type.Code)) {
                    shown.Insert(0, messages[i]);
                }
            }

            messageList.BeginUpdate();
            messageList.Items.Clear();
            messageList.Groups.Clear();
            serialNumberColumn.Text = isIPLogFile ? "Seq. No." : "Serial No.";
            ebsapColumn.Text = isIPLogFile ? "ACK No." : "EBSAP";
            bool isGrouped = isIPLogFile && Settings.Default.GroupByPacket;
            messageList.ShowGroups = isGrouped;
            foreach (BsapMessage message in shown) {
                ListViewItem item = new ListViewItem(message.GetDetailStrings());
                item.Tag = message;
                item.BackColor = message.IsRequest ? Settings.Default.RequestsColor : Settings.Default.ResponsesColor;
                item.ForeColor = DetermineForeColor(item.BackColor);
                if (isGrouped) {
                    string key = message.PacketIndex.ToString();
                    item.Group = messageList.Groups[key] ?? messageList.Groups.Add(key, "Packet " + key);
                }
                messageList.Items.Add(item);
                item.Selected = (message == selected);
            }
            messageList.EndUpdate();
            // The details of a message that is no longer listed are cleared.
            if (messageList.SelectedItems.Count == 0) {
                messageList_SelectedIndexChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// An error's message followed by its inner exception's.
        /// </summary>
        private static string Describe(Exception error) {
            return error.Message + ((error.InnerException != null) ? " " + error.InnerException.Message : "");
        }

        private List<string> HiddenCodes() {
            return new List<string>(Settings.Default.FilteredTypes.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
        }

        private void loadMenuItem_Click(object sender, EventArgs e) {
            using (LoadFileForm form = new LoadFileForm()) {
                if (form.ShowDialog(this) == DialogResult.OK) {
                    LoadLogFile(form.LogFile);
                }
            }
        }

        private void settingsMenuItem_Click(object sender, EventArgs e) {
            using (SettingsForm form = new SettingsForm()) {
                if (form.ShowDialog(this) == DialogResult.OK) {
                    ApplySettings();
                }
            }
        }

        private void exitMenuItem_Click(object sender, EventArgs e) {
            Close();
        }

        private void refreshTimer_Tick(object sender, EventArgs e) {
            if (ReadLogFile()) {
                RefreshMessageList();
            }
        }

        private void filterList_ItemCheck(object sender, ItemCheckEventArgs e) {
            // The event comes before the check changes, so the new state is taken from the event.
            List<string> hiddenCodes = new List<string>();
            for (int i = 0; i < filterList.Items.Count; i++) {
                CheckState state = (i == e.Index) ? e.NewValue : filterList.GetItemCheckState(i);
                if (state == CheckState.Unchecked) {
                    hiddenCodes.Add(((MessageType)filterList.Items[i]).Code);
                }
            }
            Settings.Default.FilteredTypes = string.Join(",", hiddenCodes.ToArray());
            if (Settings.Default.SaveFilters) {
                Settings.Default.Save();
            }
            RefreshMessageList();
        }

        private void messageList_SelectedIndexChanged(object sender, EventArgs e) {
            fieldList.Items.Clear();
            helpTextBox.Text = "";
            if (messageList.SelectedItems.Count == 0) {
                return;
            }

            BsapMessage message = (BsapMessage)messageList.SelectedItems[0].Tag;
            if (!message.IsEmptyMessage) {
                Exception error = message.ParseContent();
                if (error != null) {
                    helpTextBox.Text = Describe(error);
                }
            }
            foreach (MessageField field in message.DetailFields.Values) {
                fieldList.Items.Add(new ListViewItem(new string[] { field.Name, field.Value })).Tag = field;
            }
            foreach (MessageField field in message.ContentFields.Values) {
                fieldList.Items.Add(new ListViewItem(new string[] { field.Name, field.Value })).Tag = field;
            }
        }

        private void fieldList_SelectedIndexChanged(object sender, EventArgs e) {
            if (fieldList.SelectedItems.Count > 0) {
                MessageField field = (MessageField)fieldList.SelectedItems[0].Tag;
                helpTextBox.Lines = (field.RawValue + "\n\n" + field.Help).Split('\n');
            }
        }

        private List<BsapMessage> messages;
        private FileInfo logFile;
        private int filePosition;
        private bool isIPLogFile;
    }
}
