/*
 * Builds a fixed-size About dialog with the product name and Application.ProductVersion, a "Show
 * at startup" box that starts checked, and an OK button; the box's state is read and set as text
 * through ShowAtStartup.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Starksoft.FreeFTP
{
    public class AboutForm : Form
    {
        private CheckBox _cbShowAtStartup;

        public AboutForm()
        {
            Text = "About FreeFTP";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(320, 130);

            Label name = new Label { Text = "FreeFTP\nVersion " + Application.ProductVersion, Location = new Point(15, 15), Size = new Size(290, 40) };
            _cbShowAtStartup = new CheckBox { Text = "Show at startup", Checked = true, Location = new Point(15, 65), AutoSize = true };
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(230, 95) };

            Controls.AddRange(new Control[] { name, _cbShowAtStartup, ok });
            // The OK button carries DialogResult.OK, so Enter and Esc both close the dialog with
            // an OK result.
            AcceptButton = CancelButton = ok;
        }

        /// <summary>
        /// The "Show at startup" box's state, "True" or "False".
        /// </summary>
        public string ShowAtStartup
        {
            get { return _cbShowAtStartup.Checked.ToString(); }
            // bool.Parse ignores case, so "true" and "False" both work; any other text throws
            // FormatException.
            set { _cbShowAtStartup.Checked = bool.Parse(value); }
        }
    }
}
