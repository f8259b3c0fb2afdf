/*
 * Edits the saved FTP profiles in a dialog: a list of names on the left and one field per Profile
 * value on the right. OnLoad fills the list and selects SelectedProfileName or the first entry;
 * selecting a name shows that very Profile object in the fields. Save checks the fields, copies
 * them back into the same object, re-keys it if renamed, writes the dialog's own Settings and
 * refills the list. Changes are reported through IsUpdated, and with ShowConnectView set, Connect
 * saves and closes with DialogResult.OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Starksoft.Net.Ftp;

namespace Starksoft.FreeFTP
{
    public class ProfileForm : Form
    {
        private Settings _settings;
        /// <summary>
        /// The profile the fields show: either an object held in _settings.Profiles, or a new one
        /// from New or from an empty list, which SaveProfile adds under its name.
        /// </summary>
        private Profile _profile;
        private ListBox _lbProfiles;
        private TextBox _tbName, _tbHost, _tbPort, _tbUserName, _tbPassword, _tbRemoteDirectory, _tbLocalDirectory, _tbMaxDownloadSpeed, _tbMaxUploadSpeed;
        private ComboBox _cbTransferMode, _cbFileTransferType, _cbFileIntegrity;
        private CheckBox _cbSsl, _cbCompression;
        private Button _btnConnect;

        public ProfileForm()
        {
            // the dialog works on its own copy of the settings; MainForm reloads its copy when IsUpdated
            _settings = new Settings();
            _settings.Load();

            Text = "FTP Profiles";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(560, 420);

            _lbProfiles = new ListBox { Location = new Point(10, 10), Size = new Size(160, 340) };
            _lbProfiles.SelectedIndexChanged += new EventHandler(lbProfiles_SelectedIndexChanged);
            _tbName = AddRow("Name:", new TextBox(), 0);
            _tbHost = AddRow("Host:", new TextBox(), 1);
            _tbPort = AddRow("Port:", new TextBox(), 2);
            _tbUserName = AddRow("User name:", new TextBox(), 3);
            _tbPassword = AddRow("Password:", new TextBox { UseSystemPasswordChar = true }, 4);
            _tbRemoteDirectory = AddRow("Remote folder:", new TextBox(), 5);
            _tbLocalDirectory = AddRow("Local folder:", new TextBox(), 6);
            _cbTransferMode = AddRow("Data connection:", new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList }, 7);
            _cbTransferMode.Items.AddRange(new object[] { "Active", "Passive" });
            _cbFileTransferType = AddRow("Transfer type:", new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList }, 8);
            _cbFileTransferType.Items.AddRange(new object[] { "ASCII", "Binary" });
            _cbSsl = AddRow("", new CheckBox { Text = "SSL (explicit FTPS)" }, 9);
            _cbCompression = AddRow("", new CheckBox { Text = "Compression" }, 10);
            _tbMaxDownloadSpeed = AddRow("Max download KB/s:", new TextBox(), 11);
            _tbMaxUploadSpeed = AddRow("Max upload KB/s:", new TextBox(), 12);
            // empty means no check; otherwise the HashingFunction name MainForm parses
            _cbFileIntegrity = AddRow("File integrity check:", new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList }, 13);
            _cbFileIntegrity.Items.Add(String.Empty);
            _cbFileIntegrity.Items.AddRange(Enum.GetNames(typeof(HashingFunction)));

            AddButton("New", 10, 360, btnNew_Click);
            AddButton("Delete", 95, 360, btnDelete_Click);
            AddButton("Save", 310, 388, btnSave_Click);
            _btnConnect = AddButton("Connect", 390, 388, btnConnect_Click);
            _btnConnect.Visible = false;
            Button btnClose = AddButton("Close", 470, 388, null);
            btnClose.DialogResult = DialogResult.Cancel;
            Controls.Add(_lbProfiles);
            CancelButton = btnClose;
        }

        /// <summary>
        /// The profile shown first; after the dialog, the saved profile shown last.
        /// </summary>
        public string SelectedProfileName { get; set; }

        /// <summary>
        /// True once a profile has been saved or deleted.
        /// </summary>
        public bool IsUpdated { get; private set; }

        /// <summary>
        /// Shows the Connect button, which saves and closes the dialog.
        /// </summary>
        public bool ShowConnectView
        {
            get { return _btnConnect.Visible; }
            set { _btnConnect.Visible = value; }
        }

        /// <summary>
        /// The list is filled here rather than in the constructor, so a SelectedProfileName set
        /// between construction and ShowDialog picks the first selection.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            LoadList();
        }

        /// <summary>
        /// Rows are 26 pixels apart, and each label sits 3 pixels below its control; for example,
        /// row 2 puts the label at y 65 and the control at y 62. The control comes back with its
        /// own type, so the caller can keep it as a field.
        /// </summary>
        private T AddRow<T>(string label, T control, int row) where T : Control
        {
            Controls.Add(new Label { Text = label, AutoSize = true, Location = new Point(185, 13 + row * 26) });
            control.Location = new Point(320, 10 + row * 26);
            control.Width = 230;
            Controls.Add(control);
            return control;
        }

        /// <summary>
        /// Close passes a null handler, and adding null leaves no handler at all, so that button
        /// works through its DialogResult alone.
        /// </summary>
        private Button AddButton(string text, int x, int y, EventHandler click)
        {
            Button button = new Button { Text = text, Location = new Point(x, y) };
            button.Click += click;
            Controls.Add(button);
            return button;
        }

        /// <summary>
        /// Selecting an item raises SelectedIndexChanged, which shows that profile; blank fields
        /// are shown directly only when there are no profiles at all.
        /// </summary>
        private void LoadList()
        {
            _lbProfiles.Items.Clear();
            foreach (Profile p in _settings.Profiles.Values)
            {
                _lbProfiles.Items.Add(p.Name);
            }

            // A name that is no longer in the list, such as one just deleted, falls back to the
            // first entry.
            if (SelectedProfileName != null && _lbProfiles.Items.Contains(SelectedProfileName))
            {
                _lbProfiles.SelectedItem = SelectedProfileName;
            }
            else if (_lbProfiles.Items.Count > 0)
            {
                _lbProfiles.SelectedIndex = 0;
            }
            else
            {
                ShowProfile(new Profile());
            }
        }

        private void ShowProfile(Profile p)
        {
            // The stored object itself becomes _profile, not a copy, so SaveProfile edits it in
            // place.
            _profile = p;
            _tbName.Text = p.Name;
            _tbHost.Text = p.Host;
            _tbPort.Text = p.Port;
            _tbUserName.Text = p.UserName;
            _tbPassword.Text = p.Password;
            _tbRemoteDirectory.Text = p.RemoteDirectory;
            _tbLocalDirectory.Text = p.LocalDirectory;
            // passive unless "0" (active), as MainForm reads it; binary unless "0" (ASCII)
            _cbTransferMode.SelectedIndex = p.TransferMode == "0" ? 0 : 1;
            _cbFileTransferType.SelectedIndex = p.FileTransferType == "0" ? 0 : 1;
            // The value is matched ignoring case, so "True" and the "true" that SaveProfile writes
            // both check the box, and an empty value leaves it clear.
            _cbSsl.Checked = p.Ssl.ToLower() == "true";
            _cbCompression.Checked = p.Compression.ToLower() == "true";
            _tbMaxDownloadSpeed.Text = p.MaxDownloadSpeed;
            _tbMaxUploadSpeed.Text = p.MaxUploadSpeed;
            // An empty value matches the blank first item.
            _cbFileIntegrity.SelectedItem = p.FileIntegrity;
        }

        /// <summary>
        /// Every check runs before any field is copied, so a refused save changes neither the
        /// profile nor the settings, and the method returns false.
        /// </summary>
        private bool SaveProfile()
        {
            Int32 number;
            // For example, port "21" passes while "" and "abc" are refused; an empty speed passes
            // and "fast" is refused.
            foreach (TextBox box in new TextBox[] { _tbPort, _tbMaxDownloadSpeed, _tbMaxUploadSpeed })
            {
                // MainForm parses these as numbers when it connects; the port must be given
                if ((box == _tbPort || box.Text.Length > 0) && !Int32.TryParse(box.Text, out number))
                {
                    return Refuse(box, String.Format("'{0}' is not a number.", box.Text));
                }
            }
            if (_tbName.Text.Length == 0)
            {
                return Refuse(_tbName, "The profile needs a name.");
            }
            // The duplicate check runs only when the name changes, so re-saving a profile does not
            // collide with itself. The dictionary's default comparer is case-sensitive, so "Site"
            // and "site" can both exist.
            if (_tbName.Text != _profile.Name && _settings.Profiles.ContainsKey(_tbName.Text))
            {
                return Refuse(_tbName, String.Format("A profile named '{0}' already exists.", _tbName.Text));
            }

            // the collection is keyed by name, so a renamed or new profile is added again under its new name
            string oldName = _profile.Name;
            _profile.Name = _tbName.Text;
            _profile.Host = _tbHost.Text;
            _profile.Port = _tbPort.Text;
            _profile.UserName = _tbUserName.Text;
            _profile.Password = _tbPassword.Text;
            _profile.RemoteDirectory = _tbRemoteDirectory.Text;
            _profile.LocalDirectory = _tbLocalDirectory.Text;
            // The selected index is stored as "0" or "1", which ShowProfile maps back.
            _profile.TransferMode = _cbTransferMode.SelectedIndex.ToString();
            _profile.FileTransferType = _cbFileTransferType.SelectedIndex.ToString();
            _profile.Ssl = _cbSsl.Checked.ToString().ToLower();
            _profile.Compression = _cbCompression.Checked.ToString().ToLower();
            _profile.MaxDownloadSpeed = _tbMaxDownloadSpeed.Text;
            _profile.MaxUploadSpeed = _tbMaxUploadSpeed.Text;
            // For a drop-down list, Text is the selected item, so the blank item stores an empty
            // value.
            _profile.FileIntegrity = _cbFileIntegrity.Text;
            // Renaming "A" to "B" removes the key "A" and adds the same object under "B"; an
            // unchanged name needs nothing here, because the object in the dictionary was already
            // edited.
            if (oldName != _profile.Name)
            {
                _settings.Profiles.Remove(oldName);
                _settings.Profiles.Add(_profile);
            }

            _settings.Save();
            IsUpdated = true;
            // Set before LoadList, so the refilled list reselects the saved profile and the fields
            // show the stored object.
            SelectedProfileName = _profile.Name;
            LoadList();
            return true;
        }

        /// <summary>
        /// Returns false so that checks can end with "return Refuse(...)".
        /// </summary>
        private bool Refuse(Control control, string message)
        {
            MessageBox.Show(this, message, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            control.Focus();
            return false;
        }

        private void lbProfiles_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The item is null when New clears the selection; this guard keeps New's blank fields
            // from being replaced.
            if (_lbProfiles.SelectedItem != null)
            {
                SelectedProfileName = (string)_lbProfiles.SelectedItem;
                ShowProfile(_settings.Profiles[SelectedProfileName]);
            }
        }

        private void btnNew_Click(object sender, EventArgs e)
        {
            _lbProfiles.ClearSelected();
            Profile p = new Profile();
            // A new profile starts on port 21; it only enters the collection when it is saved.
            p.Port = "21";
            ShowProfile(p);
            _tbName.Focus();
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            // Does nothing when the shown name is not a saved key. After a delete,
            // SelectedProfileName still holds the deleted name, so LoadList falls back to the
            // first profile or blank fields.
            if (_settings.Profiles.ContainsKey(_profile.Name))
            {
                _settings.Profiles.Remove(_profile.Name);
                _settings.Save();
                IsUpdated = true;
                LoadList();
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            SaveProfile();
        }

        private void btnConnect_Click(object sender, EventArgs e)
        {
            // The dialog stays open when SaveProfile refuses.
            if (SaveProfile())
            {
                DialogResult = DialogResult.OK;
            }
        }
    }
}
