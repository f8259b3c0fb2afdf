/*
 * Tests the profile form, the settings form and the new-host path. Each test sets Ui.OnModal to
 * fill in and close the dialog that a menu or Connect handler opens, then checks the result
 * through a real connection, the settings file reloaded from disk, or the boxes Ui recorded. Click
 * finds a button among a form's direct controls by its text.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Windows.Forms;
using Starksoft.FreeFTP;
using Xunit;

namespace FreeFTP.Tests
{
    public class DialogTests
    {
        static void Click(Form form, string button)
        {
            // Single throws when no button, or more than one, carries that text.
            form.Controls.OfType<Button>().Single(b => b.Text == button).PerformClick();
        }

        [Fact]
        public void PortSavedInProfileFormIsThePortTheNextConnectionUses()
        {
            using (FtpServer server = new FtpServer())
            {
                MainForm f = Ui.Show(s => { Profile p = server.Profile(); p.Port = "1"; s.Profiles.Add(p); });
                // The harness timer runs this while the profiles dialog is modal, so the Invoke
                // below returns only after Close.
                Ui.OnModal = m =>
                {
                    Ui.Field<TextBox>(m, "_tbPort").Text = server.Port.ToString();
                    Click(m, "Save");
                    Click(m, "Close");
                };
                Ui.Invoke(f, "tsmiSettingsServerProfiles_Click");

                // port 1 refuses; the listing shows only when the connection used the saved port
                Ui.Connect(f, server);
            }
        }

        [Fact]
        public void NewHostLogsInWithTheTypedUserAndPasswordThroughItsProfileForm()
        {
            using (FtpServer server = new FtpServer())
            {
                File.WriteAllText(Path.Combine(server.Root, "a.txt"), "hello");
                MainForm f = Ui.Show();
                ToolStripComboBox site = Ui.Field<ToolStripComboBox>(f, "tscbProfiles");
                // the new profile deleted in its dialog: the typed host is still tried, on the default port
                Ui.OnModal = m => { Ui.OnModal = null; Click(m, "Delete"); Click(m, "Close"); };
                site.Text = "127.0.0.1";
                Ui.Invoke(f, "tsbtnConnect_Click");
                Ui.PumpUntil(() => Ui.Field<ToolStripStatusLabel>(f, "tslStatus").Text == "Error", "the default port to refuse");
                // Deleting in the dialog keeps the new host out of the saved profiles.
                Assert.Empty(Ui.Field<Settings>(f, "_settings").Profiles.Values);

                Ui.OnModal = m =>
                {
                    Ui.Field<TextBox>(m, "_tbName").Text = server.Name;
                    Ui.Field<TextBox>(m, "_tbPort").Text = server.Port.ToString();
                    // Name and port come from this form; user and password come from the toolbar
                    // boxes set below.
                    Click(m, "Connect");
                };
                site.Text = "127.0.0.1";
                Ui.Field<ToolStripTextBox>(f, "tstbUserName").Text = server.User;
                Ui.Field<ToolStripTextBox>(f, "tstbPassword").Text = server.Password;
                // the box loses its focus to the profile form, as when the user clicks Connect
                site.Focus();

                Ui.Invoke(f, "tsbtnConnect_Click");

                Remote.WaitFor(f, "a.txt");
                // The single remote root carries the name typed in the profile form, not the host.
                Assert.Equal(server.Name, Ui.Field<TreeView>(f, "tvRemote").Nodes.Cast<TreeNode>().Single().Text);
            }
        }

        [Fact]
        public void ProxySavedInSettingsFormCarriesTheNextConnection()
        {
            using (FtpServer server = new FtpServer())
            {
                // Binding to port 0 lets the system pick a free port; stopping the listener frees
                // it for the proxy.
                TcpListener free = new TcpListener(IPAddress.Loopback, 0);
                free.Start();
                int port = ((IPEndPoint)free.LocalEndpoint).Port;
                free.Stop();
                StringBuilder log = new StringBuilder();
                Process proxy = Process.Start(new ProcessStartInfo("microsocks", "-i 127.0.0.1 -p " + port) { UseShellExecute = false, RedirectStandardError = true });
                // Stderr lines arrive on another thread, so the log is locked both here and where
                // it is read.
                proxy.ErrorDataReceived += (o, e) => { lock (log) log.AppendLine(e.Data); };
                proxy.BeginErrorReadLine();
                try
                {
                    MainForm f = Ui.Show(s => s.Profiles.Add(server.Profile()));
                    Ui.OnModal = m =>
                    {
                        Ui.Field<CheckBox>(m, "_cbProxyEnabled").Checked = true;
                        Ui.Field<ComboBox>(m, "_cbProxyProtocol").SelectedItem = "socks5";
                        Dictionary<SettingOptions, TextBox> boxes = Ui.Field<Dictionary<SettingOptions, TextBox>>(m, "_boxes");
                        boxes[SettingOptions.ProxyHost].Text = "127.0.0.1";
                        boxes[SettingOptions.ProxyPort].Text = port.ToString();
                        Click(m, "OK");
                    };
                    Ui.Invoke(f, "tsmiSettingsApplication_Click");
                    // A fresh Settings read from disk shows that OK saved the choice, not just
                    // kept it in memory.
                    Settings saved = new Settings();
                    saved.Load();
                    Assert.Equal("socks5", saved[SettingOptions.ProxyProtocol]);

                    Ui.Connect(f, server);
                    // The proxy's own log shows it reached the FTP server's port, so the
                    // connection went through it.
                    lock (log) Assert.Contains("connected to 127.0.0.1:" + server.Port, log.ToString());
                }
                finally
                {
                    // Kill runs in finally so the proxy process never outlives a failing test.
                    proxy.Kill();
                    proxy.WaitForExit();
                }
            }
        }

        [Fact]
        public void NonNumericPortIsRefused()
        {
            MainForm f = Ui.Show(s => s.Profiles.Add(new Profile { Name = "site", Host = "127.0.0.1", Port = "21" }));
            ProfileForm dialog = null;
            Ui.OnModal = m =>
            {
                // CloseModals lists the ProfileForm again on each tick while it stays open, so the
                // dialog == null check acts on it only once; any other modal form gets OK.
                if (!(m is ProfileForm))
                {
                    m.DialogResult = DialogResult.OK; // the refusal's message box
                }
                else if (dialog == null)
                {
                    dialog = (ProfileForm)m;
                    Ui.Field<TextBox>(m, "_tbPort").Text = "21a";
                    // Save's message box is modal, so the clicks run after this timer tick
                    m.BeginInvoke((MethodInvoker)(() => { Click(m, "Save"); Click(m, "Close"); }));
                }
            };
            Ui.Invoke(f, "tsmiSettingsServerProfiles_Click");

            // The refusal box, the unchanged IsUpdated flag and the port still stored as 21
            // together show the bad text was never saved.
            Assert.Contains(Ui.Boxes, b => b.Contains("'21a' is not a number"));
            Assert.False(dialog.IsUpdated);
            Settings saved = new Settings();
            saved.Load();
            Assert.Equal("21", saved.Profiles["site"].Port);
        }
    }
}
