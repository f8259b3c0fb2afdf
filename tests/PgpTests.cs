/*
 * Drives the form's OpenPGP encrypt and decrypt commands against a GnuPG home made fresh for each
 * test by running gpg in batch mode. The round-trip test generates a key, encrypts a text file and
 * a binary file, deletes the originals, decrypts the .gpg copies and compares bytes. The failure
 * test uses a home with no keys, so the recipient is unknown. Both read the outcome from the
 * summary line in the dialog text box and poll for it with PumpUntil, because the commands finish
 * after the click handler returns.
 */
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Starksoft.FreeFTP;
using Xunit;

namespace FreeFTP.Tests
{
    public class PgpTests
    {
        [Fact]
        public void TwoFilesEncryptedThenDecryptedGiveBackTheirBytes()
        {
            // Loopback pinentry with the passphrase on the command line creates the key without a
            // prompt. The key never expires, and its passphrase must match the one put into the
            // settings below.
            string home = Gpg("--pinentry-mode loopback --passphrase secret --quick-gen-key \"FreeFTP Test <test@example.org>\" future-default default never");
            try
            {
                string dir = Local.NewDir();
                byte[] text = System.Text.Encoding.UTF8.GetBytes("plain text\n");
                // Bytes 0, 255, CR and LF would be altered by any text or line-ending conversion,
                // so an exact match shows a binary-clean round trip.
                byte[] data = { 0, 1, 2, 255, 254, 10, 13 };
                File.WriteAllBytes(Path.Combine(dir, "a.txt"), text);
                File.WriteAllBytes(Path.Combine(dir, "b.bin"), data);
                MainForm f = Ui.Show(s =>
                {
                    s[SettingOptions.GnuPGHomePath] = home;
                    s[SettingOptions.GnuPGRecipient] = "test@example.org";
                    s[SettingOptions.GnuPGPassphrase] = "secret";
                });
                RichTextBox dialog = Ui.Field<RichTextBox>(f, "rtbDialog");
                Local.Open(f, dir);
                Local.Select(f, "a.txt", "b.bin");

                Ui.Invoke(f, "tsbtnEncrypt_Click");

                Ui.PumpUntil(() => dialog.Text.Contains("OpenPGP encrypt: 2 succeeded, 0 failed."), "both files encrypted");
                // The plain files are removed so that only the decrypt step can bring them back.
                File.Delete(Path.Combine(dir, "a.txt"));
                File.Delete(Path.Combine(dir, "b.bin"));
                // The folder is reopened so the grid lists the new .gpg files before they are
                // selected.
                Local.Open(f, dir);
                Local.Select(f, "a.txt.gpg", "b.bin.gpg");

                Ui.Invoke(f, "tsmiLocalGridViewPGPDecrypt_Click");

                Ui.PumpUntil(() => dialog.Text.Contains("OpenPGP decrypt: 2 succeeded, 0 failed."), "both files decrypted");
                Assert.Equal(text, File.ReadAllBytes(Path.Combine(dir, "a.txt")));
                Assert.Equal(data, File.ReadAllBytes(Path.Combine(dir, "b.bin")));
            }
            finally
            {
                // Runs even when an assertion fails, and stops the gpg-agent that gpg started for
                // this home.
                Process.Start("gpgconf", "--homedir \"" + home + "\" --kill gpg-agent").WaitForExit();
            }
        }

        [Fact]
        public void UnknownRecipientFailsAndLeavesNoOutput()
        {
            // Listing keys only sets up the home, which leaves its keyring empty.
            string home = Gpg("--list-keys");
            string dir = Local.NewDir();
            File.WriteAllText(Path.Combine(dir, "a.txt"), "secret");
            MainForm f = Ui.Show(s =>
            {
                s[SettingOptions.GnuPGHomePath] = home;
                s[SettingOptions.GnuPGRecipient] = "nobody@example.org";
            });
            Local.Open(f, dir);
            Local.Select(f, "a.txt");

            Ui.Invoke(f, "tsmiLocalGridViewPGPEncrypt_Click");

            RichTextBox dialog = Ui.Field<RichTextBox>(f, "rtbDialog");
            Ui.PumpUntil(() => dialog.Text.Contains("OpenPGP encrypt: 0 succeeded, 1 failed."), "the failure's count");
            // The failure message has to name the recipient that could not be used.
            Assert.Contains("nobody@example.org", dialog.Text);
            Assert.False(File.Exists(Path.Combine(dir, "a.txt.gpg")));
        }

        /// <summary>Runs gpg with args in a fresh GnuPG home (no prompt) and returns that home.</summary>
        static string Gpg(string args)
        {
            string home = Local.NewDir();
            // gpg is run from a fixed path, with --batch so it never waits for input.
            Process p = Process.Start(new ProcessStartInfo("/usr/bin/gpg", "--batch --homedir \"" + home + "\" " + args)
                { UseShellExecute = false, RedirectStandardError = true, RedirectStandardOutput = true });
            // Reads stderr to its end and then waits for gpg to exit. The exit code is not
            // checked, so callers rely on their later assertions.
            p.StandardError.ReadToEnd();
            p.WaitForExit();
            return home;
        }
    }
}
