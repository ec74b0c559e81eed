using System;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Windows.Forms;

namespace Assembly
{
    /// <summary>
    /// The receipt document (PZ): goods from one supplier are booked into the store; the PZ
    /// documents are listed with their supplier and one from which nothing was issued can be deleted.
    /// </summary>
    public class ShoppingForm : Form, IReloadableForm
    {
        internal ComboBox dostawca = new ComboBox();
        internal ComboBox element = new ComboBox();
        internal TextBox ilosc = new TextBox();
        internal TextBox cena = new TextBox();
        internal Button dodajPozycje = new Button();
        internal Button usunPozycje = new Button();
        internal DataGridView pozycje = new DataGridView();
        internal Button przyjmij = new Button();
        internal DataGridView dokumenty = new DataGridView();
        internal Button usunDokument = new Button();

        /// <summary>
        /// A combo box entry: the row's ID and the text shown.
        /// </summary>
        internal class Item
        {
            public object Id;
            public string Text;
            public override string ToString() { return Text; }
        }

        public ShoppingForm()
        {
            Text = "Zaopatrzenie";
            ClientSize = new Size(760, 390);
            dostawca.DropDownStyle = element.DropDownStyle = ComboBoxStyle.DropDownList;
            addLabel("Dostawca", 10, 13);
            dostawca.SetBounds(80, 10, 250, 21);
            addLabel("Element", 10, 43);
            element.SetBounds(80, 40, 250, 21);
            addLabel("Ilość", 10, 73);
            ilosc.SetBounds(80, 70, 70, 20);
            addLabel("Cena netto", 160, 73);
            cena.SetBounds(230, 70, 100, 20);
            dodajPozycje.SetBounds(340, 38, 110, 25);
            dodajPozycje.Text = "Dodaj pozycję";
            usunPozycje.SetBounds(340, 68, 110, 25);
            usunPozycje.Text = "Usuń pozycję";
            setupGrid(pozycje, 10, 100, 440, 245, new string[] { "Kod", "Element", "Ilość", "Cena netto" });
            pozycje.Columns[0].Visible = false;
            przyjmij.SetBounds(360, 355, 90, 25);
            przyjmij.Text = "Przyjmij";
            addLabel("Dokumenty PZ", 460, 13);
            setupGrid(dokumenty, 460, 40, 290, 305, new string[] { "Numer", "Dostawca" });
            usunDokument.SetBounds(640, 355, 110, 25);
            usunDokument.Text = "Usuń dokument";
            Controls.AddRange(new Control[] { dostawca, element, ilosc, cena, dodajPozycje, usunPozycje, przyjmij, usunDokument });
            dodajPozycje.Click += new EventHandler(dodajPozycje_Click);
            usunPozycje.Click += delegate { if (pozycje.CurrentRow != null) pozycje.Rows.Remove(pozycje.CurrentRow); };
            przyjmij.Click += new EventHandler(przyjmij_Click);
            usunDokument.Click += new EventHandler(usunDokument_Click);
            Load += delegate { Reload(); };
        }

        private void addLabel(string text, int x, int y)
        {
            Label l = new Label();
            l.Text = text;
            l.SetBounds(x, y, 70, 20);
            Controls.Add(l);
        }

        private void setupGrid(DataGridView g, int x, int y, int w, int h, string[] columns)
        {
            g.SetBounds(x, y, w, h);
            g.ReadOnly = true;
            g.AllowUserToAddRows = g.AllowUserToDeleteRows = false;
            g.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            g.MultiSelect = false;
            foreach (string c in columns)
                g.Columns.Add(c, c);
            Controls.Add(g);
        }

        public void Reload()
        {
            if (!Program.DbLoaded)
            {
                Close();
                return;
            }
            fillCombo(dostawca, "select ID_Dostawcy, Nazwa from Dostawcy order by Nazwa");
            fillCombo(element, "select ID_Element, Typ_elementu, Obudowa, Nazwa from Elements order by Typ_elementu, Nazwa");
            fillDocuments();
        }

        /// <summary>
        /// Each entry shows the columns after the ID, joined by spaces.
        /// </summary>
        private void fillCombo(ComboBox c, string sql)
        {
            c.Items.Clear();
            foreach (DataRow dr in DB.Handle.Query(sql).Tables[0].Rows)
            {
                Item it = new Item();
                it.Id = dr[0];
                for (int i = 1; i < dr.ItemArray.Length; i++)
                    it.Text = (it.Text + " " + Convert.ToString(dr[i])).Trim();
                c.Items.Add(it);
            }
        }

        private void fillDocuments()
        {
            dokumenty.Rows.Clear();
            DataSet ds = DB.Handle.Query("select MDokumenty.Numer_dok, Dostawcy.Nazwa from MDokumenty left join Dostawcy on MDokumenty.ID_Dostawcy = Dostawcy.ID_Dostawcy where MDokumenty.Numer_dok like ? order by MDokumenty.ID", null, "PZ %");
            foreach (DataRow dr in ds.Tables[0].Rows)
                dokumenty.Rows.Add(dr.ItemArray);
        }

        /// <summary>
        /// The quantity and price are read in the current culture.
        /// </summary>
        private void dodajPozycje_Click(object sender, EventArgs e)
        {
            Item it = element.SelectedItem as Item;
            decimal q, p;
            if (it == null || !decimal.TryParse(ilosc.Text, out q) || !decimal.TryParse(cena.Text, out p) || q <= 0 || p < 0)
            {
                Msg.Show("Wybierz element i podaj poprawną ilość i cenę netto");
                return;
            }
            pozycje.Rows.Add(it.Id.ToString(), it.Text, q, p);
            ilosc.Text = cena.Text = "";
        }

        private void przyjmij_Click(object sender, EventArgs e)
        {
            Item supplier = dostawca.SelectedItem as Item;
            if (supplier == null || pozycje.Rows.Count == 0)
            {
                Msg.Show("Wybierz dostawcę i dodaj pozycje");
                return;
            }
            OleDbTransaction t = DB.Handle.BeginTransaction();
            try
            {
                string number = "PZ " + DB.GetNextStoreDocNumber(t);
                DB.AddToDocuments(t, number);
                DB.Handle.Exec("update MDokumenty set ID_Dostawcy=? where Numer_dok=?", t, supplier.Id, number);
                DateTime now = DateTime.Now;
                foreach (DataGridViewRow r in pozycje.Rows)
                    DB.AddToStore(t, r.Cells[0].Value.ToString(), (decimal)r.Cells[2].Value, (decimal)r.Cells[3].Value,
                        "Przyjęcie", number, now);
                t.Commit();
                pozycje.Rows.Clear();
            }
            catch (Exception ex)
            {
                t.Rollback();
                DB.Error(ex);
            }
            fillDocuments();
        }

        /// <summary>
        /// The document is zeroed only if every element line of it is still untouched by issues.
        /// </summary>
        private void usunDokument_Click(object sender, EventArgs e)
        {
            if (dokumenty.CurrentRow == null) return;
            string number = dokumenty.CurrentRow.Cells[0].Value.ToString();
            bool issued = false;
            OleDbTransaction t = DB.Handle.BeginTransaction();
            try
            {
                DataSet ds = DB.Handle.Query("select distinct Kod from Magazyn where Numer_dok=?", t, number);
                foreach (DataRow dr in ds.Tables[0].Rows)
                    if (!DB.CanBeEdited(t, number, dr["Kod"].ToString()))
                        issued = true;
                if (!issued)
                    DB.CorectSetZeros(t, number, DateTime.Now);
                t.Commit();
            }
            catch (Exception ex)
            {
                t.Rollback();
                DB.Error(ex);
                return;
            }
            if (issued)
                Msg.Show("Nie można usunąć dokumentu " + number + ": towar z niego został już wydany.");
            fillDocuments();
        }
    }
}
