/*
 * Drives ElementsForm through its internal controls on a fresh database, and checks
 * RowCalcComparer's order on rows of a grid built by hand. It also checks that a column width
 * survives closing and reopening the form inside MainForm, and how TolerationCombo lists
 * tolerations and maps its entries to values.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Assembly.Tests
{
    public class ElementsFormTests
    {
        static string[] names(DataGridView g)
        {
            // Reads the Nazwa cell of each row in the grid's current display order.
            return g.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["Nazwa"].Value.ToString()).ToArray();
        }

        static void add(ElementsForm f, string typ, string nazwa, decimal tol)
        {
            // Package, packaging and VAT are fixed, so only type, name and tolerance differ
            // between the elements added.
            f.typ.Text = typ; f.obudowa.Text = "0805"; f.nazwa.Text = nazwa; f.tolerancja.Value = tol; f.opak.Text = "T"; f.vat.Text = "23";
            f.dodaj.PerformClick();
        }

        [Fact]
        public void ElementsAreAddedEditedAndDeleted()
        {
            TestDb.Fresh();
            ElementsForm f = new ElementsForm();
            f.Show();
            try
            {
                add(f, "R", "R 10k", 5);
                add(f, "R", "R 2k2", 1);
                // The grid's ascending order puts R 2k2 ahead of R 10k, unlike plain character
                // order, and the element added last is the selected one.
                Assert.Equal(new[] { "R 2k2", "R 10k" }, names(f.grid));
                Assert.Equal("R 2k2", f.grid.SelectedRows[0].Cells["Nazwa"].Value);

                // A header click with null args is expected to flip the grid to descending order.
                f.grid_ColumnHeaderMouseClick(f.grid, null);
                Assert.Equal(new[] { "R 10k", "R 2k2" }, names(f.grid));

                f.nazwa.Text = "R 4k7";
                // Index 0 of the tolerance list is the empty entry, which is expected to store
                // NULL and show an empty cell. The VAT typed as 23 comes back as decimal 23.
                f.tolerancja.SelectedIndex = 0;
                f.zapisz.PerformClick();
                DataRow row = DB.Handle.Query("select * from Elements where Nazwa='R 4k7'").Tables[0].Rows[0];
                Assert.Equal(DBNull.Value, row["Tolerancja"]);
                Assert.Equal(23m, row["VAT"]);
                Assert.Equal("", f.grid.SelectedRows[0].Cells["Tolerancja"].Value);
                Assert.Equal(new[] { "R 10k", "R 4k7" }, names(f.grid));

                Dialogs.Answer(DialogResult.No, () => f.usun.PerformClick());
                Assert.Equal(2, f.grid.Rows.Count);
                Assert.Contains("Usunąć element 'R 4k7' ?", Dialogs.Answer(DialogResult.Yes, () => f.usun.PerformClick()));
                Assert.Equal(new[] { "R 10k" }, names(f.grid));
                Assert.Equal(1, Convert.ToInt32(DB.Handle.QueryScalar("select count(*) from Elements", null)));
            }
            finally
            {
                f.Close();
            }
        }

        [Fact]
        public void RowCalcComparerOrdersByTypePackageNameToleranceAndPackaging()
        {
            DataGridView g = new DataGridView();
            foreach (string c in new[] { "Typ_elementu", "Obudowa", "Nazwa", "Tolerancja", "Opak" }) g.Columns.Add(c, c);
            Func<string[], DataGridViewRow> row = v => g.Rows[g.Rows.Add(v)];
            // The rows are listed in ascending order. Type decides first (C before R), then
            // package, then name, then tolerance, with an empty tolerance ahead of any value.
            // Packaging comes last, as e1 and e2 differ only in A and B.
            DataGridViewRow a = row(new[] { "C", "0603", "9", "", "" });
            DataGridViewRow b = row(new[] { "R", "0402", "1", "", "" });
            DataGridViewRow c1 = row(new[] { "R", "0603", "R 2k2", "5", "A" });
            DataGridViewRow e1 = row(new[] { "R", "0603", "R 10k", "", "A" });
            DataGridViewRow e2 = row(new[] { "R", "0603", "R 10k", "", "B" });
            DataGridViewRow c2 = row(new[] { "R", "0603", "R 10k", "1", "A" });
            DataGridViewRow c3 = row(new[] { "R", "0603", "R 10k", "5", "A" });
            DataGridViewRow c4 = row(new[] { "R", "0603", "R 10k", "5", "B" });
            RowCalcComparer asc = new RowCalcComparer(SortOrder.Ascending);
            DataGridViewRow[] ordered = { a, b, c1, e1, e2, c2, c3, c4 };
            for (int i = 0; i + 1 < ordered.Length; i++)
            {
                // Each neighbouring pair is checked both ways, so the comparer must give opposite
                // signs when its arguments are swapped.
                Assert.True(asc.Compare(ordered[i], ordered[i + 1]) < 0);
                Assert.True(asc.Compare(ordered[i + 1], ordered[i]) > 0);
            }
            Assert.Equal(0, asc.Compare(c4, row(new[] { "R", "0603", "R 10k", "5", "B" })));

            RowCalcComparer desc = new RowCalcComparer(SortOrder.Descending);
            // Descending reverses the sign: c1 precedes c2 in ascending order, so here it compares
            // greater.
            Assert.True(desc.Compare(c1, c2) > 0);
            Assert.True(desc.Compare(a, b) > 0);
            new RowCalcComparer(SortOrder.Ascending);
        }

        [Fact]
        public void ColumnWidthsComeBackAfterReopening()
        {
            TestDb.Fresh();
            MainForm mf = MainFormTests.Show();
            try
            {
                mf.Elements();
                ((ElementsForm)mf.MdiChildren[0]).grid.Columns["Nazwa"].Width = 217;
                mf.MdiChildren[0].Close();
                mf.Elements();
                Assert.Equal(217, ((ElementsForm)mf.MdiChildren[0]).grid.Columns["Nazwa"].Width);
            }
            finally
            {
                Dialogs.Answer(DialogResult.No, () => mf.Close());
            }
        }

        [Fact]
        public void TolerationComboListsTolerationsAndGivesItsValue()
        {
            TestDb.Fresh();
            DB.Handle.Exec("insert into Tolerations (`Wartość`) values (50)");
            DB.Handle.Exec("insert into Tolerations (`Wartość`) values (0.5)");
            TolerationCombo t = new TolerationCombo();
            // The five tolerations of a fresh database and the two inserted ones are expected in
            // numeric order after a leading empty entry, each shown with a percent sign.
            Assert.Equal(new object[] { "", "0.5%", "1%", "2%", "5%", "10%", "20%", "50%" }, t.Items.Cast<object>().ToArray());
            t.Value = 10;
            Assert.Equal("10%", t.SelectedItem);
            Assert.Equal(10m, t.Value);
            t.SelectedIndex = 0;
            // The empty entry stands for -1, and setting -1 selects it again.
            Assert.Equal(-1m, t.Value);
            t.Value = 0.5m;
            Assert.Equal(0.5m, t.Value);
            t.Value = -1;
            Assert.Equal(0, t.SelectedIndex);
        }
    }
}
