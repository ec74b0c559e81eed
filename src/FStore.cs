/*
 * Shows two linked read-only grids. The upper one lists each element with its stock and buy price;
 * the lower one lists the Magazyn rows of the current element whose Skorygowany is false. Reload
 * rebuilds the upper table, computing Stan as the sum of Ilosc over those rows and Cena through
 * DB.GetBuyPrice, then restores the current element by ID and refreshes the lower grid. The panel
 * issues a quantity as an RW document, corrects the quantity and price of a selected row's
 * document line, or sets that line to zero. Each action goes through the DB helpers and is
 * followed by a full Reload.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Windows.Forms;

namespace Assembly
{
    /// <summary>
    /// The element store: each element with its stock and buy price, the uncorrected store rows of
    /// the selected one, internal issues (RW) and corrections of a row's document line.
    /// </summary>
    public class FStore : Form, IReloadableForm
    {
        internal DataGridView elementy = new DataGridView();
        internal DataGridView magazyn = new DataGridView();
        internal TextBox ilosc = new TextBox();
        internal Button wydanie = new Button();
        internal TextBox nowaIlosc = new TextBox();
        internal TextBox nowaCena = new TextBox();
        internal Button korekta = new Button();
        internal Button usun = new Button();

        public FStore()
        {
            Text = "Magazyn el. (skł.)";
            ClientSize = new Size(760, 390);
            Panel panel = new Panel();
            panel.Dock = DockStyle.Bottom;
            panel.Height = 40;
            Label l1 = new Label(), l2 = new Label(), l3 = new Label();
            l1.Text = "Ilość";
            l1.SetBounds(10, 12, 35, 20);
            ilosc.SetBounds(45, 10, 60, 20);
            wydanie.Text = "Wydanie (RW)";
            wydanie.SetBounds(110, 8, 95, 25);
            l2.Text = "Nowa ilość";
            l2.SetBounds(225, 12, 65, 20);
            nowaIlosc.SetBounds(290, 10, 60, 20);
            l3.Text = "Nowa cena";
            l3.SetBounds(360, 12, 65, 20);
            nowaCena.SetBounds(425, 10, 60, 20);
            korekta.Text = "Korekta";
            korekta.SetBounds(490, 8, 75, 25);
            usun.Text = "Usuń pozycję";
            usun.SetBounds(575, 8, 95, 25);
            panel.Controls.AddRange(new Control[] { l1, ilosc, wydanie, l2, nowaIlosc, l3, nowaCena, korekta, usun });

            prepare(elementy);
            column(elementy, "Typ_elementu", "Typ");
            column(elementy, "Obudowa", "Obudowa");
            column(elementy, "Nazwa", "Nazwa");
            column(elementy, "Stan", "Stan");
            column(elementy, "Cena", "Cena zakupu");
            // Shows the buy price with DB.currencyFormat.
            elementy.Columns["Cena"].DefaultCellStyle.Format = DB.currencyFormat;
            prepare(magazyn);
            column(magazyn, "Data_utw", "Data");
            column(magazyn, "Numer_dok", "Dokument");
            column(magazyn, "Rodzaj", "Rodzaj");
            column(magazyn, "Ilosc", "Ilość");
            column(magazyn, "Ilosc_pozostala", "Pozostało");
            column(magazyn, "Cena_zakupu_n", "Cena zak. netto");
            column(magazyn, "Cena_zakupu_b", "Cena zak. brutto");
            column(magazyn, "Cena_sprzedazy_n", "Cena netto");
            column(magazyn, "Cena_sprzedazy_b", "Cena brutto");

            SplitContainer split = new SplitContainer();
            split.Dock = DockStyle.Fill;
            split.Orientation = Orientation.Horizontal;
            split.Panel1.Controls.Add(elementy);
            split.Panel2.Controls.Add(magazyn);
            Controls.Add(split);
            Controls.Add(panel);

            // Each change of the current element re-queries the lower grid.
            elementy.SelectionChanged += delegate { showRows(); };
            wydanie.Click += new EventHandler(wydanie_Click);
            korekta.Click += new EventHandler(korekta_Click);
            usun.Click += new EventHandler(usun_Click);
            // Data is loaded on Load rather than in the constructor.
            Load += delegate { Reload(); };
        }

        private static void prepare(DataGridView grid)
        {
            grid.Dock = DockStyle.Fill;
            // Only the columns added by column() appear. Each binds by DataPropertyName, so
            // ID_Element and VAT stay in the data without being shown.
            grid.AutoGenerateColumns = false;
            grid.ReadOnly = true;
            grid.AllowUserToAddRows = false;
            grid.AllowUserToDeleteRows = false;
            grid.MultiSelect = false;
            grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
        }

        private static void column(DataGridView grid, string name, string header)
        {
            DataGridViewTextBoxColumn c = new DataGridViewTextBoxColumn();
            c.Name = c.DataPropertyName = name;
            c.HeaderText = header;
            grid.Columns.Add(c);
        }

        private DataRowView element
        {
            // Null when there is no current row; code and gross both read from this.
            get { return elementy.CurrentRow == null ? null : elementy.CurrentRow.DataBoundItem as DataRowView; }
        }

        private string code
        {
            // The element ID as text, which is the Kod value used in the Magazyn queries.
            get { return element == null ? null : Convert.ToString(element["ID_Element"]); }
        }

        public void Reload()
        {
            if (!Program.DbLoaded)
            {
                Close();
                return;
            }
            // The current ID is captured before DataSource is replaced.
            string selected = code;
            DataTable table = DB.Handle.Query("select ID_Element,Typ_elementu,Obudowa,Nazwa,VAT from Elements order by Typ_elementu,Obudowa,Nazwa").Tables[0];
            // Stan and Cena are added as decimal columns and filled per row below, not by the SQL.
            table.Columns.Add("Stan", typeof(decimal));
            table.Columns.Add("Cena", typeof(decimal));
            foreach (DataRow dr in table.Rows)
            {
                string kod = Convert.ToString(dr["ID_Element"]);
                // One scalar query runs per element. A sum over no rows is DBNull, which is shown
                // as 0.
                object sum = DB.Handle.QueryScalar("select Sum(Ilosc) from Magazyn where Skorygowany=? AND Kod=?", null, false, kod);
                dr["Stan"] = sum is DBNull ? 0 : Convert.ToDecimal(sum);
                dr["Cena"] = DB.GetBuyPrice(null, kod);
            }
            elementy.DataSource = table;
            foreach (DataGridViewRow r in elementy.Rows)
            {
                if (Convert.ToString(((DataRowView)r.DataBoundItem)["ID_Element"]) == selected)
                    elementy.CurrentCell = r.Cells[0];
            }
            // Called explicitly, because restoring the same row may raise no selection change.
            showRows();
        }

        private void showRows()
        {
            DataSet ds = new DataSet();
            // With no current element the DataSet stays empty, and the null DataSource below
            // clears the grid.
            if (code != null)
            {
                ds = DB.Handle.Query("select Data_utw,Numer_dok,Rodzaj,Ilosc,Ilosc_pozostala,Cena_zakupu_n,Cena_zakupu_b," +
                    "Cena_sprzedazy_n,Cena_sprzedazy_b from Magazyn where Skorygowany=? AND Kod=? order by Data_utw,Id", null, false, code);
            }
            magazyn.DataSource = ds.Tables.Count > 0 ? ds.Tables[0] : null;
        }

        /// <summary>
        /// Gross from the selected element's VAT.
        /// </summary>
        private decimal gross(decimal net)
        {
            object vat = element["VAT"];
            // Example: net 100 with a VAT of 23 gives 123. A NULL VAT gives gross equal to net.
            return net * (1 + (vat is DBNull ? 0 : Convert.ToDecimal(vat)) / 100);
        }

        private static bool read(TextBox box, bool zero, out decimal value)
        {
            // With zero false, only positive values pass; with zero true, 0 also passes. Negative
            // values and unparsable text always show the message and return false.
            if (decimal.TryParse(box.Text, out value) && (value > 0 || zero && value == 0))
                return true;
            Msg.Show("Podaj poprawną liczbę");
            return false;
        }

        private void wydanie_Click(object sender, EventArgs e)
        {
            decimal quantity, rem;
            if (code == null || !read(ilosc, false, out quantity)) return;
            // When stock is short, the message and the switch to Program.MF.Shopping happen only
            // if DB.StoreZeroBehave is "inform_goto_pz". With any other setting the issue goes
            // ahead. rem is the shortfall shown in the message.
            if (!DB.IsItemAvailable(null, code, quantity, out rem) && DB.StoreZeroBehave == "inform_goto_pz")
            {
                Msg.Show("Brak towaru w magazynie. Brakuje: " + rem);
                Program.MF.Shopping();
                return;
            }
            // The document number, the document entry and the removal from store share one
            // transaction, so a failure leaves none of them.
            OleDbTransaction t = DB.Handle.BeginTransaction();
            try
            {
                // The document number is "RW " followed by the next number from
                // DB.GetNextStoreDocNumber.
                string number = "RW " + DB.GetNextStoreDocNumber(t);
                DB.AddToDocuments(t, number);
                decimal price = DB.GetBuyPrice(t, code);
                // The issue is priced at the element's buy price, with gross from its VAT, and is
                // recorded as Rodzaj "Wydanie".
                DB.RemFromStore(t, code, quantity, price, gross(price), "Wydanie", number, DateTime.Now);
                t.Commit();
            }
            catch (Exception ex)
            {
                t.Rollback();
                DB.Error(ex);
            }
            // Reload runs after either commit or rollback, so the grids show the stored state.
            Reload();
        }

        /// <summary>
        /// The selected store row's line (its document and element), when DB.CanBeEdited allows it.
        /// </summary>
        private string line()
        {
            if (magazyn.CurrentRow == null) return null;
            string doc = Convert.ToString(((DataRowView)magazyn.CurrentRow.DataBoundItem)["Numer_dok"]);
            // DB.CanBeEdited decides from the document number and the current element; when it
            // refuses, a message is shown and null returned.
            if (DB.CanBeEdited(null, doc, code)) return doc;
            Msg.Show("Z tej pozycji wydano już towar, nie można jej zmienić");
            return null;
        }

        private void korekta_Click(object sender, EventArgs e)
        {
            decimal quantity, price;
            // Both values may be zero. They are checked before the selected row, so a bad number
            // is reported first.
            if (!read(nowaIlosc, true, out quantity) || !read(nowaCena, true, out price)) return;
            string doc = line();
            if (doc == null) return;
            // DB.Corect takes no transaction argument, and a Reload follows it.
            DB.Corect(code, doc, quantity, price, gross(price), DateTime.Now);
            Reload();
        }

        private void usun_Click(object sender, EventArgs e)
        {
            string doc = line();
            if (doc == null) return;
            OleDbTransaction t = DB.Handle.BeginTransaction();
            try
            {
                // Sets the line to zero inside the transaction committed below.
                DB.CorectSetZero(t, code, doc, DateTime.Now);
                t.Commit();
            }
            catch (Exception ex)
            {
                t.Rollback();
                DB.Error(ex);
            }
            Reload();
        }
    }
}
