/*
 * Drives the store window FStore against a new database and checks stock, issue lines and
 * documents after button clicks. Open builds the database in ASC mode with one element and two
 * receipt lots of 10, then shows the window. Each test fills the window's text boxes, clicks its
 * buttons and reads the results from the element grid's Stan cell, the Magazyn grid and direct
 * queries. Every test calls Open, so no store state carries over from an earlier test, and every
 * test closes the window in finally.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Assembly.Tests
{
    public class FStoreTests
    {
        /// <summary>
        /// One element with lots of 10 at 5 (older) and 10 at 7, the window shown on it.
        /// </summary>
        private static FStore Open()
        {
            TestDb.Fresh();
            // With ASC the issue of 12 below is expected to take the whole lot at 5 first and then
            // 2 from the lot at 7.
            DB.StoreMode = "ASC";
            DB.Handle.Exec("insert into Elements (ID_Element,Typ_elementu,Obudowa,Nazwa,VAT) values (1,'Rezystor','0805','1k',23)");
            DB.AddToStore("1", 10, 5, "Przyjęcie", "PZ 1", new DateTime(2026, 1, 5));
            DB.AddToStore("1", 10, 7, "Przyjęcie", "PZ 2", new DateTime(2026, 2, 5));
            FStore f = new FStore();
            f.Show();
            return f;
        }

        private static decimal Stock(FStore f)
        {
            // Row 0 is the only element in the grid; its Stan cell holds the element's total
            // stock, which is 20 right after Open.
            return Convert.ToDecimal(f.elementy.Rows[0].Cells["Stan"].Value);
        }

        private static void SelectIssue(FStore f)
        {
            // Picks the first Magazyn grid row whose document number starts with "RW ", which
            // marks an issue line; First throws if the grid has no issue.
            DataGridViewRow r = f.magazyn.Rows.Cast<DataGridViewRow>().First(x => x.Cells["Numer_dok"].Value.ToString().StartsWith("RW "));
            f.magazyn.CurrentCell = r.Cells[0];
        }

        [Fact]
        public void AnIssueTakesLotsInCostingOrderAndItsCorrectionAndDeletionGiveStockBack()
        {
            FStore f = Open();
            try
            {
                Assert.Equal(20m, Stock(f));
                // The shown price is 5.0000, the price of the lot that ASC takes first.
                Assert.Equal("5.0000", f.elementy.Rows[0].Cells["Cena"].FormattedValue);

                f.ilosc.Text = "12";
                f.wydanie.PerformClick();
                // 20 in stock minus the 12 issued leaves 8.
                Assert.Equal(8m, Stock(f));
                // Issue lines are the rows with negative Ilosc; ordering by Id gives them in the
                // order they were booked.
                DataTable issued = DB.Handle.Query("select Ilosc,Cena_zakupu_n,Rodzaj,Numer_dok from Magazyn where Ilosc<0 order by Id").Tables[0];
                Assert.Equal(new[] { -10m, -2m }, issued.Rows.Cast<DataRow>().Select(r => Convert.ToDecimal(r["Ilosc"])));
                Assert.Equal(new[] { 5m, 7m }, issued.Rows.Cast<DataRow>().Select(r => Convert.ToDecimal(r["Cena_zakupu_n"])));
                Assert.Equal("Wydanie", issued.Rows[0]["Rodzaj"]);
                // The issue is the first store document, so it gets number 00000000 from the
                // shared store counter, with the RW prefix.
                Assert.Equal("RW 00000000", issued.Rows[0]["Numer_dok"]);
                Assert.Equal(1m, Convert.ToDecimal(DB.Handle.QueryScalar("select count(*) from MDokumenty where Numer_dok='RW 00000000'", null)));

                SelectIssue(f);
                f.nowaIlosc.Text = "5";
                f.nowaCena.Text = "5";
                f.korekta.PerformClick();
                // Stock is expected at 15, which is 20 minus the corrected quantity of 5.
                Assert.Equal(15m, Stock(f));

                // The row is looked up again because the grid now holds the corrected lines.
                SelectIssue(f);
                f.usun.PerformClick();
                // Deleting the issue gives all its goods back, so stock returns to 20 and no issue
                // row is left in the grid.
                Assert.Equal(20m, Stock(f));
                Assert.DoesNotContain(f.magazyn.Rows.Cast<DataGridViewRow>(), r => r.Cells["Numer_dok"].Value.ToString().StartsWith("RW "));
            }
            finally
            {
                f.Close();
            }
        }

        [Fact]
        public void AReceiptLineAnIssueTookFromCannotBeCorrected()
        {
            FStore f = Open();
            try
            {
                f.ilosc.Text = "3";
                f.wydanie.PerformClick();
                // Row 0 of the Magazyn grid is the line that the issue of 3 took from.
                f.magazyn.CurrentCell = f.magazyn.Rows[0].Cells[0];
                f.nowaIlosc.Text = "1";
                f.nowaCena.Text = "1";
                // Dialogs.Answer answers every dialog with OK and returns the shown texts; exactly
                // one refusal containing "nie można" is expected.
                List<string> texts = Dialogs.Answer(DialogResult.OK, () => f.korekta.PerformClick());
                Assert.Contains("nie można", texts.Single());
                // Stock stays at 20 - 3 = 17, because the refused correction changes nothing.
                Assert.Equal(17m, Stock(f));
            }
            finally
            {
                f.Close();
            }
        }

        [Fact]
        public void AnIssuePastTheStockBooksNothingSaysWhatIsMissingAndOpensShopping()
        {
            FStore f = Open();
            // The shopping window opens as an MDI child of Program.MF, so a main form must exist
            // before the issue.
            Program.MF = new MainForm();
            try
            {
                f.ilosc.Text = "25";
                List<string> texts = Dialogs.Answer(DialogResult.OK, () => f.wydanie.PerformClick());
                // Asking 25 of 20 reports the 5 that are missing.
                Assert.Contains("Brakuje: 5", texts.Single());
                Assert.Contains(Program.MF.MdiChildren, c => c is ShoppingForm);
                Assert.Equal(20m, Stock(f));
                // There are no issue lines and no MDokumenty row, so nothing is booked.
                Assert.Equal(0m, Convert.ToDecimal(DB.Handle.QueryScalar("select count(*) from Magazyn where Ilosc<0", null)));
                Assert.Equal(0m, Convert.ToDecimal(DB.Handle.QueryScalar("select count(*) from MDokumenty", null)));
            }
            finally
            {
                f.Close();
                // The ShoppingForm children opened by the refusal are closed as well.
                foreach (Form c in Program.MF.MdiChildren) c.Close();
            }
        }
    }
}
