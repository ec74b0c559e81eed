/*
 * Builds a dialog that creates and deletes database folders under DatabaseChooseForm.BasesFolder.
 * It reuses that class's Databases and DbFile, so the list and the file paths match the chooser.
 * Creating makes the folder, opens the new db.mdb through the Jet OLE DB provider and runs each
 * semicolon-separated statement read from db.sql in the program folder. Deleting refuses the
 * database that is currently loaded and asks for confirmation before it removes the whole folder.
 * After each action fill re-reads the list.
 */
using System;
using System.Data.OleDb;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Assembly
{
    /// <summary>
    /// Manages the databases under Bazy: a new one from the schema in db.sql, or the removal of
    /// one that is not open.
    /// </summary>
    public class DatabaseOptionsForm : Form
    {
        internal ListBox lista = new ListBox();
        internal TextBox nazwa = new TextBox();
        internal Button nowa = new Button();
        internal Button usun = new Button();
        private Button zamknij = new Button();

        public DatabaseOptionsForm()
        {
            Text = "Zarządzanie bazami";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new Size(400, 260);
            lista.SetBounds(10, 10, 280, 240);
            nazwa.SetBounds(300, 10, 90, 20);
            nowa.SetBounds(300, 35, 90, 25);
            nowa.Text = "Nowa";
            usun.SetBounds(300, 70, 90, 25);
            usun.Text = "Usuń";
            zamknij.SetBounds(300, 225, 90, 25);
            zamknij.Text = "Zamknij";
            zamknij.DialogResult = DialogResult.Cancel;
            nowa.Click += new EventHandler(nowa_Click);
            usun.Click += new EventHandler(usun_Click);
            Controls.AddRange(new Control[] { lista, nazwa, nowa, usun, zamknij });
            CancelButton = zamknij;
            // Fills the list once, when the form is built.
            fill();
        }

        private void fill()
        {
            lista.Items.Clear();
            lista.Items.AddRange(DatabaseChooseForm.Databases());
        }

        /// <summary>
        /// Makes the folder and db.mdb of a new database and runs the schema statement by
        /// statement.
        /// </summary>
        public static void CreateDatabase(string name)
        {
            string file = DatabaseChooseForm.DbFile(name);
            // Backslashes become the platform separator first, so GetDirectoryName returns the
            // database folder. CreateDirectory also makes any missing parent, including Bazy.
            Directory.CreateDirectory(Path.GetDirectoryName(file.Replace('\\', Path.DirectorySeparatorChar)));
            string schema = File.ReadAllText(AppDomain.CurrentDomain.BaseDirectory + "db.sql");
            // The Jet data source is the db.mdb path inside the new folder.
            OleDbConnection c = new OleDbConnection(@"Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + file);
            c.Open();
            try
            {
                // Splits on every semicolon, so no statement in db.sql may contain one inside a
                // literal. For example, "create table A(x int); create table B(y int);" runs two
                // commands, and the trailing blank piece is skipped below.
                foreach (string statement in schema.Split(';'))
                {
                    if (statement.Trim() != "")
                        new OleDbCommand(statement, c).ExecuteNonQuery();
                }
            }
            finally
            {
                // Runs even when a statement throws. Statements already executed are not undone,
                // because no transaction is used.
                c.Close();
            }
        }

        private void nowa_Click(object sender, EventArgs e)
        {
            string name = nazwa.Text.Trim();
            // Rejects an empty name and characters that are invalid in file names. The backslash
            // is also checked on its own, because every path here is built with it as a separator.
            if (name == "" || name.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0 || name.Contains("\\"))
            {
                Msg.Show("Podaj poprawną nazwę bazy");
                return;
            }
            // The test is on the folder, not on db.mdb, so a folder without a database file also
            // blocks the name.
            if (Directory.Exists(DatabaseChooseForm.BasesFolder + "\\" + name))
            {
                Msg.Show("Baza o podanej nazwie już istnieje");
                return;
            }
            try
            {
                CreateDatabase(name);
                // The name box is cleared only when creation succeeded.
                nazwa.Text = "";
            }
            catch (Exception ex)
            {
                DB.Error(ex);
            }
            // The list is refilled whether creation succeeded or failed.
            fill();
        }

        private void usun_Click(object sender, EventArgs e)
        {
            if (lista.SelectedItem == null) return;
            string name = lista.SelectedItem.ToString();
            // Only the loaded database is protected. When no database is loaded, any listed one
            // can be removed.
            if (Program.DbLoaded && name == Properties.Settings.Default.Database)
            {
                Msg.Show("Nie można usunąć otwartej bazy");
                return;
            }
            if (Msg.ShowYesNo("Usunąć bazę '" + name + "' ?") == DialogResult.No) return;
            try
            {
                // The recursive delete removes the folder with db.mdb and everything else in it.
                Directory.Delete(DatabaseChooseForm.BasesFolder + "\\" + name, true);
            }
            catch (Exception ex)
            {
                DB.Error(ex);
            }
            fill();
        }
    }
}
