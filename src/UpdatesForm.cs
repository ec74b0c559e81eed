/*
 * Builds a fixed-size dialog whose label reports whether the update server lists a newer version
 * than the one passed in. The check already runs in the constructor. OK is both the accept and the
 * cancel button, so Enter and Esc both close it. The request runs synchronously while the form is
 * being built, so the caller waits for it.
 */
using System;
using System.Drawing;
using System.IO;
using System.Net;
using System.Windows.Forms;

namespace Assembly
{
    /// <summary>
    /// Downloads url + descr + ".txt", whose first line is the newest version, and says whether
    /// it is newer than the running version. The request honours http_proxy under Mono.
    /// </summary>
    public class UpdatesForm : Form
    {
        internal Label info = new Label();
        private Button ok = new Button();

        public UpdatesForm(string descr, string version, string url)
        {
            Text = "Sprawdź aktualizacje";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new Size(380, 120);
            info.SetBounds(10, 10, 360, 65);
            ok.SetBounds(295, 85, 75, 25);
            ok.Text = "OK";
            ok.DialogResult = DialogResult.OK;
            Controls.AddRange(new Control[] { info, ok });
            AcceptButton = ok;
            CancelButton = ok;
            info.Text = Check(descr, version, url);
        }

        private static string Check(string descr, string version, string url)
        {
            Version newest;
            try
            {
                // descr and ".txt" are appended to url as they are, so url must already end with
                // its own separator.
                WebRequest r = WebRequest.Create(url + descr + ".txt");
                r.Timeout = 5000;
                using (WebResponse resp = r.GetResponse())
                using (StreamReader s = new StreamReader(resp.GetResponseStream()))
                {
                    // Only the trimmed first line is read. An empty reply gives a null line, and
                    // that, a timeout or a line Version cannot parse all end in the catch below
                    // with one message.
                    newest = new Version(s.ReadLine().Trim());
                }
            }
            catch (Exception)
            {
                return "Nie można połączyć się z serwerem aktualizacji. Spróbuj ponownie później.";
            }
            // Version compares part by part, so 1.10 counts as newer than 1.9. The running version
            // is parsed outside the try, so a malformed one throws out of the constructor.
            if (newest > new Version(version))
                return "Dostępna jest nowa wersja programu: " + newest + " (używana: " + version + ").\n"
                    + "Można ją pobrać ze strony " + Program.VersionLink;
            return "Program jest aktualny (wersja " + version + ").";
        }
    }
}
