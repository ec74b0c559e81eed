/*
 * Exercises the database management windows, and MainForm's backup and import, through their
 * internal fields. MainForm's private controls and click handlers are reached by reflection.
 * Dialogs.Answer closes each modal box a step raises and returns its text. The tests share static
 * state (Program.MF, DB.Handle and Properties.Settings.Default), so tests that need a database
 * open their own, and those that change settings put them back in finally.
 */
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Assembly.Tests
{
    /// <summary>
    /// Zarządzanie bazami, Zmiana bazy, Ustawienia, and MainForm's backup and import of the file.
    /// </summary>
    public class DatabaseTests
    {
        static object Field(object o, string name)
        {
            // Reads a non-public instance field by its exact name; a wrong name makes GetField
            // return null and the call throw.
            return o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        static void Click(MainForm mf, string handler)
        {
            // Handlers are invoked with a null sender and null event args, so only handlers that
            // use neither can be driven this way.
            typeof(MainForm).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(mf, new object[] { null, null });
        }

        [Fact]
        public void ANewDatabaseIsCreatedThenChosenAndTheToolbarEnables()
        {
            MainForm mf = Program.MF = new MainForm();
            DatabaseChooseForm.ConnectToDB("");
            mf.ReloadChildren();
            ToolStrip bar = (ToolStrip)Field(mf, "toolStrip1");
            // After connecting with an empty name, every toolbar item is expected to be disabled
            // before any database is chosen.
            Assert.All(bar.Items.Cast<ToolStripItem>(), i => Assert.False(i.Enabled));

            // Eight hex digits of a new GUID keep database names from clashing between runs.
            string name = "new_" + Guid.NewGuid().ToString("N").Substring(0, 8);
            DatabaseOptionsForm f = new DatabaseOptionsForm();
            f.Show();
            f.nazwa.Text = name;
            f.nowa.PerformClick();
            Assert.Contains(name, f.lista.Items.Cast<string>());
            f.Close();

            DatabaseChooseForm d = new DatabaseChooseForm();
            d.lista.SelectedItem = name;
            DatabaseChooseForm.ConnectToDB(d.Nazwa);
            mf.ReloadChildren();
            Assert.True(Program.DbLoaded);
            Assert.Equal(name, Properties.Settings.Default.Database);
            // A newly created database is expected to come with five Tolerations rows.
            Assert.Equal(5, DB.Handle.Query("select * from Tolerations").Tables[0].Rows.Count);
            Assert.All(bar.Items.Cast<ToolStripItem>(), i => Assert.True(i.Enabled));
        }

        [Fact]
        public void TheOpenDatabaseIsNotDeletedAnotherIsAfterConfirmation()
        {
            string open = TestDb.Fresh();
            string other = "other_" + Guid.NewGuid().ToString("N").Substring(0, 8);
            DatabaseOptionsForm.CreateDatabase(other);
            DatabaseOptionsForm f = new DatabaseOptionsForm();
            f.Show();
            f.lista.SelectedItem = open;
            // Answer returns the texts of the boxes it closed. Removing the open database shows
            // only this refusal, while removing another database asks one question, and No keeps
            // it.
            Assert.Equal(new[] { "Nie można usunąć otwartej bazy" }, Dialogs.Answer(DialogResult.OK, () => f.usun.PerformClick()));
            f.lista.SelectedItem = other;
            Assert.Single(Dialogs.Answer(DialogResult.No, () => f.usun.PerformClick()));
            Assert.Contains(other, DatabaseChooseForm.Databases());
            Assert.Single(Dialogs.Answer(DialogResult.Yes, () => f.usun.PerformClick()));

            Assert.Equal(new[] { open }, DatabaseChooseForm.Databases().Where(n => n == open || n == other));
            Assert.DoesNotContain(other, f.lista.Items.Cast<string>());
            f.Close();
        }

        [Fact]
        public void TheCostingModeIsSavedAndStaysAfterARestart()
        {
            try
            {
                OptionsForm f = new OptionsForm();
                // Index 3 of the mode list is expected to map to AVGDESC; reloading the settings
                // from disk checks that SaveOptions also saved them.
                f.tryb.SelectedIndex = 3;
                f.SaveOptions();
                Assert.Equal("AVGDESC", DB.StoreMode);
                Properties.Settings.Default.Reload();
                Assert.Equal("AVGDESC", Properties.Settings.Default.StoreMode);
                Assert.Equal(3, new OptionsForm().tryb.SelectedIndex);
            }
            finally
            {
                DB.StoreMode = Properties.Settings.Default.StoreMode = "ASC";
                Properties.Settings.Default.Save();
            }
        }

        /// <summary>
        /// A first start: no settings file yet, the database chosen (which saves the settings),
        /// then the settings read again as the next start reads them.
        /// </summary>
        [Fact]
        public void TheDefaultCostingModeSurvivesTheFirstSave()
        {
            Properties.Settings s = Properties.Settings.Default;
            s.Reload();
            Assert.NotNull(s.StoreMode);
            // Non-public fields of LocalFileSettingsProvider give the path of the per-user config
            // file. Deleting that file makes the next Reload behave as a first start with no saved
            // settings.
            object file = Field(Field(s.Providers["LocalFileSettingsProvider"], "impl"), "exeMapCurrent");
            File.Delete(((ExeConfigurationFileMap)file).LocalUserConfigFilename);
            s.Reload();
            TestDb.Fresh();
            s.Reload();
            Assert.Equal("ASC", s.StoreMode);
        }

        [Fact]
        public void ABackupFolderHoldsTheFileAndImportingItRestoresTheData()
        {
            string name = TestDb.Fresh();
            DB.Handle.Exec("insert into Elements (Nazwa, VAT) values ('Kopia', 23)");
            string backups = Path.Combine(Path.GetTempPath(), "kopie_" + Guid.NewGuid().ToString("N").Substring(0, 8));
            Directory.CreateDirectory(backups);
            MainForm mf = Program.MF = new MainForm();
            FolderBrowserDialog folder = (FolderBrowserDialog)Field(mf, "folderBrowserDialog1");
            try
            {
                Properties.Settings.Default.BackupPath = backups;
                Dialogs.Answer(DialogResult.OK, () => Click(mf, "kopiaZapasowaBazyDanychToolStripMenuItem_Click"));
                Assert.Equal(backups, Properties.Settings.Default.BackupPath);
                // The copy's folder name is built from the database name and DB.ToUDateString of
                // the current date. The assertion holds only if that date does not change between
                // the backup and this line.
                string copy = Path.Combine(backups, name + "_" + DB.ToUDateString(DateTime.Now));
                Assert.True(File.Exists(Path.Combine(copy, "db.mdb")));

                // Emptying Elements before the import means the Kopia row can only come back from
                // the backup file.
                DB.Handle.Exec("delete from Elements");
                folder.SelectedPath = copy;
                Assert.Contains("Baza danych została zastąpiona",
                    Dialogs.Answer(DialogResult.OK, () => Click(mf, "importBazyDanychToolStripMenuItem_Click")));
                Assert.True(Program.DbLoaded);
                Assert.Equal("Kopia", DB.Handle.QueryScalar("select Nazwa from Elements", null));
            }
            finally
            {
                Properties.Settings.Default.BackupPath = "";
                Properties.Settings.Default.Save();
                Directory.Delete(backups, true);
            }
        }
    }
}
