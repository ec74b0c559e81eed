/*
 * Shows the rows of the Dostawcy table in a read-only grid that selects one whole row at a time.
 * The current row is copied into three text boxes, and the add, save and delete buttons write
 * those boxes back with SQL. Each button handler, and Reload, which also runs on Load, ends in
 * fill. fill requeries the whole table, reselects a row by its ID and then calls the selection
 * handler itself, so the text boxes match the grid after every refill. When no database is loaded,
 * Reload closes the form instead of querying.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Assembly
{
    /// <summary>
    /// The suppliers (Dostawcy) in a grid; the fields below it edit the selected one.
    /// </summary>
    public class SuppliersForm : Form, IReloadableForm
    {
        internal DataGridView grid = new DataGridView();
        internal TextBox nazwa = new TextBox();
        internal TextBox adres = new TextBox();
        internal TextBox telefon = new TextBox();
        internal Button dodaj = new Button();
        internal Button zapisz = new Button();
        internal Button usun = new Button();

        public SuppliersForm()
        {
            Text = "Dostawcy";
            ClientSize = new Size(560, 340);
            grid.SetBounds(10, 10, 540, 220);
            grid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            grid.ReadOnly = true;
            grid.AllowUserToAddRows = grid.AllowUserToDeleteRows = false;
            grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            grid.MultiSelect = false;
            // The columns follow the order of fill's select list, because fill adds each row from
            // its ItemArray by position. Column 0 keeps the ID hidden for selectedId and for the
            // ID comparison in fill.
            grid.Columns.Add("ID_Dostawcy", "ID");
            grid.Columns.Add("Nazwa", "Nazwa");
            grid.Columns.Add("Adres", "Adres");
            grid.Columns.Add("Telefon", "Telefon");
            grid.Columns[0].Visible = false;
            grid.SelectionChanged += new EventHandler(grid_SelectionChanged);
            Controls.Add(grid);
            TextBox[] boxes = { nazwa, adres, telefon };
            string[] captions = { "Nazwa", "Adres", "Telefon" };
            for (int i = 0; i < boxes.Length; i++)
            {
                Label l = new Label();
                l.Text = captions[i];
                // Rows are 30 pixels apart and each label sits 3 pixels below its box's top, so
                // for i = 2 the box is at y 300 and its label at y 303.
                l.SetBounds(10, 243 + 30 * i, 70, 20);
                boxes[i].SetBounds(80, 240 + 30 * i, 340, 20);
                l.Anchor = boxes[i].Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
                Controls.AddRange(new Control[] { l, boxes[i] });
            }
            Button[] buttons = { dodaj, zapisz, usun };
            string[] texts = { "Dodaj", "Zapisz", "Usuń" };
            for (int i = 0; i < buttons.Length; i++)
            {
                buttons[i].Text = texts[i];
                // Buttons stack 32 pixels apart from y 238, so Usuń (i = 2) lands at y 302 along
                // the right edge.
                buttons[i].SetBounds(460, 238 + 32 * i, 90, 25);
                buttons[i].Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
                Controls.Add(buttons[i]);
            }
            dodaj.Click += new EventHandler(dodaj_Click);
            zapisz.Click += new EventHandler(zapisz_Click);
            usun.Click += new EventHandler(usun_Click);
            Load += delegate { Reload(); };
        }

        public void Reload()
        {
            if (!Program.DbLoaded)
            {
                Close();
                return;
            }
            // The current ID is read before fill clears the grid, so the same supplier stays
            // selected after the requery if it still exists.
            fill(selectedId());
        }

        /// <summary>
        /// Reads the suppliers again and selects the one with the given ID if it is still there.
        /// </summary>
        private void fill(object selectId)
        {
            grid.Rows.Clear();
            foreach (DataRow dr in DB.Handle.Query("select ID_Dostawcy, Nazwa, Adres, Telefon from Dostawcy order by ID_Dostawcy").Tables[0].Rows)
            {
                int i = grid.Rows.Add(dr.ItemArray);
                // IDs are compared as text, so a boxed number of another type, such as the scalar
                // from dodaj_Click, still matches the row's value. Cell 1 is made current because
                // DataGridView refuses to make a hidden cell current.
                if (selectId != null && dr["ID_Dostawcy"].ToString() == selectId.ToString())
                    grid.CurrentCell = grid.Rows[i].Cells[1];
            }
            grid_SelectionChanged(null, null);
        }

        private object selectedId()
        {
            return grid.CurrentRow == null ? null : grid.CurrentRow.Cells[0].Value;
        }

        private void grid_SelectionChanged(object sender, EventArgs e)
        {
            DataGridViewRow r = grid.CurrentRow;
            // Convert.ToString gives an empty string for a DBNull cell, so an empty address or
            // phone shows as an empty box.
            nazwa.Text = r == null ? "" : Convert.ToString(r.Cells[1].Value);
            adres.Text = r == null ? "" : Convert.ToString(r.Cells[2].Value);
            telefon.Text = r == null ? "" : Convert.ToString(r.Cells[3].Value);
        }

        private void dodaj_Click(object sender, EventArgs e)
        {
            object id = null;
            try
            {
                DB.Handle.Exec("insert into Dostawcy (Nazwa, Adres, Telefon) values (?, ?, ?)", null, nazwa.Text, adres.Text, telefon.Text);
                // The new row's ID is taken as the highest ID in the table. If the insert or this
                // query throws, id stays null and fill reselects nothing by ID.
                id = DB.Handle.QueryScalar("select max(ID_Dostawcy) from Dostawcy", null);
            }
            catch (Exception ex)
            {
                DB.Error(ex);
            }
            fill(id);
        }

        private void zapisz_Click(object sender, EventArgs e)
        {
            object id = selectedId();
            if (id == null) return;
            try
            {
                DB.Handle.Exec("update Dostawcy set Nazwa=?, Adres=?, Telefon=? where ID_Dostawcy=?", null, nazwa.Text, adres.Text, telefon.Text, id);
            }
            catch (Exception ex)
            {
                DB.Error(ex);
            }
            fill(id);
        }

        private void usun_Click(object sender, EventArgs e)
        {
            object id = selectedId();
            if (id == null) return;
            // Only a No answer stops the deletion; the question names the supplier from the
            // visible Nazwa cell.
            if (Msg.ShowYesNo("Usunąć dostawcę '" + grid.CurrentRow.Cells[1].Value + "' ?") == DialogResult.No) return;
            try
            {
                DB.Handle.Exec("delete from Dostawcy where ID_Dostawcy=?", null, id);
            }
            catch (Exception ex)
            {
                DB.Error(ex);
            }
            // The deleted ID no longer exists, so there is nothing to reselect.
            fill(null);
        }
    }
}
