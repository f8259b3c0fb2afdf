/*
 * Edits application settings on four tabs, working on a Settings object passed in by the caller.
 * Each text setting gets a TextBox, registered in _boxes under its SettingOptions key and filled
 * from the settings; the proxy switch, the proxy protocol and the About-box switch use a checkbox
 * or combo instead. OK checks the numeric boxes, copies every box and control back into the
 * settings, saves them and closes with DialogResult.OK, while Cancel writes nothing.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Starksoft.FreeFTP
{
    public class SettingsForm : Form
    {
        /// <summary>
        /// The caller's own object, so on OK the caller sees the new values without reloading.
        /// </summary>
        private Settings _settings;
        private TabControl _tcSettings;
        private TabPage _tpOpenPgp;
        private CheckBox _cbProxyEnabled;
        private ComboBox _cbProxyProtocol;
        private CheckBox _cbSplashScreen;
        /// <summary>
        /// Filled by AddBox; btnOk_Click writes every entry back, so a setting added through AddBox
        /// is saved with no other change.
        /// </summary>
        private Dictionary<SettingOptions, TextBox> _boxes = new Dictionary<SettingOptions, TextBox>();
        /// <summary>
        /// Each entry must also be a key in _boxes, or the lookup in btnOk_Click throws
        /// KeyNotFoundException; all seven are added through AddBox.
        /// </summary>
        private SettingOptions[] _numeric = { SettingOptions.ProxyPort, SettingOptions.ActivePortRangeMin, SettingOptions.ActivePortRangeMax,
            SettingOptions.TcpTimeout, SettingOptions.TcpBufferSize, SettingOptions.TransferTimeout, SettingOptions.CommandTimeout };

        public SettingsForm(Settings settings)
        {
            _settings = settings;
            Text = "Settings";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(420, 270);

            _tcSettings = new TabControl { Location = new Point(8, 8), Size = new Size(404, 220) };
            TabPage proxy = AddPage("Proxy");
            _cbProxyEnabled = AddRow(proxy, "", new CheckBox { Text = "Connect through a proxy", AutoSize = true }, 0);
            // Only "true", in any case, checks the box.
            _cbProxyEnabled.Checked = settings[SettingOptions.ProxyEnabled].ToLower() == "true";
            // the protocol names are the ones MainForm.InitializeFtpClient switches on
            _cbProxyProtocol = AddRow(proxy, "Protocol:", new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList }, 1);
            _cbProxyProtocol.Items.AddRange(new object[] { "socks4", "socks4a", "socks5", "http" });
            // A stored value that is not among the four leaves nothing selected, and OK then
            // writes an empty protocol.
            _cbProxyProtocol.SelectedItem = settings[SettingOptions.ProxyProtocol];
            AddBox(proxy, "Host:", SettingOptions.ProxyHost, 2);
            AddBox(proxy, "Port:", SettingOptions.ProxyPort, 3);
            AddBox(proxy, "User name:", SettingOptions.ProxyUserName, 4);
            // AddBox returns the box, so masking can be turned on for password fields.
            AddBox(proxy, "Password:", SettingOptions.ProxyPassword, 5).UseSystemPasswordChar = true;

            TabPage connection = AddPage("Connection");
            AddBox(connection, "Active port range min:", SettingOptions.ActivePortRangeMin, 0);
            AddBox(connection, "Active port range max:", SettingOptions.ActivePortRangeMax, 1);
            AddBox(connection, "TCP timeout:", SettingOptions.TcpTimeout, 2);
            AddBox(connection, "TCP buffer size:", SettingOptions.TcpBufferSize, 3);
            AddBox(connection, "Transfer timeout:", SettingOptions.TransferTimeout, 4);
            AddBox(connection, "Command timeout:", SettingOptions.CommandTimeout, 5);

            TabPage general = AddPage("General");
            _cbSplashScreen = AddRow(general, "", new CheckBox { Text = "Show the About box at start", AutoSize = true }, 0);
            // an empty setting shows the About box, as MainForm reads it
            _cbSplashScreen.Checked = settings[SettingOptions.SplashScreen].ToLower() != "false";

            _tpOpenPgp = AddPage("OpenPGP");
            AddBox(_tpOpenPgp, "gpg program path:", SettingOptions.GnuPGBinaryPath, 0);
            AddBox(_tpOpenPgp, "Home folder:", SettingOptions.GnuPGHomePath, 1);
            AddBox(_tpOpenPgp, "Recipient:", SettingOptions.GnuPGRecipient, 2);
            AddBox(_tpOpenPgp, "Passphrase:", SettingOptions.GnuPGPassphrase, 3).UseSystemPasswordChar = true;

            Button ok = new Button { Text = "OK", Location = new Point(256, 238) };
            ok.Click += new EventHandler(btnOk_Click);
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(337, 238) };
            Controls.AddRange(new Control[] { _tcSettings, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>
        /// Set before ShowDialog to open the dialog on its OpenPGP page.
        /// </summary>
        public bool ShowOpenPgpPage
        {
            get { return _tcSettings.SelectedTab == _tpOpenPgp; }
            // False selects the first page (Proxy) rather than leaving the current one; true
            // selects index 3, the OpenPGP page.
            set { _tcSettings.SelectedIndex = value ? _tcSettings.TabPages.IndexOf(_tpOpenPgp) : 0; }
        }

        private TabPage AddPage(string text)
        {
            TabPage page = new TabPage(text);
            _tcSettings.TabPages.Add(page);
            return page;
        }

        /// <summary>
        /// Prefills the box from the setting and registers it, so OK saves it and checks it if it
        /// is numeric.
        /// </summary>
        private TextBox AddBox(TabPage page, string label, SettingOptions option, int row)
        {
            TextBox box = AddRow(page, label, new TextBox { Text = _settings[option] }, row);
            _boxes.Add(option, box);
            return box;
        }

        /// <summary>
        /// Rows are 28 pixels apart with each label 3 pixels lower; row 5, the last one used, puts
        /// the label at y 157 and the control at y 154.
        /// </summary>
        private static T AddRow<T>(Control parent, string label, T control, int row) where T : Control
        {
            parent.Controls.Add(new Label { Text = label, AutoSize = true, Location = new Point(10, 17 + row * 28) });
            control.Location = new Point(160, 14 + row * 28);
            control.Width = 220;
            parent.Controls.Add(control);
            return control;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // nothing is written unless every numeric value reads as a number
            foreach (SettingOptions option in _numeric)
            {
                TextBox box = _boxes[option];
                Int32 number;
                // An empty box passes, "30" passes, while "30s" and "99999999999" (larger than
                // Int32) are refused.
                if (box.Text.Length > 0 && !Int32.TryParse(box.Text, out number))
                {
                    MessageBox.Show(this, String.Format("'{0}' is not a number.", box.Text), Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    // The cast holds because AddRow put the box directly on its TabPage; switching
                    // to that tab makes the box visible before Focus.
                    _tcSettings.SelectedTab = (TabPage)box.Parent;
                    box.Focus();
                    return;
                }
            }

            foreach (KeyValuePair<SettingOptions, TextBox> pair in _boxes)
            {
                _settings[pair.Key] = pair.Value.Text;
            }
            // Stored as lowercase "true" or "false", the form the constructor reads back.
            _settings[SettingOptions.ProxyEnabled] = _cbProxyEnabled.Checked.ToString().ToLower();
            _settings[SettingOptions.ProxyProtocol] = _cbProxyProtocol.Text;
            // Unchecked writes "false", the only value the constructor treats as off.
            _settings[SettingOptions.SplashScreen] = _cbSplashScreen.Checked.ToString().ToLower();
            _settings.Save();
            // Setting DialogResult closes the modal dialog with OK.
            DialogResult = DialogResult.OK;
        }
    }
}
