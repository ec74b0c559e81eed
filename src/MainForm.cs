/*
 * Hosts the application's child windows in an MDI container and optionally mirrors them as tabs in
 * a strip above the client area. Toolbar buttons, F2–F7 keys and menu items route to methods that
 * either focus an existing child of a given type or create one. Each child and its tab page point
 * to each other through their Tag properties. The historyPages stack records tab selections so
 * that closing a child can reselect an earlier tab. On Shown the form connects to the database
 * named in settings and then calls ReloadChildren, which enables commands only while a database is
 * loaded.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
namespace Assembly
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Holds tab pages in the order they were selected; SelectedIndexChanged pushes onto it and
        /// a child's FormClosed pops from it, so its top is normally the currently selected tab.
        /// </summary>
        Stack<TabPage> historyPages = new Stack<TabPage>();
        /// <summary>
        /// loadView only sets WindowState, so it can run before InitializeComponent, but setView
        /// reads panel1 and the tab-view menu item and must come after it; setting Checked there
        /// fires CheckedChanged, which saves the same UseTabs value again.
        /// </summary>
        public MainForm()
        {
            loadView();
            InitializeComponent();
            setView();
        }

        /// <summary>
        /// Called after any database connect or import; it switches the toolbar buttons and the
        /// four database-dependent menu items together according to Program.DbLoaded, then asks
        /// every open child implementing IReloadableForm to refresh its data.
        /// </summary>
        public void ReloadChildren()
        {
            if (!Program.DbLoaded)
            {
                foreach (ToolStripItem item in toolStrip1.Items)
                {
                    item.Enabled = false;
                }
                ustawieniaToolStripMenuItem.Enabled = false;
                domyślneCenyToolStripMenuItem.Enabled = false;
                kopiaZapasowaBazyDanychToolStripMenuItem.Enabled = false;
                importBazyDanychToolStripMenuItem.Enabled = false;
            }
            else
            {
                foreach (ToolStripItem item in toolStrip1.Items)
                {
                    item.Enabled = true;
                }
                ustawieniaToolStripMenuItem.Enabled = true;
                domyślneCenyToolStripMenuItem.Enabled = true;
                kopiaZapasowaBazyDanychToolStripMenuItem.Enabled = true;
                importBazyDanychToolStripMenuItem.Enabled = true;
            }

            // Children not implementing IReloadableForm are left as they are and may show data
            // from the previous database.
            foreach (Form c in this.MdiChildren)
            {
                if (c is IReloadableForm) (c as IReloadableForm).Reload();
            }

        }

        private void loadView()
        {
            if (Properties.Settings.Default.ShowMaximized) this.WindowState = FormWindowState.Maximized;
        }

        /// <summary>
        /// Keeps at most one ElementsForm open: an existing instance is focused and the method
        /// returns, otherwise a new one is parented to this form and shown. Suppliers, Store,
        /// Products, Shopping and Sale follow the same pattern for their own form types.
        /// </summary>
        public void Elements()
        {
            foreach (Form child in this.MdiChildren)
            {

                if (child is ElementsForm)
                {
                    child.Focus();
                    return;
                }

            }

            ElementsForm f = new ElementsForm();
            // Setting MdiParent before Show makes the new window raise MdiChildActivate here,
            // which is where its tab page gets created.
            f.MdiParent = this;
            f.Show();
        

        }

        public void Suppliers()
        {
            foreach (Form child in this.MdiChildren)
            {
                
                if (child is SuppliersForm)
                {
                    child.Focus();
                    return;
                }

            }
            SuppliersForm f = new SuppliersForm();
            f.MdiParent = this;
            f.Show();
            
        }

        public void Store()
        {
            foreach (Form child in this.MdiChildren)
            {

                if (child is FStore)
                {
                    child.Focus();
                    return;
                }

            }

            FStore f = new FStore();
            f.MdiParent = this;
            f.Show();
        }

        public void Products()
        {
            foreach (Form child in this.MdiChildren)
            {

                if (child is ProductsForm)
                {
                    child.Focus();
                    return;
                }

            }
            ProductsForm f = new ProductsForm();
            f.MdiParent = this;
            f.Show();
        }

        public void Shopping()
        {
            foreach (Form child in this.MdiChildren)
            {

                if (child is ShoppingForm)
                {
                    child.Focus();
                    return;
                }

            }
            ShoppingForm f = new ShoppingForm();
            f.MdiParent = this;
            f.Show();
        }

        public void Sale()
        {
            foreach (Form child in this.MdiChildren)
            {

                if (child is SaleForm)
                {
                    child.Focus();
                    return;
                }

            }


            SaleForm f = new SaleForm();
            f.MdiParent = this;
            f.Show();
        }

        /// <summary>
        /// Keeps the tab strip in step with the active child; with no active child the strip is
        /// hidden.
        /// </summary>
        private void MainForm_MdiChildActivate(object sender, EventArgs e)
        {
            if (this.ActiveMdiChild == null)
                tabControl1.Visible = false;
            else
            {

                if (Properties.Settings.Default.UseTabs)
                {
                    // In tab mode every child is maximized on activation, so the tabs act as the
                    // only way to switch between them.
                    this.ActiveMdiChild.WindowState = FormWindowState.Maximized;
                }

                // A null Tag marks a child activated for the first time, so the tab page and the
                // FormClosed subscription are created exactly once per child; afterwards the Tag
                // holds the page and only the selection changes.
                if (this.ActiveMdiChild.Tag == null)
                {

                    MyControlLibrary.TabPageEx tp = new MyControlLibrary.TabPageEx();
                    tp.ForeColor = System.Drawing.Color.DarkBlue;
                    tp.Text = ActiveMdiChild.Text;
                    // Trim removes leading and trailing spaces from the child's caption, so "
                    // Produkty " becomes the tab label "Produkty".
                    tp.Text = tp.Text.Trim();
                    tp.Tag = this.ActiveMdiChild;

                    tabControl1.Enabled = false;
                    tabControl1.TabPages.Add(tp);
                    // Selecting the new page raises SelectedIndexChanged, which activates the
                    // child and pushes the page onto historyPages.
                    tabControl1.SelectedTab = tp;

                    this.ActiveMdiChild.Tag = tp;

                    this.ActiveMdiChild.FormClosed += new FormClosedEventHandler(ActiveMdiChild_FormClosed);
                    tabControl1.Enabled = true;
                }
                else
                {
                    tabControl1.SelectedTab = (this.ActiveMdiChild.Tag as MyControlLibrary.TabPageEx);
                }

                if (!tabControl1.Visible)
                    tabControl1.Visible = true;
            }
        }

        /// <summary>
        /// Skipped when the whole MDI parent is closing, so no tab bookkeeping runs during
        /// shutdown.
        /// </summary>
        void ActiveMdiChild_FormClosed(object sender, FormClosedEventArgs e)
        {

            if (e.CloseReason != CloseReason.MdiFormClosing)
            {
                // The first Pop drops the closing child's page from the top; the second Pop
                // returns the previously selected page, and selecting it pushes it again through
                // SelectedIndexChanged. Example: history [A, B, C] with C closing leaves [A], then
                // B is selected and pushed, giving [A, B].
                if (historyPages.Count > 0)
                    historyPages.Pop();

                try
                {
                    // Stack.Pop throws InvalidOperationException when the stack is empty, for
                    // example when the last child closes; the catch ignores it and no tab is
                    // reselected.
                    tabControl1.SelectedTab = historyPages.Pop();
                }
                catch (Exception) { }
                

                (((sender as Form).Tag) as MyControlLibrary.TabPageEx).Dispose();
            }


        }
        /// <summary>
        /// Brings the tab's child window to the front and records the tab in history; if
        /// SelectedTab is null the resulting exception is caught and nothing is pushed.
        /// </summary>
        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            
            try
            {
                (tabControl1.SelectedTab.Tag as Form).Activate();
               historyPages.Push(tabControl1.SelectedTab);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Closes ActiveMdiChild rather than looking up a form from the event arguments; its
        /// FormClosed handler then disposes the matching tab page, and a null active child only
        /// raises an exception that is caught.
        /// </summary>
        private void tabControl1_OnClose(object sender, MyControlLibrary.CloseEventArgs e)
        {
            try
            {
                ActiveMdiChild.Close();
            }
            catch (Exception) { }
        }

     
     
        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            Elements();
        }

        private void toolStripButton2_Click(object sender, EventArgs e)
        {
            Suppliers();
        }





        /// <summary>
        /// Load runs before Shown, so the registration dialog is answered before any database
        /// connection is made.
        /// </summary>
        private void MainForm_Load(object sender, EventArgs e)
        {
            if (Properties.Settings.Default.UseTabs)
                panel1.Visible = true;
            else
                panel1.Visible = false;

            try
            {
                RegDlg r = new RegDlg(Program.VersionDescr,Program.VersionLink);
                if (r.ShowDialog() == DialogResult.OK)
                {
                    // Only an OK result is inspected: CanGo false ends the application, otherwise
                    // IsTrial decides whether the trial strip is shown and started or hidden and
                    // stopped.
                    if (!r.CanGo)
                        Application.Exit();
                    else
                    {
                        if (r.IsTrial)
                        {
                            trialMenu.Visible = true;
                            trialMenu.Start();
                        }
                        else
                        {
                            trialMenu.Visible = false;
                            trialMenu.Stop();
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // Any exception from the registration check shows the stack trace and ends the
                // application.
                MessageBox.Show("Wystąpił problem z zabezpieczeniami programu. Nastąpi jego zamknięcie.\nPoniżej treść błędu :\n" + ex.StackTrace);
                Application.Exit();
            }
        }

        private void toolStripButton3_Click(object sender, EventArgs e)
        {
            Store();
        }

        private void toolStripButton4_Click(object sender, EventArgs e)
        {
            Products();
        }

        private void toolStripButton5_Click(object sender, EventArgs e)
        {
            Shopping();
        }

        private void toolStripButton7_Click(object sender, EventArgs e)
        {
            Sale();
        }

        /// <summary>
        /// Defaults are written through DoInsert only when the dialog returns OK; Cancel leaves
        /// stored prices untouched.
        /// </summary>
        private void domyślneCenyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DefaultPricesForm f = new DefaultPricesForm();
            if (f.ShowDialog() == DialogResult.OK)
            {
                f.DoInsert();
            }
        }

        private void widokZakładkowyToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Only toggles the tab strip panel and the menu check mark; windows that are already open
        /// keep their current state until they are next activated.
        /// </summary>
        private void setView()
        {
            if (Properties.Settings.Default.UseTabs)
            {
                panel1.Visible = true;
                widokZakładkowyToolStripMenuItem.Checked = true;

             
            }
            else
            {
                panel1.Visible = false;
                widokZakładkowyToolStripMenuItem.Checked = false;

            }

        }
        /// <summary>
        /// Saves the new UseTabs value to user settings and rereads it, then applies it. Because
        /// setView assigns the value Checked already holds, the event does not fire again.
        /// </summary>
        private void widokZakładkowyToolStripMenuItem_CheckedChanged(object sender, EventArgs e)
        {
            Properties.Settings.Default.UseTabs = widokZakładkowyToolStripMenuItem.Checked;
            Properties.Settings.Default.Save();
            Properties.Settings.Default.Reload();

            setView();
        }

        /// <summary>
        /// Builds the backup folder as the chosen path, the database name and the current date
        /// string, for example "D:\Kopie" with database "firma" gives "D:\Kopie\firma_" followed by
        /// DB.ToUDateString(now). The database file is copied into it as db.mdb.
        /// </summary>
        private void kopiaZapasowaBazyDanychToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // An empty BackupPath falls back to the desktop; otherwise the dialog opens at the
            // folder used last time.
            if (Properties.Settings.Default.BackupPath == "")
                folderBrowserDialog1.SelectedPath = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            else
                folderBrowserDialog1.SelectedPath = Properties.Settings.Default.BackupPath;

			if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
			{
				try
				{

					// The chosen folder is stored before the copy, so it is remembered even if the
					// copy then fails.
					Properties.Settings.Default.BackupPath = folderBrowserDialog1.SelectedPath;
					Properties.Settings.Default.Save();
					Properties.Settings.Default.Reload();

					string wybrany_folder = folderBrowserDialog1.SelectedPath + "\\" + Properties.Settings.Default.Database + "_" + DB.ToUDateString(DateTime.Now);


					DirectoryInfo folder = new DirectoryInfo(wybrany_folder);

					// Answering Yes continues into Create, which does nothing for an existing
					// directory, and File.Copy with overwrite true then replaces the db.mdb
					// already inside it.
					if (folder.Exists)
						if (Msg.ShowYesNo("Folder o podanej nazwie już istnieje. Zastąpić go ?") == DialogResult.No) return;


					folder.Create();



					File.Copy(DB.Handle.Connection.DataSource, wybrany_folder + "\\db.mdb", true);

					Msg.Show("Utworzono kopię zapasową bazy danych\nLokalizacja : '" + wybrany_folder + "'");
				}
				catch (Exception)
				{
					Msg.Show("Operacja tworzenia kopii zapasowej bazy danych zakończyła się niepowodzeniem");
				}


			}
        }

        /// <summary>
        /// Restores a backup by closing the connection, overwriting the current data source with
        /// db.mdb from the chosen folder, reconnecting to the database named in settings and
        /// refreshing all children.
        /// </summary>
        private void importBazyDanychToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (Msg.ShowYesNo("Po dokonaniu importu bieżąca baza danych zostanie zastąpiona.\nKontynuować ?") == DialogResult.No) return;

            if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    string wybrany_folder = folderBrowserDialog1.SelectedPath;


                    DirectoryInfo folder = new DirectoryInfo(wybrany_folder);

                    if (!folder.Exists)
                        if (Msg.ShowYesNo("Folder o podanej nazwie nie istnieje.") == DialogResult.No) return;

                    // The connection is closed first so the file it uses can be overwritten.
                    DB.Close();

                    File.Copy(wybrany_folder + "\\db.mdb", DB.Handle.Connection.DataSource, true);

                    DatabaseChooseForm.ConnectToDB(Properties.Settings.Default.Database);

                    Msg.Show("Baza danych została zastąpiona");

                    Program.MF.ReloadChildren();

                }
                catch (Exception ex)
                {
                    Msg.Show("Operacja nie powiodła się\n" + ex.Message + "\n" + ex.StackTrace);
                }
                Program.MF.ReloadChildren();

            }


        }

        /// <summary>
        /// Saves whether the window is maximized so loadView can restore it at the next start,
        /// optionally runs the same backup as the menu item, then starts VersionChecker.exe from
        /// the application folder.
        /// </summary>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.WindowState == FormWindowState.Maximized) Properties.Settings.Default.ShowMaximized = true;
            else Properties.Settings.Default.ShowMaximized = false;

            Properties.Settings.Default.Save();
            Properties.Settings.Default.Reload();

            if (Msg.ShowYesNo("Wykonać kopię zapasową bazy danych ?") == DialogResult.Yes)
                kopiaZapasowaBazyDanychToolStripMenuItem_Click(null, null);


            try
            {
                
                string s = "\"{0}\"  \"{1}\"  \"{2}\"  \"{3}\"";
                // Passes four quoted arguments: the version description prefixed with "_", the
                // assembly version, the base directory with its last character removed (for
                // example "C:\App\" becomes "C:\App"), and the full path of fbzip.exe.
                s = string.Format(s, "_" + Program.VersionDescr, System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString(), AppDomain.CurrentDomain.BaseDirectory.Remove(AppDomain.CurrentDomain.BaseDirectory.Length - 1), AppDomain.CurrentDomain.BaseDirectory + "fbzip.exe");
                
                System.Diagnostics.Process.Start(AppDomain.CurrentDomain.BaseDirectory + "VersionChecker.exe", s);


            }
            catch (Exception) { }




        }

        private void kaskadowToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.LayoutMdi(System.Windows.Forms.MdiLayout.Cascade);
        }

        private void sasiadujacoWPionieToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.LayoutMdi(System.Windows.Forms.MdiLayout.TileVertical);
        }

        private void sasiadujacoWPoziomieToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.LayoutMdi(System.Windows.Forms.MdiLayout.TileHorizontal);
        }

        /// <summary>
        /// KeyPreview is enabled on the form, so these function keys reach here even when a child
        /// control has focus.
        /// </summary>
        private void MainForm_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {

                case Keys.F2:
                    Elements();
                    break;
                case Keys.F3:
                    Store();
                    break;
                case Keys.F4:
                    Products();
                    break;
                case Keys.F5:
                    Suppliers();
                    break;

                case Keys.F6:
                    Shopping();
                    break;
                case Keys.F7:
                    Sale();
                    break;
            }
        }

        private void ustawieniaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OptionsForm f = new OptionsForm();
            if (f.ShowDialog() == DialogResult.OK)
            {
                f.SaveOptions();
            }
        }

        private void zarzadzanieBazamiToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DatabaseOptionsForm df = new DatabaseOptionsForm();
            df.ShowDialog();
        }

        /// <summary>
        /// ReloadChildren runs even when the dialog is cancelled, so the enabled state always
        /// matches the current connection.
        /// </summary>
        private void zmianaBazyToolStripMenuItem_Click(object sender, EventArgs e)
        {

            DatabaseChooseForm d = new DatabaseChooseForm();
            if (d.ShowDialog() == DialogResult.OK)
            {
                DatabaseChooseForm.ConnectToDB(d.Nazwa);
            }

            ReloadChildren();
        }

        /// <summary>
        /// Connecting here, after the form is visible, means any message from ConnectToDB appears
        /// over the main window; ReloadChildren then enables or disables commands according to the
        /// result.
        /// </summary>
        private void MainForm_Shown(object sender, EventArgs e)
        {
            DatabaseChooseForm.ConnectToDB(Properties.Settings.Default.Database);

            ReloadChildren();
        }

        private void wersjaDemonstracyjnaAplikacjiToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                Program.Open(Program.VersionLink);
            }
            catch (Exception) { }
        }

        private void informacjeOProgramieOnlineToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                Program.Open(Program.VersionLink);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// pomoc.pdf is expected in the application's base directory; failures from Program.Open
        /// are ignored here and in the other link items.
        /// </summary>
        private void pomocToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            try
            {
                Program.Open(AppDomain.CurrentDomain.BaseDirectory + "pomoc.pdf");
            }
            catch (Exception) { }
        }

        private void toolStripMenuItem1_Click(object sender, EventArgs e)
        {
            try
            {
                Program.Open("http://vendor.example/formularz");
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Hands the version description, the running assembly version and the update address to
        /// UpdatesForm, which is shown modally.
        /// </summary>
        private void sprawdźAktualizacjeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            UpdatesForm f = new UpdatesForm(Program.VersionDescr, System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString(), "http://vendor.example/Aktualizacje/");
            f.ShowDialog();
        }
    }
}
