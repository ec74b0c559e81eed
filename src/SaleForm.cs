using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Windows.Forms;

namespace Assembly
{
    /// <summary>
    /// Sale documents of the Tdokumenty types: lines of element, quantity and net price, booked
    /// with DB.RemFromStore under the number "&lt;type&gt; &lt;index&gt;".
    /// </summary>
    public class SaleForm : Form, IReloadableForm
    {
        internal ComboBox typ = new ComboBox();
        internal ComboBox element = new ComboBox();
        internal TextBox ilosc = new TextBox();
        internal TextBox cena = new TextBox();
        internal Button dodaj = new Button();
        internal ListView pozycje = new ListView();
        internal Button zapisz = new Button();
        internal ListBox dokumenty = new ListBox();
        internal Button usun = new Button();

        /// <summary>
        /// A list entry: Key is the element's ID for elements and the type for documents.
        /// </summary>
        private class Item
        {
            public string Key, Text;
            public override string ToString() { return Text; }
        }

        public SaleForm()
        {
            Text = "Sprzedaż";
            ClientSize = new Size(640, 390);
            typ.DropDownStyle = element.DropDownStyle = ComboBoxStyle.DropDownList;
            typ.SetBounds(10, 10, 250, 21);
            element.SetBounds(10, 40, 250, 21);
            ilosc.SetBounds(270, 40, 60, 20);
            cena.SetBounds(340, 40, 80, 20);
            dodaj.SetBounds(430, 38, 75, 25);
            dodaj.Text = "Dodaj";
            pozycje.SetBounds(10, 70, 375, 240);
            pozycje.View = View.Details;
            pozycje.FullRowSelect = true;
            pozycje.Columns.Add("Element", 180);
            pozycje.Columns.Add("Ilość", 80);
            pozycje.Columns.Add("Cena netto", 90);
            zapisz.SetBounds(310, 320, 75, 25);
            zapisz.Text = "Zapisz";
            dokumenty.SetBounds(395, 70, 235, 240);
            usun.SetBounds(395, 320, 115, 25);
            usun.Text = "Usuń";
            element.SelectedIndexChanged += new EventHandler(element_SelectedIndexChanged);
            dodaj.Click += new EventHandler(dodaj_Click);
            zapisz.Click += new EventHandler(zapisz_Click);
            usun.Click += new EventHandler(usun_Click);
            Controls.AddRange(new Control[] { typ, element, ilosc, cena, dodaj, pozycje, zapisz, dokumenty, usun });
            fill();
        }

        public void Reload()
        {
            if (!Program.DbLoaded)
            {
                Close();
                return;
            }
            fill();
        }

        private void fill()
        {
            if (!Program.DbLoaded) return;
            try
            {
                typ.Items.Clear();
                foreach (DataRow dr in DB.Handle.Query("select Nazwa from Tdokumenty").Tables[0].Rows)
                    typ.Items.Add(dr["Nazwa"].ToString());
                if (typ.Items.Count > 0) typ.SelectedIndex = 0;
                element.Items.Clear();
                foreach (DataRow dr in DB.Handle.Query("select ID_Element, Typ_elementu, Obudowa, Nazwa from Elements order by Typ_elementu, Nazwa").Tables[0].Rows)
                    element.Items.Add(new Item { Key = dr["ID_Element"].ToString(), Text = dr["Typ_elementu"] + " " + dr["Obudowa"] + " " + dr["Nazwa"] });
                pozycje.Items.Clear();
                fillDocuments();
            }
            catch (Exception e)
            {
                DB.Error(e);
            }
        }

        private void fillDocuments()
        {
            dokumenty.Items.Clear();
            DataSet ds = DB.Handle.Query("select Numer_dok, Rodzaj from Magazyn where Skorygowany=? " +
                "and Rodzaj in (select Nazwa from Tdokumenty) group by Numer_dok, Rodzaj order by Min(Id)", null, false);
            foreach (DataRow dr in ds.Tables[0].Rows)
                dokumenty.Items.Add(new Item { Key = dr["Rodzaj"].ToString(), Text = dr["Numer_dok"].ToString() });
        }

        /// <summary>
        /// The type sharing its counter with the given one, as DB.DecreaseDocIndex keeps them.
        /// </summary>
        private static string pair(string type)
        {
            switch (type)
            {
                case "Faktura VAT": return "Faktura VAT + odcinek płatności";
                case "Faktura VAT + odcinek płatności": return "Faktura VAT";
                case "Rachunek": return "Rachunek + odcinek płatności";
                case "Rachunek + odcinek płatności": return "Rachunek";
            }
            return type;
        }

        private void element_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (element.SelectedItem == null) return;
            try
            {
                object price = DB.Handle.QueryScalar("select Cena_n from Ceny where ID_Element=?", null, Convert.ToInt32(((Item)element.SelectedItem).Key));
                cena.Text = price == null || price is DBNull ? "" : Convert.ToDecimal(price).ToString(DB.shortCurrencyFormat);
            }
            catch (Exception ex)
            {
                DB.Error(ex);
            }
        }

        private void dodaj_Click(object sender, EventArgs e)
        {
            decimal q, p;
            if (element.SelectedItem == null || !decimal.TryParse(ilosc.Text, out q) || q <= 0 || !decimal.TryParse(cena.Text, out p))
            {
                Msg.Show("Wybierz element i podaj ilość oraz cenę netto");
                return;
            }
            ListViewItem line = new ListViewItem(new string[] { element.SelectedItem.ToString(), q.ToString(), p.ToString() });
            line.Tag = ((Item)element.SelectedItem).Key;
            pozycje.Items.Add(line);
            ilosc.Text = "";
        }

        /// <summary>
        /// Books the lines under the type's next index unless an element is short of stock and the
        /// store is set to send the user to a receipt first.
        /// </summary>
        private void zapisz_Click(object sender, EventArgs e)
        {
            if (typ.SelectedItem == null || pozycje.Items.Count == 0)
            {
                Msg.Show("Wybierz rodzaj dokumentu i dodaj pozycje");
                return;
            }
            string type = typ.SelectedItem.ToString();
            OleDbTransaction t = null;
            try
            {
                // Stock is checked against all lines of an element together.
                Dictionary<string, decimal> need = new Dictionary<string, decimal>();
                foreach (ListViewItem line in pozycje.Items)
                {
                    string code = (string)line.Tag;
                    need[code] = (need.ContainsKey(code) ? need[code] : 0) + decimal.Parse(line.SubItems[1].Text);
                }
                foreach (ListViewItem line in pozycje.Items)
                {
                    decimal missing;
                    if (!DB.IsItemAvailable(null, (string)line.Tag, need[(string)line.Tag], out missing)
                        && DB.StoreZeroBehave == "inform_goto_pz")
                    {
                        Msg.Show("Brakuje " + missing + " szt. elementu " + line.Text + " w magazynie");
                        Program.MF.Shopping();
                        return;
                    }
                }
                t = DB.Handle.BeginTransaction();
                int index = Convert.ToInt32(DB.Handle.QueryScalar("select Indeks from Tdokumenty where Nazwa=?", t, type)) + 1;
                DB.Handle.Exec("update Tdokumenty set Indeks=? where Nazwa=? or Nazwa=?", t, index, type, pair(type));
                string number = type + " " + index;
                DateTime now = DateTime.Now;
                foreach (ListViewItem line in pozycje.Items)
                {
                    string code = (string)line.Tag;
                    decimal price_n = decimal.Parse(line.SubItems[2].Text);
                    object vat = DB.Handle.QueryScalar("select VAT from Elements where ID_Element=?", t, Convert.ToInt32(code));
                    decimal price_b = price_n * (1 + (vat == null || vat is DBNull ? 0 : Convert.ToDecimal(vat)) / 100);
                    DB.RemFromStore(t, code, decimal.Parse(line.SubItems[1].Text), price_n, price_b, type, number, now);
                }
                t.Commit();
            }
            catch (Exception ex)
            {
                if (t != null) t.Rollback();
                DB.Error(ex);
                return;
            }
            pozycje.Items.Clear();
            fillDocuments();
        }

        /// <summary>
        /// Only the newest document of a series can go, so the counter can step back to the one
        /// before it.
        /// </summary>
        private void usun_Click(object sender, EventArgs e)
        {
            Item doc = (Item)dokumenty.SelectedItem;
            if (doc == null) return;
            OleDbTransaction t = null;
            try
            {
                int newest = Convert.ToInt32(DB.Handle.QueryScalar("select Indeks from Tdokumenty where Nazwa=?", null, doc.Key));
                if (doc.Text != doc.Key + " " + newest)
                {
                    Msg.Show("Można usunąć tylko ostatni dokument serii, o numerze " + newest);
                    return;
                }
                t = DB.Handle.BeginTransaction();
                DB.CorectSetZeros(t, doc.Text, DateTime.Now);
                DB.DecreaseDocIndex(t, doc.Key);
                t.Commit();
            }
            catch (Exception ex)
            {
                if (t != null) t.Rollback();
                DB.Error(ex);
            }
            fillDocuments();
        }
    }
}
