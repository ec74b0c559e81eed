/*
 * Shows a dialog grid with one row per element. The price comes from Ceny through a left join, so
 * an element without a price shows an empty cell. Only the price column can be edited, and rows
 * cannot be added or deleted. DoInsert is called separately and rewrites Ceny for every listed row
 * in one transaction: it deletes the element's row, then inserts the edited price if one was
 * given.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Windows.Forms;

namespace Assembly
{
    /// <summary>
    /// The elements with their default net selling price from Ceny; after OK, DoInsert writes the
    /// prices back.
    /// </summary>
    public class DefaultPricesForm : Form
    {
        internal DataGridView ceny = new DataGridView();
        internal Button ok = new Button();
        private Button anuluj = new Button();

        public DefaultPricesForm()
        {
            Text = "Domyślne ceny";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new Size(460, 320);
            ceny.SetBounds(10, 10, 440, 265);
            ceny.AllowUserToAddRows = false;
            ceny.AllowUserToDeleteRows = false;
            ceny.RowHeadersVisible = false;
            ceny.Columns.Add("ID_Element", "ID_Element");
            ceny.Columns.Add("Element", "Element");
            ceny.Columns.Add("Cena_n", "Cena netto");
            ceny.Columns["ID_Element"].Visible = false;
            ceny.Columns["Element"].ReadOnly = true;
            ceny.Columns["Element"].Width = 320;
            ok.SetBounds(290, 285, 75, 25);
            ok.Text = "OK";
            ok.DialogResult = DialogResult.OK;
            anuluj.SetBounds(375, 285, 75, 25);
            anuluj.Text = "Anuluj";
            anuluj.DialogResult = DialogResult.Cancel;
            Controls.AddRange(new Control[] { ceny, ok, anuluj });
            AcceptButton = ok;
            CancelButton = anuluj;
            try
            {
                // The left join keeps elements that have no Ceny row. Their Cena_n is DBNull, and
                // its ToString gives an empty cell.
                DataTable table = DB.Handle.Query("select e.ID_Element, e.Typ_elementu, e.Obudowa, e.Nazwa, c.Cena_n from Elements e " +
                    "left join Ceny c on c.ID_Element = e.ID_Element order by e.Typ_elementu, e.Nazwa").Tables[0];
                foreach (DataRow dr in table.Rows)
                    ceny.Rows.Add(dr["ID_Element"], dr["Typ_elementu"] + " " + dr["Obudowa"] + " " + dr["Nazwa"], dr["Cena_n"].ToString());
            }
            catch (Exception e)
            {
                DB.Error(e);
            }
        }

        /// <summary>
        /// Replaces the Ceny rows of the listed elements; an empty price leaves the element without
        /// a default price.
        /// </summary>
        public void DoInsert()
        {
            // A single transaction covers every row, so one unparsable price rolls back every
            // change, including the deletes already run.
            OleDbTransaction t = DB.Handle.BeginTransaction();
            try
            {
                foreach (DataGridViewRow row in ceny.Rows)
                {
                    int id = Convert.ToInt32(row.Cells["ID_Element"].Value);
                    // Deleting before inserting leaves each listed element with at most one Ceny
                    // row.
                    DB.Handle.Exec("delete from Ceny where ID_Element=?", t, id);
                    object price = row.Cells["Cena_n"].Value;
                    // An empty or null cell keeps the delete above and inserts nothing, which
                    // clears the default price.
                    if (price == null || price is DBNull || price.ToString().Trim() == "") continue;
                    // Convert.ToDecimal parses the text with the current culture. Text such as
                    // "abc" throws a FormatException and lands in the rollback below.
                    DB.Handle.Exec("insert into Ceny (ID_Element, Cena_n) values (?, ?)", t, id, Convert.ToDecimal(price));
                }
                t.Commit();
            }
            catch (Exception e)
            {
                // The work is rolled back before the error is reported, and DoInsert does not
                // rethrow.
                t.Rollback();
                DB.Error(e);
            }
        }
    }
}
