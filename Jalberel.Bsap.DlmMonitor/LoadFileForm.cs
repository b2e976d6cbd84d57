/*
 * Lets the user pick one log file from three sources: files named in the [DLM] sections of two INI
 * files in the Windows directory, shown in two list boxes, or a path typed or browsed into a text
 * box. The constructor fills both lists, and the selection handlers keep one source active at a
 * time. They write the chosen FileInfo into the shared logFile field that LogFile returns,
 * enabling the OK button only while a file is chosen. Mouse handlers show a listed file's full
 * path as a tooltip, sharing lastIndex across both lists.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Drawing;
using System.Text.RegularExpressions;
using Jalberel.Bsap.DlmMonitor.Properties;

namespace Jalberel.Bsap.DlmMonitor {
    internal partial class LoadFileForm : ToolForm {
        /// <summary>
        /// Null whenever nothing valid is chosen, because every handler that leaves no choice
        /// resets logFile to null.
        /// </summary>
        public FileInfo LogFile { get { return logFile; } }

        public LoadFileForm() {
            InitializeComponent();
            // Stays disabled until a list selection or an existing typed path sets logFile.
            okButton.Enabled = false;

            fileToolTip.SetToolTip(serialListBox, "");
            fileToolTip.SetToolTip(ipListBox, "");
            // -1 means no list item is under the mouse, so the first hover always sets a tooltip.
            lastIndex = -1;

            // Must be assigned before the two reads below, which build their INI paths from it.
            systemRoot = Environment.GetEnvironmentVariable("SystemRoot");

            ReadSerialFiles();
            ReadIPFiles();
        }


        /// <summary>
        /// Any failure, including a missing INI file, lands in the catch and greys out and disables
        /// the list; a file without a [DLM] section leaves the list empty but enabled.
        /// </summary>
        private void ReadSerialFiles() {
            serialFiles = new SortedList<string,FileInfo>();
            
            try {
                // Attempt to find the BSAP configuration file.
                FileInfo configFile = new FileInfo(systemRoot + "\\BSBSAP.INI");
                if (!configFile.Exists) {
                    throw new Exception("BSAP configuration file does not exist.");
                }

                StreamReader reader = new StreamReader(configFile.FullName);
                string line;
                // Skips every line up to and including the [DLM] header; without one, this reaches
                // the end and the loop below never runs.
                do { line = reader.ReadLine(); } while (line != null && line != "[DLM]");
                // Stops at end of file (Peek is -1) or at the next section header.
                while (reader.Peek() > -1 && reader.Peek() != '[') {
                    // For a line such as "COM1 = C:\logs\a.dlm", the FileName group captures
                    // "C:\logs\a.dlm".
                    Regex fileMatcher = new Regex(@"COM\d+\s*=\s*(?<FileName>.+)");
                    Match fileMatch = fileMatcher.Match(reader.ReadLine());                  
                    if (fileMatch.Success && File.Exists(fileMatch.Groups["FileName"].Value)) {
                        FileInfo file = new FileInfo(fileMatch.Groups["FileName"].Value);
                        // Keyed by bare file name, so a later entry with the same name in another
                        // folder replaces the earlier one, and the list shows names in sorted
                        // order.
                        serialFiles[file.Name] = file;
                    }
                }
                
                reader.Close();
                foreach (FileInfo file in serialFiles.Values) {
                    serialListBox.Items.Add(file.Name);
                }
            } catch (Exception) {
                serialListBox.BackColor = SystemColors.ControlDark;
                serialListBox.Enabled = false;
            }

        }

        private void ReadIPFiles() {
            ipFiles = new SortedList<string,FileInfo>();

            try {
                // Attempt to find the IP configuration file.
                FileInfo configFile = new FileInfo(systemRoot + "\\BSIPDRV.INI");
                if (!configFile.Exists) {
                    throw new Exception("IP configuration file does not exist.");
                }

                StreamReader reader = new StreamReader(configFile.FullName);
                string line;
                do { line = reader.ReadLine(); } while (line != null && line != "[DLM]");
                while (reader.Peek() > -1 && reader.Peek() != '[') {
                    // Same scan as ReadSerialFiles, but the entries use a "File =" key.
                    Regex fileMatcher = new Regex(@"File\s*=\s*(?<FileName>.+)");
                    Match fileMatch = fileMatcher.Match(reader.ReadLine());                  
                    if (fileMatch.Success && File.Exists(fileMatch.Groups["FileName"].Value)) {
                        FileInfo file = new FileInfo(fileMatch.Groups["FileName"].Value);
                        ipFiles[file.Name] = file;

                    }
                }
                
                reader.Close();
                foreach (FileInfo file in ipFiles.Values) {
                    ipListBox.Items.Add(file.Name);
                }
            } catch (Exception) {
                ipListBox.BackColor = SystemColors.ControlDark;
                ipListBox.Enabled = false;
            }
        }

        private void serialListBox_SelectedIndexChanged(object sender, EventArgs e) {
            if (serialListBox.SelectedIndex != -1) {
                // Deselect all other boxes. Only a selection does this, so a list cleared from
                // another box's handler leaves that box's choice alone.
                ipListBox.SelectedIndex = -1;
                customTextBox.Text = "";
                // This must come after the two lines above: clearing the other list and the text
                // runs their handlers, which set logFile to null and disable OK, and these lines
                // then restore the choice.
                logFile = serialFiles[serialListBox.SelectedItem as string];
                okButton.Enabled = true;
            } else {
                logFile = null;
                okButton.Enabled = false;
            }
        }

        private void ipListBox_SelectedIndexChanged(object sender, EventArgs e) {
            if (ipListBox.SelectedIndex != -1) {
                // Deselect all other boxes.
                serialListBox.SelectedIndex = -1;
                customTextBox.Text = "";
                // Placed after the deselect and the text clear for the same reason as in
                // serialListBox_SelectedIndexChanged.
                logFile = ipFiles[ipListBox.SelectedItem as string];
                okButton.Enabled = true;
            } else {
                logFile = null;
                okButton.Enabled = false;
            }
        }

        private void customTextBox_TextChanged(object sender, EventArgs e) {
            // Unselect selected files, unless the text was emptied by a list's handler.
            if (customTextBox.Text != "") {
                serialListBox.SelectedIndex = -1;
                ipListBox.SelectedIndex = -1;
            }

            try {
                // An empty or malformed path makes FileInfo throw, and a missing file throws on
                // purpose; both reach the catch, which clears the choice and the highlight.
                logFile = new FileInfo(customTextBox.Text);
                if (logFile.Exists) {
                    customTextBox.BackColor = SystemColors.Highlight;
                    customTextBox.ForeColor = SystemColors.HighlightText;
                    okButton.Enabled = true;
                    
                } else {
                    throw new Exception();
                }
            } catch (Exception) {
                logFile = null;
                customTextBox.BackColor = SystemColors.Window;
                customTextBox.ForeColor = SystemColors.WindowText;
                okButton.Enabled = false;
            }
        }

        private void browseButton_Click(object sender, EventArgs e) {
            openFileDialog.InitialDirectory = Environment.CurrentDirectory;
            if (openFileDialog.ShowDialog(this) == DialogResult.OK) {
                // Setting the text runs customTextBox_TextChanged, which deselects both lists and
                // validates the path before logFile is assigned here.
                customTextBox.Text = openFileDialog.FileName;
                logFile = new FileInfo(openFileDialog.FileName);
            }
        }

        private void ipListBox_MouseLeave(object sender, EventArgs e) {
            // Resetting lastIndex lets the tooltip show again for the same index when the mouse
            // next enters either list.
            lastIndex = -1;
        }

        private void serialListBox_MouseLeave(object sender, EventArgs e) {
            lastIndex = -1;
        }
        private void ipListBox_MouseMove(object sender, MouseEventArgs e) {
            // Converts the screen cursor position to list coordinates, while the serial handler
            // uses e.Location.
            int index = ipListBox.IndexFromPoint(ipListBox.PointToClient(Cursor.Position));
            if (index != -1) {
                // Skips redundant tooltip updates while the mouse stays over one item.
                if (index != lastIndex) {
                    string fileName = ipListBox.Items[index] as string;
                    fileToolTip.SetToolTip(ipListBox, ipFiles[fileName].FullName);
                    lastIndex = index;
                }
            } else {
                fileToolTip.SetToolTip(ipListBox, "");
            }
        }

        private void serialListBox_MouseMove(object sender, MouseEventArgs e) {
            int index = serialListBox.IndexFromPoint(e.Location);
            if (index != -1) {
                if (index != lastIndex) {
                    string fileName = serialListBox.Items[index] as string;
                    lastIndex = index;
                    // Pops the tooltip at the item's top-left corner for 5000 ms, instead of
                    // registering it as the IP handler does.
                    fileToolTip.Show(serialFiles[fileName].FullName, serialListBox, serialListBox.GetItemRectangle(index).Location, 5000);
                }
            } else {
                fileToolTip.Hide(serialListBox);
            }
        }



        private FileInfo logFile;
        /// <summary>
        /// Maps each displayed name back to its FileInfo for selection and tooltip lookups.
        /// </summary>
        private SortedList<string, FileInfo> serialFiles, ipFiles;
        private readonly string systemRoot;
        private int lastIndex;
    }
}
