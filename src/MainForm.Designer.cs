namespace Assembly
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    public partial class MainForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose( bool disposing )
            {
                if( disposing && ( components != null ) )
                {
                    components.Dispose();
                }
                base.Dispose( disposing );
            }

        #region Windows Forms Designer generated code

        /// <summary>
        /// This method is required for Windows Forms designer support.
        /// Do not modify the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {           
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.programToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.kopiaZapasowaBazyDanychToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.importBazyDanychToolStripMenuItem = new ToolStripMenuItem();
            this.zmianaBazyToolStripMenuItem = new ToolStripMenuItem();
            this.opcjeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ustawieniaToolStripMenuItem = new ToolStripMenuItem();
            this.domyślneCenyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.zarzadzanieBazamiToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.oknaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.widokZakładkowyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.kaskadowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sasiadujacoWPionieToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sasiadujacoWPoziomieToolStripMenuItem = new ToolStripMenuItem();
            this.pomocToolStripMenuItem = new ToolStripMenuItem();
            this.pomocToolStripMenuItem1 = new ToolStripMenuItem();
            this.informacjeOProgramieOnlineToolStripMenuItem = new ToolStripMenuItem();
            this.toolStrip1 = new ToolStrip();
            this.toolStripButton1 = new ToolStripButton();
            this.toolStripButton3 = new ToolStripButton();
            this.toolStripButton4 = new ToolStripButton();
            this.toolStripButton2 = new ToolStripButton();
            this.toolStripButton5 = new ToolStripButton();
            this.toolStripButton7 = new ToolStripButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.tabControl1 = new MyControlLibrary.TabCtlEx();
            this.statusStrip1 = new StatusStrip();
            this.folderBrowserDialog1 = new FolderBrowserDialog();
            this.trialMenu = new TrialMenu();
            this.wersjaDemonstracyjnaAplikacjiToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.sprawdźAktualizacjeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStrip1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.trialMenu.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.programToolStripMenuItem,
            this.opcjeToolStripMenuItem,
            this.oknaToolStripMenuItem,
            this.pomocToolStripMenuItem,
            this.sprawdźAktualizacjeToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 24);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.menuStrip1.Size = new System.Drawing.Size(860, 24);
            this.menuStrip1.TabIndex = 2;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // programToolStripMenuItem
            // 
            this.programToolStripMenuItem.Name = "programToolStripMenuItem";
            this.programToolStripMenuItem.Size = new System.Drawing.Size(59, 20);
            this.programToolStripMenuItem.Text = "Program";
            this.programToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.kopiaZapasowaBazyDanychToolStripMenuItem,
            importBazyDanychToolStripMenuItem,
            zmianaBazyToolStripMenuItem});
            // 
            // kopiaZapasowaBazyDanychToolStripMenuItem
            // 
            this.kopiaZapasowaBazyDanychToolStripMenuItem.Name = "kopiaZapasowaBazyDanychToolStripMenuItem";
            this.kopiaZapasowaBazyDanychToolStripMenuItem.Size = new System.Drawing.Size(226, 22);
            this.kopiaZapasowaBazyDanychToolStripMenuItem.Text = "Kopia zapasowa bazy danych";
            this.kopiaZapasowaBazyDanychToolStripMenuItem.Click += new System.EventHandler(this.kopiaZapasowaBazyDanychToolStripMenuItem_Click);
            // importBazyDanychToolStripMenuItem
            // 
            this.importBazyDanychToolStripMenuItem.Name = "importBazyDanychToolStripMenuItem";
            this.importBazyDanychToolStripMenuItem.Size = new System.Drawing.Size(226, 22);
            this.importBazyDanychToolStripMenuItem.Text = "Import bazy danych z kopii";
            this.importBazyDanychToolStripMenuItem.Click += new System.EventHandler(this.importBazyDanychToolStripMenuItem_Click);
            // 
            // zmianaBazyToolStripMenuItem
            // 
            this.zmianaBazyToolStripMenuItem.Name = "zmianaBazyToolStripMenuItem";
            this.zmianaBazyToolStripMenuItem.Size = new System.Drawing.Size(226, 22);
            this.zmianaBazyToolStripMenuItem.Text = "Zmiana bazy";
            this.zmianaBazyToolStripMenuItem.Click += new System.EventHandler(this.zmianaBazyToolStripMenuItem_Click);
            // 
            // opcjeToolStripMenuItem
            // 
            this.opcjeToolStripMenuItem.Name = "opcjeToolStripMenuItem";
            this.opcjeToolStripMenuItem.Size = new System.Drawing.Size(47, 20);
            this.opcjeToolStripMenuItem.Text = "Opcje";
            this.opcjeToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            ustawieniaToolStripMenuItem,
            domyślneCenyToolStripMenuItem,
            zarzadzanieBazamiToolStripMenuItem});
            // 
            // ustawieniaToolStripMenuItem
            // 
            this.ustawieniaToolStripMenuItem.Name = "ustawieniaToolStripMenuItem";
            this.ustawieniaToolStripMenuItem.Size = new System.Drawing.Size(179, 22);
            this.ustawieniaToolStripMenuItem.Text = "Ustawienia";
            this.ustawieniaToolStripMenuItem.Click += new System.EventHandler(ustawieniaToolStripMenuItem_Click);
            // 
            // domyślneCenyToolStripMenuItem
            // 
            this.domyślneCenyToolStripMenuItem.Name = "domyślneCenyToolStripMenuItem";
            this.domyślneCenyToolStripMenuItem.Size = new System.Drawing.Size(179, 22);
            this.domyślneCenyToolStripMenuItem.Text = "Domyślne ceny";
            this.domyślneCenyToolStripMenuItem.Click += new System.EventHandler(this.domyślneCenyToolStripMenuItem_Click);
            // 
            // zarzadzanieBazamiToolStripMenuItem
            // 
            this.zarzadzanieBazamiToolStripMenuItem.Name = "zarzadzanieBazamiToolStripMenuItem";
            this.zarzadzanieBazamiToolStripMenuItem.Size = new System.Drawing.Size(179, 22);
            this.zarzadzanieBazamiToolStripMenuItem.Text = "Zarządzanie bazami";
            this.zarzadzanieBazamiToolStripMenuItem.Click += new System.EventHandler(this.zarzadzanieBazamiToolStripMenuItem_Click);
            // 
            // oknaToolStripMenuItem
            // 
            this.oknaToolStripMenuItem.Name = "oknaToolStripMenuItem";
            this.oknaToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
            this.oknaToolStripMenuItem.Text = "Okna";
            this.oknaToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.widokZakładkowyToolStripMenuItem,
            this.kaskadowToolStripMenuItem,
            this.sasiadujacoWPionieToolStripMenuItem,
            this.sasiadujacoWPoziomieToolStripMenuItem});
            // 
            // widokZakładkowyToolStripMenuItem
            // 
            this.widokZakładkowyToolStripMenuItem.CheckOnClick = true;
            this.widokZakładkowyToolStripMenuItem.Name = "widokZakładkowyToolStripMenuItem";
            this.widokZakładkowyToolStripMenuItem.Size = new System.Drawing.Size(197, 22);
            this.widokZakładkowyToolStripMenuItem.Text = "Widok zakładkowy";
            this.widokZakładkowyToolStripMenuItem.CheckedChanged += new System.EventHandler(this.widokZakładkowyToolStripMenuItem_CheckedChanged);
            this.widokZakładkowyToolStripMenuItem.Click += new System.EventHandler(this.widokZakładkowyToolStripMenuItem_Click);
            // 
            // kaskadowToolStripMenuItem
            // 
            this.kaskadowToolStripMenuItem.Name = "kaskadowToolStripMenuItem";
            this.kaskadowToolStripMenuItem.Size = new System.Drawing.Size(197, 22);
            this.kaskadowToolStripMenuItem.Text = "Kaskadowo";
            this.kaskadowToolStripMenuItem.Click += new System.EventHandler(this.kaskadowToolStripMenuItem_Click);
            // 
            // sasiadujacoWPionieToolStripMenuItem
            // 
            this.sasiadujacoWPionieToolStripMenuItem.Name = "sasiadujacoWPionieToolStripMenuItem";
            this.sasiadujacoWPionieToolStripMenuItem.Size = new System.Drawing.Size(197, 22);
            this.sasiadujacoWPionieToolStripMenuItem.Text = "Sąsiadująco w pionie";
            this.sasiadujacoWPionieToolStripMenuItem.Click += new System.EventHandler(sasiadujacoWPionieToolStripMenuItem_Click);
            // 
            // sasiadujacoWPoziomieToolStripMenuItem
            // 
            this.sasiadujacoWPoziomieToolStripMenuItem.Name = "sasiadujacoWPoziomieToolStripMenuItem";
            this.sasiadujacoWPoziomieToolStripMenuItem.Size = new System.Drawing.Size(197, 22);
            this.sasiadujacoWPoziomieToolStripMenuItem.Text = "Sąsiadująco w poziomie";
            this.sasiadujacoWPoziomieToolStripMenuItem.Click += new System.EventHandler(sasiadujacoWPoziomieToolStripMenuItem_Click);
            // 
            // pomocToolStripMenuItem
            // 
            this.pomocToolStripMenuItem.Name = "pomocToolStripMenuItem";
            this.pomocToolStripMenuItem.Size = new System.Drawing.Size(50, 20);
            this.pomocToolStripMenuItem.Text = "Pomoc";
            this.pomocToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            pomocToolStripMenuItem1,
            informacjeOProgramieOnlineToolStripMenuItem});
            // 
            // pomocToolStripMenuItem1
            // 
            this.pomocToolStripMenuItem1.Name = "pomocToolStripMenuItem1";
            this.pomocToolStripMenuItem1.Size = new System.Drawing.Size(228, 22);
            this.pomocToolStripMenuItem1.Text = "Pomoc";
            this.pomocToolStripMenuItem1.Click += new System.EventHandler(this.pomocToolStripMenuItem1_Click);
            // 
            // informacjeOProgramieOnlineToolStripMenuItem
            // 
            this.informacjeOProgramieOnlineToolStripMenuItem.Name = "informacjeOProgramieOnlineToolStripMenuItem";
            this.informacjeOProgramieOnlineToolStripMenuItem.Size = new System.Drawing.Size(228, 22);
            this.informacjeOProgramieOnlineToolStripMenuItem.Text = "Informacje o programie online";
            this.informacjeOProgramieOnlineToolStripMenuItem.Click += new System.EventHandler(informacjeOProgramieOnlineToolStripMenuItem_Click);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.panel1.Controls.Add(this.tabControl1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 108);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(860, 27);
            this.panel1.TabIndex = 10;
            // 
            // tabControl1
            // 
            this.tabControl1.ConfirmOnClose = false;
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.tabControl1.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
            this.tabControl1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
                ((byte)(238)));
            this.tabControl1.ItemSize = new System.Drawing.Size(180, 24);
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(860, 23);
            this.tabControl1.TabIndex = 0;
            this.tabControl1.TabStop = false;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            this.tabControl1.OnClose += new MyControlLibrary.TabCtlEx.OnHeaderCloseDelegate(tabControl1_OnClose);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Location = new System.Drawing.Point(0, 520);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(860, 22);
            this.statusStrip1.TabIndex = 12;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // trialMenu
            // 
            this.trialMenu.BackColor = System.Drawing.Color.White;
            this.trialMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.wersjaDemonstracyjnaAplikacjiToolStripMenuItem,
            this.toolStripMenuItem1});
            this.trialMenu.Location = new System.Drawing.Point(0, 0);
            this.trialMenu.Name = "trialMenu";
            this.trialMenu.Size = new System.Drawing.Size(860, 24);
            this.trialMenu.TabIndex = 14;
            this.trialMenu.Text = "menuStrip2";
            // 
            // wersjaDemonstracyjnaAplikacjiToolStripMenuItem
            // 
            this.wersjaDemonstracyjnaAplikacjiToolStripMenuItem.ForeColor = System.Drawing.Color.Red;
            this.wersjaDemonstracyjnaAplikacjiToolStripMenuItem.Image = resources.GetObject("wersjaDemonstracyjnaAplikacjiToolStripMenuItem.Image") as Image;
            this.wersjaDemonstracyjnaAplikacjiToolStripMenuItem.Name = "wersjaDemonstracyjnaAplikacjiToolStripMenuItem";
            this.wersjaDemonstracyjnaAplikacjiToolStripMenuItem.Size = new System.Drawing.Size(409, 20);
            this.wersjaDemonstracyjnaAplikacjiToolStripMenuItem.Text = "Wersja demonstracyjna programu, kliknij aby przejść do sklepu internetowego";
            this.wersjaDemonstracyjnaAplikacjiToolStripMenuItem.Click += new System.EventHandler(this.wersjaDemonstracyjnaAplikacjiToolStripMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Alignment = ToolStripItemAlignment.Right;
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(441, 20);
            this.toolStripMenuItem1.Text = "Program może być dostosowany do Twoich potrzeb. Kliknij, aby się z nami skontaktować";
            this.toolStripMenuItem1.Click += new System.EventHandler(this.toolStripMenuItem1_Click);
            // 
            // toolStrip1
            // 
            this.toolStrip1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.toolStrip1.BackgroundImage = (System.Drawing.Image)(resources.GetObject("toolStrip1.BackgroundImage"));
            this.toolStrip1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.toolStrip1.ImageScalingSize = new System.Drawing.Size(40, 40);
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton1,
            this.toolStripButton3,
            this.toolStripButton4,
            this.toolStripButton2,
            this.toolStripButton5,
            this.toolStripButton7});
            this.toolStrip1.Location = new System.Drawing.Point(0, 48);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.toolStrip1.Size = new System.Drawing.Size(860, 60);
            this.toolStrip1.TabIndex = 1;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.Image = (System.Drawing.Image)(resources.GetObject("toolStripButton1.Image"));
            this.toolStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Size = new System.Drawing.Size(132, 57);
            this.toolStripButton1.Text = "Elementy (składniki)  [F2]";
            this.toolStripButton1.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripButton1.Click += new System.EventHandler(this.toolStripButton1_Click);
            // 
            // toolStripButton3
            // 
            this.toolStripButton3.Image = (System.Drawing.Image)(resources.GetObject("toolStripButton3.Image"));
            this.toolStripButton3.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton3.Name = "toolStripButton3";
            this.toolStripButton3.Size = new System.Drawing.Size(123, 57);
            this.toolStripButton3.Text = "Magazyn el. (skł.)  [F3]";
            this.toolStripButton3.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripButton3.Click += new System.EventHandler(this.toolStripButton3_Click);
            // 
            // toolStripButton4
            // 
            this.toolStripButton4.Image = (System.Drawing.Image)(resources.GetObject("toolStripButton4.Image"));
            this.toolStripButton4.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton4.Name = "toolStripButton4";
            this.toolStripButton4.Size = new System.Drawing.Size(86, 57);
            this.toolStripButton4.Text = "  Produkty  [F4]";
            this.toolStripButton4.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripButton4.Click += new System.EventHandler(this.toolStripButton4_Click);
            // 
            // toolStripButton2
            // 
            this.toolStripButton2.Image = (System.Drawing.Image)(resources.GetObject("toolStripButton2.Image"));
            this.toolStripButton2.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton2.Name = "toolStripButton2";
            this.toolStripButton2.Size = new System.Drawing.Size(90, 57);
            this.toolStripButton2.Text = "  Dostawcy  [F5]";
            this.toolStripButton2.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripButton2.Click += new System.EventHandler(this.toolStripButton2_Click);
            // 
            // toolStripButton5
            // 
            this.toolStripButton5.Image = (System.Drawing.Image)(resources.GetObject("toolStripButton5.Image"));
            this.toolStripButton5.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton5.Name = "toolStripButton5";
            this.toolStripButton5.Size = new System.Drawing.Size(106, 57);
            this.toolStripButton5.Text = "  Zaopatrzenie  [F6]";
            this.toolStripButton5.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripButton5.Click += new System.EventHandler(this.toolStripButton5_Click);
            // 
            // toolStripButton7
            // 
            this.toolStripButton7.Image = (System.Drawing.Image)(resources.GetObject("toolStripButton7.Image"));
            this.toolStripButton7.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton7.Name = "toolStripButton7";
            this.toolStripButton7.Size = new System.Drawing.Size(87, 57);
            this.toolStripButton7.Text = "  Sprzedaż  [F7]";
            this.toolStripButton7.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripButton7.Click += new System.EventHandler(this.toolStripButton7_Click);
            // 
            // sprawdźAktualizacjeToolStripMenuItem
            // 
            this.sprawdźAktualizacjeToolStripMenuItem.Alignment = ToolStripItemAlignment.Right;
            this.sprawdźAktualizacjeToolStripMenuItem.ForeColor = System.Drawing.Color.SteelBlue;
            this.sprawdźAktualizacjeToolStripMenuItem.Image = (System.Drawing.Image)(resources.GetObject("sprawdźAktualizacjeToolStripMenuItem.Image"));
            this.sprawdźAktualizacjeToolStripMenuItem.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.sprawdźAktualizacjeToolStripMenuItem.Name = "sprawdźAktualizacjeToolStripMenuItem";
            this.sprawdźAktualizacjeToolStripMenuItem.Size = new System.Drawing.Size(135, 20);
            this.sprawdźAktualizacjeToolStripMenuItem.Text = "Sprawdź aktualizacje";
            this.sprawdźAktualizacjeToolStripMenuItem.Click += new System.EventHandler(this.sprawdźAktualizacjeToolStripMenuItem_Click);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.ClientSize = new System.Drawing.Size(860, 542);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.menuStrip1);
            this.Controls.Add(this.trialMenu);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.IsMdiContainer = true;
            this.KeyPreview = true;
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "mMontaż";
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.Shown+=new EventHandler(MainForm_Shown);
            this.MdiChildActivate += new System.EventHandler(this.MainForm_MdiChildActivate);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(MainForm_FormClosing);
            this.KeyDown += new KeyEventHandler(MainForm_KeyDown);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.trialMenu.ResumeLayout(false);
            this.trialMenu.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        ToolStrip toolStrip1;
        ToolStripButton toolStripButton1;
        MenuStrip menuStrip1;
        ToolStripMenuItem programToolStripMenuItem;
        ToolStripButton toolStripButton3;
        ToolStripButton toolStripButton2;
        Panel panel1;
        MyControlLibrary.TabCtlEx tabControl1;
        ToolStripButton toolStripButton4;
        ToolStripButton toolStripButton5;
        ToolStripButton toolStripButton7;
        ToolStripMenuItem kopiaZapasowaBazyDanychToolStripMenuItem;
        ToolStripMenuItem importBazyDanychToolStripMenuItem;
        ToolStripMenuItem opcjeToolStripMenuItem;
        ToolStripMenuItem oknaToolStripMenuItem;
        ToolStripMenuItem widokZakładkowyToolStripMenuItem;
        ToolStripMenuItem kaskadowToolStripMenuItem;
        StatusStrip statusStrip1;
        ToolStripMenuItem sasiadujacoWPionieToolStripMenuItem;
        ToolStripMenuItem sasiadujacoWPoziomieToolStripMenuItem;
        ToolStripMenuItem domyślneCenyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ustawieniaToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem zarzadzanieBazamiToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem zmianaBazyToolStripMenuItem;
        private FolderBrowserDialog folderBrowserDialog1;
        private System.Windows.Forms.ToolStripMenuItem wersjaDemonstracyjnaAplikacjiToolStripMenuItem;
        private TrialMenu trialMenu;
        private System.Windows.Forms.ToolStripMenuItem pomocToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pomocToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem informacjeOProgramieOnlineToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem sprawdźAktualizacjeToolStripMenuItem;
    }
}
