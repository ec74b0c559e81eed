/*
 * Drives the products window: building a product from store elements and costing it, saving and
 * reopening it, deleting it after confirmation, and closing the window when no database is loaded.
 * Each test starts from a new database through TestDb.Fresh, and open creates and shows a new
 * window.
 */
using System;
using System.Windows.Forms;
using Xunit;

namespace Assembly.Tests
{
    public class ProductsFormTests
    {
        private static ProductsForm open()
        {
            ProductsForm f = new ProductsForm();
            f.Show();
            return f;
        }

        [Fact]
        public void AProductCostsWhatItsElementsTakeFromTheStoreAndStays()
        {
            TestDb.Fresh();
            DB.StoreMode = "ASC";
            DB.Handle.Exec("insert into Elements (ID_Element, Typ_elementu, Obudowa, Nazwa, VAT) values (1, 'Rezystor', '0805', '10k', 23)");
            // The lot at 7 is booked first but dated later than the lot at 5.
            DB.AddToStore(null, "1", 10, 7, "Przyjęcie", "PZ 2", new DateTime(2026, 2, 5));
            DB.AddToStore(null, "1", 10, 5, "Przyjęcie", "PZ 1", new DateTime(2026, 1, 5));
            ProductsForm f = open();
            f.nazwa.Text = "Zasilacz";
            f.dodaj.PerformClick();
            f.ilosc.Text = "12";
            f.dodajElement.PerformClick();
            // In ASC order 12 pieces cost 10 × 5 + 2 × 7 = 64, so the earlier-dated lot is used
            // first even though it was booked second.
            Assert.Equal("Koszt produktu: 64.0000", f.koszt.Text);
            f.ilosc.Text = "5";
            f.zapiszElement.PerformClick();
            // At 5 pieces the whole quantity comes from the lot at 5: 5 × 5 = 25.
            Assert.Equal("Koszt produktu: 25.0000", f.koszt.Text);
            f.nazwa.Text = "Zasilacz 5V";
            f.zapisz.PerformClick();
            f.Close();

            // A new window reloads the saved product: its name, its composition line, that line's
            // quantity and its cost.
            f = open();
            Assert.Equal("Zasilacz 5V", f.nazwa.Text);
            Assert.Equal("10k", f.sklad.Rows[0].Cells["Nazwa"].Value);
            Assert.Equal("5", f.ilosc.Text);
            Assert.Equal("Koszt produktu: 25.0000", f.koszt.Text);
            f.usunElement.PerformClick();
            // Removing the only composition line empties the grid and brings the cost to zero.
            Assert.Equal(0, f.sklad.Rows.Count);
            Assert.Equal("Koszt produktu: 0.0000", f.koszt.Text);
            f.Close();
        }

        [Fact]
        public void DeletingAProductAsksFirstAndTakesItsElementsAlong()
        {
            TestDb.Fresh();
            DB.Handle.Exec("insert into Elements (ID_Element, Nazwa) values (1, '10k')");
            DB.Handle.Exec("insert into Produkty (ID_Produktu, Nazwa) values (1, 'Zasilacz')");
            DB.Handle.Exec("insert into Sklad (ID_Produktu, ID_Element, Ilosc) values (1, 1, 2)");
            ProductsForm f = open();
            // Answering No keeps the product.
            Dialogs.Answer(DialogResult.No, () => f.usun.PerformClick());
            Assert.Equal(1, f.produkty.Rows.Count);
            // The confirmation text names the product; after Yes the product and its Sklad rows
            // are gone.
            Assert.Contains("Zasilacz", Dialogs.Answer(DialogResult.Yes, () => f.usun.PerformClick())[0]);
            Assert.Equal(0, f.produkty.Rows.Count);
            Assert.Equal(0m, Convert.ToDecimal(DB.Handle.QueryScalar("select count(*) from Sklad", null)));
            f.Close();
        }

        [Fact]
        public void ReloadClosesTheWindowWithoutADatabase()
        {
            TestDb.Fresh();
            ProductsForm f = open();
            // Program.DbLoaded is static, so it is set back in finally for the tests that follow.
            Program.DbLoaded = false;
            try
            {
                f.Reload();
                Assert.True(f.IsDisposed);
            }
            finally
            {
                Program.DbLoaded = true;
            }
        }
    }
}
