/*
 * Builds a fixed-size dialog that lists the database folders under the Bazy folder beside the
 * executable and preselects the name stored in the settings. Databases keeps only the subfolders
 * that hold a db.mdb file, and DbFile builds that file's path. Nazwa returns the chosen name after
 * OK or a double-click. ConnectToDB works without the dialog: it clears Program.DbLoaded first,
 * then connects and saves the name to the settings only when the file exists and DB.Connect does
 * not throw.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Assembly
{
    /// <summary>
    /// Lists the databases under Bazy; OK gives the chosen name in Nazwa.
    /// </summary>
    public class DatabaseChooseForm : Form
    {
        internal ListBox lista = new ListBox();
        private Button ok = new Button();
        private Button anuluj = new Button();

        public DatabaseChooseForm()
        {
            Text = "Zmiana bazy";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new Size(300, 260);
            lista.SetBounds(10, 10, 280, 205);
            ok.SetBounds(130, 225, 75, 25);
            ok.Text = "OK";
            ok.DialogResult = DialogResult.OK;
            anuluj.SetBounds(215, 225, 75, 25);
            anuluj.Text = "Anuluj";
            anuluj.DialogResult = DialogResult.Cancel;
            // A double-click closes the dialog with OK only when a row is selected, so on this
            // path Nazwa is not empty.
            lista.DoubleClick += delegate { if (lista.SelectedItem != null) { DialogResult = DialogResult.OK; } };
            Controls.AddRange(new Control[] { lista, ok, anuluj });
            AcceptButton = ok;
            CancelButton = anuluj;
            lista.Items.AddRange(Databases());
            lista.SelectedItem = Properties.Settings.Default.Database;
        }

        public string Nazwa
        {
            // Gives an empty string rather than null when nothing is chosen, and ConnectToDB
            // treats an empty name as no database.
            get { return lista.SelectedItem == null ? "" : lista.SelectedItem.ToString(); }
        }

        public static string BasesFolder
        {
            // BaseDirectory ends with a directory separator, so the plain concatenation yields the
            // Bazy folder next to the program.
            get { return AppDomain.CurrentDomain.BaseDirectory + "Bazy"; }
        }

        public static string DbFile(string name)
        {
            // For the name "x" the result is BasesFolder, then x, then db.mdb, joined with
            // backslashes.
            return BasesFolder + "\\" + name + "\\db.mdb";
        }

        /// <summary>
        /// The names of the folders under Bazy that hold a database file.
        /// </summary>
        public static string[] Databases()
        {
            if (!Directory.Exists(BasesFolder)) return new string[0];
            // Each full directory path is cut to its last segment. The name is kept only if DbFile
            // finds a db.mdb inside, so an empty folder is not listed.
            return Array.FindAll(Array.ConvertAll(Directory.GetDirectories(BasesFolder), d => Path.GetFileName(d)),
                n => File.Exists(DbFile(n)));
        }

        /// <summary>
        /// Connects to an existing database and keeps its name as the current one; an empty or
        /// unknown name leaves Program.DbLoaded false.
        /// </summary>
        public static void ConnectToDB(string name)
        {
            // Cleared before any check, so every early return or failed connect leaves it false.
            Program.DbLoaded = false;
            if (string.IsNullOrEmpty(name) || !File.Exists(DbFile(name))) return;
            try
            {
                DB.Connect(DbFile(name));
                Program.DbLoaded = true;
                // The name is saved as current only after DB.Connect returned without an
                // exception.
                Properties.Settings.Default.Database = name;
                Properties.Settings.Default.Save();
            }
            catch (Exception e)
            {
                // The exception is handed to DB.Error and not rethrown.
                DB.Error(e);
            }
        }
    }
}
