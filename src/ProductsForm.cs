/*
 * Edits products and their composition in two grids. The left grid binds Produkty; the right grid
 * binds the current product's Sklad rows joined with Elements. A change of product runs
 * showProduct, which fills the name box, re-queries the composition and totals the cost. A change
 * of composition row copies its element and quantity into the combo and the text box. Each button
 * runs one insert, update or delete and then refreshes through fillProducts or showProduct,
 * keeping the current product where it can. Reload rebuilds the element combo from Elements and
 * closes the form when no database is loaded.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Windows.Forms;

namespace Assembly
{
    /// <summary>
    /// Products, the elements each one is built from with their quantities (Sklad), and the
    /// product's cost: the sum of DB.GetAvgBuyPrice(element, quantity) × quantity.
    /// </summary>
    public class ProductsForm : Form, IReloadableForm
    {
        internal DataGridView produkty = new DataGridView();
        internal TextBox nazwa = new TextBox();
        internal Button dodaj = new Button();
        internal Button zapisz = new Button();
        internal Button usun = new Button();
        internal DataGridView sklad = new DataGridView();
        internal ComboBox element = new ComboBox();
        internal TextBox ilosc = new TextBox();
        internal Button dodajElement = new Button();
        internal Button zapiszElement = new Button();
        internal Button usunElement = new Button();
        internal Label koszt = new Label();

        public ProductsForm()
        {
            Text = "Produkty";
            ClientSize = new Size(760, 390);
            foreach (DataGridView g in new DataGridView[] { produkty, sklad })
            {
                g.ReadOnly = true;
                g.AllowUserToAddRows = g.AllowUserToDeleteRows = false;
                g.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
                g.MultiSelect = false;
                g.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
                // Both grids stretch vertically with the form; only sklad also gets the right
                // anchor, added below.
                g.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            }
            sklad.Anchor |= AnchorStyles.Right;
            produkty.SetBounds(10, 10, 260, 270);
            nazwa.SetBounds(10, 290, 260, 20);
            dodaj.SetBounds(10, 320, 80, 25);
            dodaj.Text = "Dodaj";
            zapisz.SetBounds(100, 320, 80, 25);
            zapisz.Text = "Zapisz";
            usun.SetBounds(190, 320, 80, 25);
            usun.Text = "Usuń";
            sklad.SetBounds(280, 10, 470, 270);
            element.SetBounds(280, 290, 300, 20);
            element.DropDownStyle = ComboBoxStyle.DropDownList;
            ilosc.SetBounds(590, 290, 160, 20);
            dodajElement.SetBounds(280, 320, 120, 25);
            dodajElement.Text = "Dodaj element";
            zapiszElement.SetBounds(410, 320, 80, 25);
            zapiszElement.Text = "Zapisz";
            usunElement.SetBounds(500, 320, 120, 25);
            usunElement.Text = "Usuń element";
            koszt.SetBounds(280, 355, 470, 20);
            foreach (Control c in new Control[] { nazwa, dodaj, zapisz, usun, element, ilosc, dodajElement, zapiszElement, usunElement, koszt })
                c.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            produkty.SelectionChanged += delegate { showProduct(); };
            sklad.SelectionChanged += delegate { showElement(); };
            dodaj.Click += new EventHandler(dodaj_Click);
            zapisz.Click += new EventHandler(zapisz_Click);
            usun.Click += new EventHandler(usun_Click);
            dodajElement.Click += new EventHandler(dodajElement_Click);
            zapiszElement.Click += new EventHandler(zapiszElement_Click);
            usunElement.Click += new EventHandler(usunElement_Click);
            Controls.AddRange(new Control[] { produkty, nazwa, dodaj, zapisz, usun, sklad, element, ilosc,
                dodajElement, zapiszElement, usunElement, koszt });
            // Data is first loaded on Load, not in the constructor.
            Load += delegate { Reload(); };
        }

        private int selectedProduct()
        {
            // -1 stands for no current product and is used that way by every caller.
            return produkty.CurrentRow == null ? -1 : Convert.ToInt32(produkty.CurrentRow.Cells["ID_Produktu"].Value);
        }

        private int selectedElement()
        {
            return sklad.CurrentRow == null ? -1 : Convert.ToInt32(sklad.CurrentRow.Cells["ID_Element"].Value);
        }

        public void Reload()
        {
            if (!Program.DbLoaded)
            {
                Close();
                return;
            }
            // The current product is captured before the grid is rebound.
            int id = selectedProduct();
            DataTable elements = DB.Handle.Query("select ID_Element, Typ_elementu, Obudowa, Nazwa from Elements order by Typ_elementu, Nazwa").Tables[0];
            // Opis becomes the combo's display text, while ID_Element is its value; for example "R
            // 0805 10k".
            elements.Columns.Add("Opis");
            foreach (DataRow dr in elements.Rows)
                dr["Opis"] = dr["Typ_elementu"] + " " + dr["Obudowa"] + " " + dr["Nazwa"];
            element.DataSource = elements;
            element.DisplayMember = "Opis";
            element.ValueMember = "ID_Element";
            fillProducts(id);
        }

        private void fillProducts(int id)
        {
            produkty.DataSource = DB.Handle.Query("select ID_Produktu, Nazwa from Produkty order by Nazwa").Tables[0];
            // The ID column is generated from the DataSource and hidden afterwards. Its cells
            // still hold the IDs that selectedProduct reads.
            produkty.Columns["ID_Produktu"].Visible = false;
            // Makes the product with the given ID current; -1 matches none.
            foreach (DataGridViewRow row in produkty.Rows)
                if (Convert.ToInt32(row.Cells["ID_Produktu"].Value) == id)
                    produkty.CurrentCell = row.Cells["Nazwa"];
            // Called explicitly, because rebinding to the same product may raise no selection
            // change.
            showProduct();
        }

        /// <summary>
        /// Shows the selected product's name, its elements and its cost.
        /// </summary>
        private void showProduct()
        {
            int id = selectedProduct();
            // An empty name is shown when there is no current product.
            nazwa.Text = produkty.CurrentRow == null ? "" : produkty.CurrentRow.Cells["Nazwa"].Value.ToString();
            // With the ID -1 the query returns no rows, so the composition is empty and the cost
            // is 0.
            DataTable table = DB.Handle.Query("select Sklad.ID_Element, Elements.Typ_elementu, Elements.Obudowa, Elements.Nazwa, Sklad.Ilosc " +
                "from Sklad inner join Elements on Sklad.ID_Element = Elements.ID_Element where Sklad.ID_Produktu=?", null, id).Tables[0];
            decimal sum = 0;
            foreach (DataRow dr in table.Rows)
            {
                decimal q = Convert.ToDecimal(dr["Ilosc"]);
                // Each line adds the average buy price for that quantity times the quantity; 4
                // pieces at 2.50 add 10.00.
                sum += DB.GetAvgBuyPrice(null, dr["ID_Element"].ToString(), q) * q;
            }
            sklad.DataSource = table;
            sklad.Columns["ID_Element"].Visible = false;
            sklad.Columns["Typ_elementu"].HeaderText = "Typ";
            sklad.Columns["Ilosc"].HeaderText = "Ilość";
            koszt.Text = "Koszt produktu: " + sum.ToString(DB.currencyFormat);
            showElement();
        }

        private void showElement()
        {
            // With no composition row, the combo and the quantity box keep their last values.
            if (sklad.CurrentRow == null) return;
            element.SelectedValue = sklad.CurrentRow.Cells["ID_Element"].Value;
            ilosc.Text = sklad.CurrentRow.Cells["Ilosc"].Value.ToString();
        }

        private void dodaj_Click(object sender, EventArgs e)
        {
            try
            {
                // The product is inserted with the name as typed, even when it is empty.
                DB.Handle.Exec("insert into Produkty (Nazwa) values (?)", null, nazwa.Text);
                // The new product is taken as the highest ID_Produktu after the insert, and it
                // becomes current.
                fillProducts(Convert.ToInt32(DB.Handle.QueryScalar("select max(ID_Produktu) from Produkty", null)));
            }
            catch (Exception ex)
            {
                DB.Error(ex);
            }
        }

        private void zapisz_Click(object sender, EventArgs e)
        {
            int id = selectedProduct();
            if (id < 0) return;
            try
            {
                DB.Handle.Exec("update Produkty set Nazwa=? where ID_Produktu=?", null, nazwa.Text, id);
                fillProducts(id);
            }
            catch (Exception ex)
            {
                DB.Error(ex);
            }
        }

        private void usun_Click(object sender, EventArgs e)
        {
            int id = selectedProduct();
            if (id < 0) return;
            if (Msg.ShowYesNo("Usunąć produkt '" + produkty.CurrentRow.Cells["Nazwa"].Value + "' ?") == DialogResult.No) return;
            // The composition rows and the product are deleted in one transaction, so a failure
            // removes neither.
            OleDbTransaction t = DB.Handle.BeginTransaction();
            try
            {
                DB.Handle.Exec("delete from Sklad where ID_Produktu=?", t, id);
                DB.Handle.Exec("delete from Produkty where ID_Produktu=?", t, id);
                t.Commit();
            }
            catch (Exception ex)
            {
                t.Rollback();
                DB.Error(ex);
            }
            // After the delete no product is preferred, so -1 is passed.
            fillProducts(-1);
        }

        private void dodajElement_Click(object sender, EventArgs e)
        {
            int id = selectedProduct();
            // Adding needs both a current product and a chosen element.
            if (id < 0 || element.SelectedValue == null) return;
            try
            {
                DB.Handle.Exec("insert into Sklad (ID_Produktu, ID_Element, Ilosc) values (?, ?, ?)", null,
                    id, Convert.ToInt32(element.SelectedValue), Convert.ToDecimal(ilosc.Text));
                showProduct();
            }
            catch (Exception ex)
            {
                DB.Error(ex);
            }
        }

        private void zapiszElement_Click(object sender, EventArgs e)
        {
            int id = selectedProduct();
            int el = selectedElement();
            if (id < 0 || el < 0) return;
            try
            {
                // The line is found by the product and the element of the current grid row, not
                // the combo, so choosing another element in the combo changes nothing here.
                DB.Handle.Exec("update Sklad set Ilosc=? where ID_Produktu=? and ID_Element=?", null, Convert.ToDecimal(ilosc.Text), id, el);
                showProduct();
            }
            catch (Exception ex)
            {
                DB.Error(ex);
            }
        }

        private void usunElement_Click(object sender, EventArgs e)
        {
            int id = selectedProduct();
            int el = selectedElement();
            if (id < 0 || el < 0) return;
            try
            {
                // Removes the one composition line of the current product and grid element;
                // showProduct then recomputes the cost.
                DB.Handle.Exec("delete from Sklad where ID_Produktu=? and ID_Element=?", null, id, el);
                showProduct();
            }
            catch (Exception ex)
            {
                DB.Error(ex);
            }
        }
    }
}
