using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Jalberel.Bsap.DlmMonitor;
using Jalberel.Bsap.DlmMonitor.Properties;
using Xunit;
using static Jalberel.Bsap.Tests.TestLog;
using MainWindow = Jalberel.Bsap.DlmMonitor.DlmMonitor;

namespace Jalberel.Bsap.Tests
{
    public class MonitorTests : IDisposable
    {
        private const string SerialLog = "Mon Dec 14 10:11:10 2026: 8 chars Write\n10 02 01 06 85 00 10 03 \n"
            + "Mon Dec 14 10:11:10 2026: 10 chars Read\n10 02 00 06 87 01 04 00 10 03 \n";

        public MonitorTests()
        {
            // Settings.Default is shared by every test and the restarted window in the filter
            // test, so each test starts from the defaults and leaves them behind.
            Settings.Default.Reset();
        }

        public void Dispose()
        {
            Settings.Default.Reset();
        }

        private static T Find<T>(Control parent, string name) where T : Control
        {
            // This searches all nested controls and throws if no control has the name.
            return (T)parent.Controls.Find(name, true)[0];
        }

        private static string Status(MainWindow monitor)
        {
            return Find<StatusStrip>(monitor, "statusStrip").Items["statusLabel"].Text;
        }

        private static void RunMessageLoop(double seconds)
        {
            // This pumps the message loop on the test thread so the monitor's refresh timer can
            // fire between assertions.
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (DateTime.Now < end)
            {
                Application.DoEvents();
            }
        }

        [Fact]
        public void LoadDialogListsTheLogsOfTheIniFilesAndAcceptsOnlyExistingFiles()
        {
            string root = Path.Combine(Path.GetTempPath(), "bsap-root-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(root);
            string log = Path.Combine(root, "COM1.dlm");
            File.WriteAllText(log, SerialLog);
            // Only the existing [DLM] entry should be listed: COM2 names a file that is never
            // written and COM3 sits in another section.
            File.WriteAllText(Path.Combine(root, "BSBSAP.INI"), "; test\n[DLM]\nCOM1=" + log + "\nCOM2=" + Path.Combine(root, "gone.dlm") + "\n[NEXT]\nCOM3=" + log + "\n");
            // The dialog finds the INI files under SystemRoot, so pointing it at the temp folder
            // controls what it lists; the finally block restores the old value even when an
            // assertion fails.
            string systemRoot = Environment.GetEnvironmentVariable("SystemRoot");
            Environment.SetEnvironmentVariable("SystemRoot", root);
            try
            {
                using (LoadFileForm form = new LoadFileForm())
                {
                    ListBox serialList = Find<ListBox>(form, "serialListBox");
                    Button ok = Find<Button>(form, "okButton");
                    Assert.Equal("COM1.dlm", Assert.Single(serialList.Items));
                    // No BSIPDRV.INI exists yet, so the IP list stays disabled.
                    Assert.False(Find<ListBox>(form, "ipListBox").Enabled);
                    Assert.False(ok.Enabled);

                    serialList.SelectedIndex = 0;
                    Assert.True(ok.Enabled);
                    Assert.Equal(log, form.LogFile.FullName);

                    TextBox custom = Find<TextBox>(form, "customTextBox");
                    // A path to a missing file must disable OK, clear LogFile and drop the list
                    // selection.
                    custom.Text = Path.Combine(root, "gone.dlm");
                    Assert.False(ok.Enabled);
                    Assert.Null(form.LogFile);
                    Assert.Equal(-1, serialList.SelectedIndex);
                    custom.Text = log;
                    Assert.True(ok.Enabled);

                    // Choosing in one box clears the others without undoing the choice.
                    serialList.SelectedIndex = 0;
                    Assert.Equal("", custom.Text);
                    Assert.Equal(log, form.LogFile?.FullName);
                    custom.Text = log;
                    Assert.Equal(log, custom.Text);
                    Assert.Equal(-1, serialList.SelectedIndex);
                    Assert.True(ok.Enabled);
                }

                // With an IP INI present, choosing in either list must clear the other.
                File.WriteAllText(Path.Combine(root, "BSIPDRV.INI"), "[DLM]\nFile=" + log + "\n");
                using (LoadFileForm form = new LoadFileForm())
                {
                    ListBox serialList = Find<ListBox>(form, "serialListBox");
                    ListBox ipList = Find<ListBox>(form, "ipListBox");
                    serialList.SelectedIndex = 0;
                    ipList.SelectedIndex = 0;
                    Assert.Equal(-1, serialList.SelectedIndex);
                    Assert.Equal(0, ipList.SelectedIndex);
                    Assert.True(Find<Button>(form, "okButton").Enabled);
                    serialList.SelectedIndex = 0;
                    Assert.Equal(-1, ipList.SelectedIndex);
                    Assert.Equal(log, form.LogFile?.FullName);
                }
            }
            finally
            {
                Environment.SetEnvironmentVariable("SystemRoot", systemRoot);
                Directory.Delete(root, true);
            }
        }

        [Fact]
        public void SettingsDialogSavesItsValuesAndItsDefaultButtonResetsThem()
        {
            using (SettingsForm form = new SettingsForm())
            {
                form.Show();
                Find<Label>(form, "requestsLabel").BackColor = Color.Navy;
                Find<NumericUpDown>(form, "refreshRateControl").Value = 2.5m;
                Find<NumericUpDown>(form, "maxDisplayedMessagesControl").Value = 100;
                Find<NumericUpDown>(form, "maxReadMessagesControl").Value = 200;
                Find<CheckBox>(form, "groupByPacketCheck").Checked = true;
                Find<Button>(form, "okButton").PerformClick();
            }
            Assert.Equal(Color.Navy, Settings.Default.RequestsColor);
            // The dialog takes seconds and stores milliseconds: 2.5 becomes 2500.
            Assert.Equal(2500, Settings.Default.RefreshRate);
            Assert.Equal(100, Settings.Default.MaxDisplayedMessages);
            Assert.Equal(200, Settings.Default.MaxReadMessages);
            Assert.True(Settings.Default.GroupByPacket);

            using (SettingsForm form = new SettingsForm())
            {
                form.Show();
                Assert.Equal(2.5m, Find<NumericUpDown>(form, "refreshRateControl").Value);
                // The default button resets the settings and closes the dialog with OK.
                Find<Button>(form, "defaultButton").PerformClick();
                Assert.Equal(DialogResult.OK, form.DialogResult);
            }
            Assert.Equal(1000, Settings.Default.RefreshRate);
            Assert.False(Settings.Default.GroupByPacket);
        }

        [Fact]
        public void MonitorListsALogInRowsColouredByDirection()
        {
            Settings.Default.RequestsColor = Color.Navy;
            // Only the first of the two messages is read, and the status must say the log holds
            // more.
            Settings.Default.MaxReadMessages = 1;
            string path = Write(SerialLog);
            using (MainWindow monitor = new MainWindow())
            {
                monitor.Show();
                monitor.LoadLogFile(new FileInfo(path));
                ListView rows = Find<ListView>(monitor, "messageList");
                ListViewItem poll = (ListViewItem)Assert.Single(rows.Items);
                Assert.Equal("POLL", poll.SubItems[4].Text);
                Assert.Equal(Color.Navy, poll.BackColor);
                Assert.Equal(Color.White, poll.ForeColor);
                Assert.Equal("Serial No.", rows.Columns[2].Text);
                Assert.Equal("1 messages read. The log holds more messages.", Status(monitor));

                Settings.Default.MaxReadMessages = 10;
                monitor.LoadLogFile(new FileInfo(path));
                ListViewItem ack = rows.Items[1];
                Assert.Equal(Settings.Default.ResponsesColor, ack.BackColor);
                Assert.Equal(Color.Black, ack.ForeColor);

                // Selecting a row shows its fields; selecting a field shows its bytes and help.
                ack.Selected = true;
                ListView fields = Find<ListView>(monitor, "fieldList");
                Assert.Equal("Local Address", fields.Items[0].Text);
                // The node status byte is the second-to-last field of this message.
                ListViewItem status = fields.Items[fields.Items.Count - 2];
                Assert.Equal("Node Status Byte", status.Text);
                status.Selected = true;
                string help = Find<TextBox>(monitor, "helpTextBox").Text;
                Assert.StartsWith("04 ", help);
                Assert.Contains("> 2 - Slave has more data to send", help);
            }
            File.Delete(path);
        }

        [Fact]
        public void MonitorShowsWhyAMessageOrALogCannotBeRead()
        {
            // A 100 ms refresh makes several refreshes happen within the half-second loop below.
            Settings.Default.RefreshRate = 100;
            string path = Write(Serial("Write", "10 02 01 07 88 01 00 00 00 0E 0D EA 07 0A 0B 0C 01 10 03"));
            using (MainWindow monitor = new MainWindow())
            {
                monitor.Show();
                monitor.LoadLogFile(new FileInfo(path));
                Find<ListView>(monitor, "messageList").Items[0].Selected = true;
                Assert.StartsWith("The content of this message was unable to be parsed.", Find<TextBox>(monitor, "helpTextBox").Text);

                // Text that is not in the log format stops the parsing and sets the status
                // message.
                File.WriteAllText(path, "just some text\n");
                monitor.LoadLogFile(new FileInfo(path));
                Assert.StartsWith("The selected log file cannot be parsed any further.", Status(monitor));

                // A refresh that reads nothing new leaves the error in the status bar.
                RunMessageLoop(0.5);
                Assert.StartsWith("The selected log file cannot be parsed any further.", Status(monitor));
            }
            File.Delete(path);
        }

        [Fact]
        public void MonitorPicksUpLinesAppendedToTheLog()
        {
            Settings.Default.RefreshRate = 100;
            string path = Write(SerialLog);
            using (MainWindow monitor = new MainWindow())
            {
                monitor.LoadLogFile(new FileInfo(path));
                ListView rows = Find<ListView>(monitor, "messageList");
                File.AppendAllText(path, Serial("Write", "10 02 01 07 85 00 10 03"));
                // Wait up to ten seconds for a refresh to pick up the appended message; the loop
                // stops as soon as it is listed.
                DateTime end = DateTime.Now.AddSeconds(10);
                while (rows.Items.Count < 3 && DateTime.Now < end)
                {
                    Application.DoEvents();
                }
                Assert.Equal(3, rows.Items.Count);
                Assert.Equal("07 ", rows.Items[2].SubItems[2].Text);
                Assert.Equal("3 messages read.", Status(monitor));
            }
            File.Delete(path);
        }

        [Fact]
        public void MonitorGroupsAnIPLogByPacket()
        {
            Settings.Default.GroupByPacket = true;
            Settings.Default.RefreshRate = 100;
            // Both requests share the first packet and the response has its own, which gives
            // exactly two groups.
            string path = Write(Packet(true, 101, 55, Request("02 00 00 00 01 01 20"), Request("02 00 00 00 01 02 20")) + Packet(false, 56, 101, Response("00 01 80")));
            using (MainWindow monitor = new MainWindow())
            {
                monitor.LoadLogFile(new FileInfo(path));
                ListView rows = Find<ListView>(monitor, "messageList");
                Assert.Equal("Seq. No.", rows.Columns[2].Text);
                Assert.Equal("ACK No.", rows.Columns[3].Text);
                Assert.Equal(2, rows.Groups.Count);
                Assert.Same(rows.Items[0].Group, rows.Items[1].Group);
                Assert.NotSame(rows.Items[1].Group, rows.Items[2].Group);

                // A refresh that finds no new lines keeps the log an IP log for the next listing.
                RunMessageLoop(0.5);
                // The columns and groups show the log is still handled as an IP log after
                // refreshes that found nothing new.
                monitor.ApplySettings();
                Assert.Equal("Seq. No.", rows.Columns[2].Text);
                Assert.Equal(2, rows.Groups.Count);
            }
            File.Delete(path);
        }

        [Fact]
        public void FilterHidesATypeAndIsRestoredOrResetWithTheSettings()
        {
            Settings.Default.SaveFilters = true;
            Settings.Default.MaxDisplayedMessages = 2;
            // The middle packet carries no message and is listed as an empty packet, so it stays
            // when the read type is hidden.
            string path = Write(Packet(true, 101, 55, Request("02 00 00 00 01 01 20")) + Packet(true, 102, 55) + Packet(false, 56, 101, Response("00 01 80")));
            using (MainWindow monitor = new MainWindow())
            {
                monitor.LoadLogFile(new FileInfo(path));
                ListView rows = Find<ListView>(monitor, "messageList");
                CheckedListBox filter = Find<CheckedListBox>(monitor, "filterList");
                // The index is looked up by text so the test does not depend on the order of the
                // filter entries.
                int index = filter.Items.IndexOf(filter.Items.Cast<object>().First(t => t.ToString() == "RDB | READ LOGICAL BY ADDRESS"));
                filter.SetItemChecked(index, false);
                Assert.Equal("(EMPTY PACKET)", ((ListViewItem)Assert.Single(rows.Items)).SubItems[4].Text);

                // With SaveFilters on, a new window must come up with the same unchecked type.
                using (MainWindow restarted = new MainWindow())
                {
                    Assert.False(Find<CheckedListBox>(restarted, "filterList").GetItemChecked(index));
                }

                // Only the newest messages that pass are listed.
                filter.SetItemChecked(index, true);
                // All three messages pass once the type is checked again, but the limit of two
                // keeps only the newest, so the empty packet comes first.
                Assert.Equal(2, rows.Items.Count);
                Assert.Equal("(EMPTY PACKET)", rows.Items[0].SubItems[4].Text);
                filter.SetItemChecked(index, false);
                // Reset turns SaveFilters off and restores the default limit, so ApplySettings
                // must re-check every type and list all three messages.
                Settings.Default.Reset();
                monitor.ApplySettings();
                Assert.Equal(filter.Items.Count, filter.CheckedItems.Count);
                Assert.Equal(3, rows.Items.Count);
            }
            File.Delete(path);
        }
    }
}
