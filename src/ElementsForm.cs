/*
 * Shows the Elements table in an unbound, read-only grid, with an edit panel whose six fields
 * follow the grid's visible columns. Selecting a row copies its cells into the fields. Dodaj,
 * Zapisz and Usuń run an insert, an update or a delete with values from fields. fill then re-reads
 * the whole table, sorts it with RowCalcComparer and reselects the affected ID. A header click
 * only flips the sort direction. Column widths go through SizesSettings under the key
 * "ElementsForm", and Reload closes the form when no database is loaded.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace Assembly
{
    /// <summary>
    /// The element catalogue (Elements) in an unbound grid sorted by RowCalcComparer, with fields
    /// to add, change and delete an element.
    /// </summary>
    public class ElementsForm : Form, IReloadableForm
    {
        internal DataGridView grid = new DataGridView();
        internal TextBox typ = new TextBox();
        internal TextBox obudowa = new TextBox();
        internal TextBox nazwa = new TextBox();
        internal TolerationCombo tolerancja = new TolerationCombo();
        internal TextBox opak = new TextBox();
        internal TextBox vat = new TextBox();
        internal Button dodaj = new Button();
        internal Button zapisz = new Button();
        internal Button usun = new Button();
        /// <summary>
        /// Starts ascending, so the first header click sorts descending.
        /// </summary>
        private SortOrder order = SortOrder.Ascending;

        public ElementsForm()
        {
            Text = "Elementy (składniki)";
            Width = 700;
            Height = 420;
            grid.Dock = DockStyle.Fill;
            grid.ReadOnly = true;
            grid.AllowUserToAddRows = false;
            grid.AllowUserToDeleteRows = false;
            grid.MultiSelect = false;
            grid.RowHeadersVisible = false;
            grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            addColumn("ID_Element", "ID");
            addColumn("Typ_elementu", "Typ elementu");
            addColumn("Obudowa", "Obudowa");
            addColumn("Nazwa", "Nazwa");
            addColumn("Tolerancja", "Tolerancja [%]");
            addColumn("Opak", "Opakowanie");
            addColumn("VAT", "VAT [%]");
            grid.Columns["ID_Element"].Visible = false;
            grid.ColumnHeaderMouseClick += new DataGridViewCellMouseEventHandler(grid_ColumnHeaderMouseClick);
            grid.SelectionChanged += new EventHandler(grid_SelectionChanged);

            Panel panel = new Panel();
            panel.Dock = DockStyle.Bottom;
            panel.Height = 70;
            // The order matches grid columns 1 to 6, so label i takes the header of column i+1 and
            // skips the hidden ID column.
            Control[] fields = { typ, obudowa, nazwa, tolerancja, opak, vat };
            for (int i = 0; i < fields.Length; i++)
            {
                Label l = new Label();
                l.Text = grid.Columns[i + 1].HeaderText;
                // Each field sits 100 pixels right of the previous one; nazwa (i = 2) is placed at
                // x = 210.
                l.SetBounds(10 + 100 * i, 5, 95, 15);
                fields[i].SetBounds(10 + 100 * i, 22, 95, 20);
                panel.Controls.Add(l);
                panel.Controls.Add(fields[i]);
            }
            dodaj.Text = "Dodaj";
            zapisz.Text = "Zapisz";
            usun.Text = "Usuń";
            dodaj.SetBounds(10, 45, 75, 23);
            zapisz.SetBounds(90, 45, 75, 23);
            usun.SetBounds(170, 45, 75, 23);
            panel.Controls.AddRange(new Control[] { dodaj, zapisz, usun });
            dodaj.Click += new EventHandler(dodaj_Click);
            zapisz.Click += new EventHandler(zapisz_Click);
            usun.Click += new EventHandler(usun_Click);
            Controls.Add(grid);
            Controls.Add(panel);

            // Called after all columns exist, with the same key that FormClosing uses when it
            // saves.
            SizesSettings.GetDataColSizes(grid, "ElementsForm");
            FormClosing += delegate { SizesSettings.SaveDataColSizes(grid, "ElementsForm"); };
            // The ID -1 matches no row, so nothing is preselected.
            fill(-1);
        }

        private void addColumn(string name, string header)
        {
            int i = grid.Columns.Add(name, header);
            // With programmatic mode a header click does not sort on its own.
            // grid_ColumnHeaderMouseClick does the sorting.
            grid.Columns[i].SortMode = DataGridViewColumnSortMode.Programmatic;
        }

        public void Reload()
        {
            if (!Program.DbLoaded)
            {
                Close();
                return;
            }
            // Passes the current ID so the same element stays selected after the re-read.
            fill(selectedId());
        }

        /// <summary>
        /// Reads all elements into the grid (NULLs as empty strings, which RowCalcComparer needs),
        /// sorts them and selects the row of the given ID when there is one.
        /// </summary>
        private void fill(int id)
        {
            // Cleared before the query, so if the query fails the grid stays empty.
            grid.Rows.Clear();
            try
            {
                DataTable t = DB.Handle.Query("select ID_Element,Typ_elementu,Obudowa,Nazwa,Tolerancja,Opak,VAT from Elements").Tables[0];
                // Rows get their values before they join the grid, which may select one on adding.
                DataGridViewRow[] rows = new DataGridViewRow[t.Rows.Count];
                for (int i = 0; i < rows.Length; i++)
                {
                    rows[i] = new DataGridViewRow();
                    // Every value is stored as its text, so a VAT of 23 becomes the string "23".
                    // The comparer and the ID lookups below work on these strings.
                    rows[i].CreateCells(grid, Array.ConvertAll(t.Rows[i].ItemArray, v => (object)v.ToString()));
                }
                grid.Rows.AddRange(rows);
            }
            catch (Exception e)
            {
                DB.Error(e);
            }
            // Sorting runs even after a failed query, on whatever rows are present.
            sort();
            foreach (DataGridViewRow r in grid.Rows)
            {
                // IDs are compared as strings because the cells hold text. The loop does not stop
                // at a match, so the last matching row would become current.
                if (r.Cells["ID_Element"].Value.ToString() == id.ToString())
                {
                    // Setting CurrentCell in full-row mode selects that row, which raises
                    // SelectionChanged and fills the edit fields.
                    grid.CurrentCell = r.Cells["Nazwa"];
                }
            }
        }

        private void sort()
        {
            grid.Sort(new RowCalcComparer(order));
        }

        internal void grid_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // The clicked column is ignored; only the direction of the single comparer changes.
            order = order == SortOrder.Ascending ? SortOrder.Descending : SortOrder.Ascending;
            sort();
        }

        private int selectedId()
        {
            if (grid.SelectedRows.Count == 0) return -1;
            // The cell holds text, which Convert.ToInt32 parses back to the ID.
            return Convert.ToInt32(grid.SelectedRows[0].Cells["ID_Element"].Value);
        }

        private void grid_SelectionChanged(object sender, EventArgs e)
        {
            if (grid.SelectedRows.Count == 0) return;
            DataGridViewRow r = grid.SelectedRows[0];
            typ.Text = r.Cells["Typ_elementu"].Value.ToString();
            obudowa.Text = r.Cells["Obudowa"].Value.ToString();
            nazwa.Text = r.Cells["Nazwa"].Value.ToString();
            // An empty tolerance selects the combo's first item, or no item when the combo is
            // empty.
            if (r.Cells["Tolerancja"].Value.ToString() == "")
                tolerancja.SelectedIndex = tolerancja.Items.Count > 0 ? 0 : -1;
            else
                tolerancja.Value = Convert.ToDecimal(r.Cells["Tolerancja"].Value);
            opak.Text = r.Cells["Opak"].Value.ToString();
            vat.Text = r.Cells["VAT"].Value.ToString();
        }

        /// <summary>
        /// The fields in column order, then any extra values; no tolerance (-1) and an empty VAT are
        /// stored as NULL.
        /// </summary>
        private object[] fields(params object[] extra)
        {
            // VAT text is parsed with the current culture. Non-numeric text throws here, inside
            // the callers' try blocks, so it reaches DB.Error.
            object[] f = { typ.Text, obudowa.Text, nazwa.Text, tolerancja.Value == -1 ? (object)DBNull.Value : tolerancja.Value,
                opak.Text, vat.Text.Trim() == "" ? (object)DBNull.Value : Convert.ToDecimal(vat.Text) };
            // Extra values come after the six fields. fields(id) therefore gives seven values for
            // the update's seven placeholders, with the ID last for its where clause.
            Array.Resize(ref f, f.Length + extra.Length);
            extra.CopyTo(f, f.Length - extra.Length);
            return f;
        }

        private void dodaj_Click(object sender, EventArgs e)
        {
            int id;
            try
            {
                DB.Handle.Exec("insert into Elements (Typ_elementu,Obudowa,Nazwa,Tolerancja,Opak,VAT) values (?,?,?,?,?,?)", null, fields());
                // The new row's ID is taken as the highest ID_Element after the insert.
                id = Convert.ToInt32(DB.Handle.QueryScalar("select max(ID_Element) from Elements", null));
            }
            catch (Exception ex)
            {
                DB.Error(ex);
                // Returns so that fill runs only with an ID read after a successful insert.
                return;
            }
            fill(id);
        }

        private void zapisz_Click(object sender, EventArgs e)
        {
            int id = selectedId();
            // Nothing is selected, so there is nothing to update.
            if (id < 0) return;
            try
            {
                DB.Handle.Exec("update Elements set Typ_elementu=?,Obudowa=?,Nazwa=?,Tolerancja=?,Opak=?,VAT=? where ID_Element=?", null, fields(id));
            }
            catch (Exception ex)
            {
                DB.Error(ex);
                return;
            }
            fill(id);
        }

        private void usun_Click(object sender, EventArgs e)
        {
            int id = selectedId();
            if (id < 0) return;
            // The confirmation names the element from the selected row's Nazwa cell.
            if (Msg.ShowYesNo("Usunąć element '" + grid.SelectedRows[0].Cells["Nazwa"].Value + "' ?") == DialogResult.No) return;
            try
            {
                DB.Handle.Exec("delete from Elements where ID_Element=?", null, id);
            }
            catch (Exception ex)
            {
                DB.Error(ex);
                return;
            }
            // The deleted row cannot be reselected, so -1 is passed.
            fill(-1);
        }
    }
}
