/*
 * Drives the sale window: default prices entered in DefaultPricesForm prefill a sale line, sale
 * documents are numbered on Tdokumenty counters, only the newest document can be deleted, and a
 * sale beyond the stock is refused. Stock rebuilds the database with one element and one receipt
 * at price 5, dated a day before now. Sell fills one line and saves it inside Dialogs.Answer,
 * which answers every message with OK and returns the texts shown. Delete selects a document by
 * its exact number and clicks delete in the same way.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Assembly.Tests
{
    public class SaleFormTests
    {
        static void Stock(decimal quantity)
        {
            TestDb.Fresh();
            DB.Handle.Exec("insert into Elements (ID_Element, Typ_elementu, Obudowa, Nazwa, VAT) values (1, 'Rezystor', '0805', '1k', 23)");
            DB.AddToStore("1", quantity, 5m, "Przyjęcie", "PZ 00000000", DateTime.Now.AddDays(-1));
        }

        static List<string> Sell(SaleForm f, string type, decimal quantity, decimal price)
        {
            return Dialogs.Answer(DialogResult.OK, () =>
            {
                f.typ.SelectedItem = type;
                // The price is typed after the element is picked, because picking the element
                // fills cena with its default price.
                f.element.SelectedIndex = 0;
                f.ilosc.Text = quantity.ToString();
                f.cena.Text = price.ToString();
                f.dodaj.PerformClick();
                f.zapisz.PerformClick();
            });
        }

        static decimal Num(string sql) { return Convert.ToDecimal(DB.Handle.QueryScalar(sql, null)); }

        static List<string> Delete(SaleForm f, string number)
        {
            // FindStringExact returns -1 for an unknown number, which leaves nothing selected.
            f.dokumenty.SelectedIndex = f.dokumenty.FindStringExact(number);
            return Dialogs.Answer(DialogResult.OK, () => f.usun.PerformClick());
        }

        [Fact]
        public void DefaultPricesSetInTheDialogPrefillTheSaleLine()
        {
            Stock(10);
            foreach (decimal price in new[] { 7m, 12.5m })
            {
                DefaultPricesForm d = new DefaultPricesForm();
                d.ceny.Rows[0].Cells["Cena_n"].Value = price;
                // DoInsert runs only when the dialog closes with OK.
                Dialogs.Answer(DialogResult.OK, () => { if (d.ShowDialog() == DialogResult.OK) d.DoInsert(); });
            }
            // Saving twice for the same element keeps one Ceny row, and the later price 12.5
            // replaces 7.
            Assert.Equal(1m, Num("select count(*) from Ceny"));
            SaleForm f = new SaleForm();
            f.Show();
            f.element.SelectedIndex = 0;
            Assert.Equal(12.5m, decimal.Parse(f.cena.Text));

            // A price emptied in its cell, as the user does it, takes the element's price away.
            DefaultPricesForm c = new DefaultPricesForm();
            // The cell is emptied through its editing control during Shown, as a user would do it,
            // and then OK is clicked.
            c.Shown += delegate
            {
                c.ceny.CurrentCell = c.ceny.Rows[0].Cells["Cena_n"];
                c.ceny.BeginEdit(true);
                c.ceny.EditingControl.Text = "";
                c.ceny.EndEdit();
                c.ok.PerformClick();
            };
            Dialogs.Answer(DialogResult.OK, () => { if (c.ShowDialog() == DialogResult.OK) c.DoInsert(); });
            Assert.Equal(0m, Num("select count(*) from Ceny"));
            // The selection goes through -1 so that picking index 0 again counts as a change and
            // the prefill runs again.
            f.element.SelectedIndex = -1;
            f.element.SelectedIndex = 0;
            Assert.Equal("", f.cena.Text);
            f.Close();
        }

        [Fact]
        public void SalesAreNumberedOnTheSharedCounterAndOnlyTheNewestCanBeDeleted()
        {
            Stock(10);
            SaleForm f = new SaleForm();
            f.Show();
            // The first sale shows no message.
            Assert.Empty(Sell(f, "Faktura VAT", 2, 10m));
            Sell(f, "Faktura VAT", 2, 10m);
            Sell(f, "Faktura VAT + odcinek płatności", 2, 10m);
            // Both Faktura types draw their numbers from one sequence, so the third document is
            // numbered 3 whatever its type.
            Assert.Equal(new[] { "Faktura VAT 1", "Faktura VAT 2", "Faktura VAT + odcinek płatności 3" },
                f.dokumenty.Items.Cast<object>().Select(o => o.ToString()));
            // 10 received minus 3 sales of 2 leaves 4.
            Assert.Equal(4m, Num("select sum(Ilosc) from Magazyn where Skorygowany=0 and Kod='1'"));
            Assert.Equal(10m, Num("select Cena_sprzedazy_n from Magazyn where Numer_dok='Faktura VAT 1'"));
            // The gross price is the net 10 plus 23% VAT: 12.3.
            Assert.Equal(12.3m, Num("select Cena_sprzedazy_b from Magazyn where Numer_dok='Faktura VAT 1'"));
            // The two Faktura counters each stand at 3, which gives a sum of 6.
            Assert.Equal(6m, Num("select sum(Indeks) from Tdokumenty"));

            // Deleting a document that is not the newest is refused with a message naming number
            // 3, and the stock stays at 4.
            Assert.EndsWith("numerze 3", Delete(f, "Faktura VAT 2")[0]);
            Assert.Equal(4m, Num("select sum(Ilosc) from Magazyn where Skorygowany=0 and Kod='1'"));

            // Deleting the newest document shows no message, gives its 2 pieces back (4 + 2 = 6)
            // and lowers both paired counters to 2.
            Assert.Empty(Delete(f, "Faktura VAT + odcinek płatności 3"));
            Assert.Equal(6m, Num("select sum(Ilosc) from Magazyn where Skorygowany=0 and Kod='1'"));
            Assert.Equal(4m, Num("select sum(Indeks) from Tdokumenty"));
            Assert.Equal(2, f.dokumenty.Items.Count);

            Sell(f, "Faktura VAT", 1, 10m);
            // The freed number 3 is reused.
            Assert.Equal("Faktura VAT 3", f.dokumenty.Items[2].ToString());
            f.Close();
        }

        [Fact]
        public void ShortStockSaysWhatIsMissingOpensShoppingAndBooksNothing()
        {
            Stock(1);
            Program.MF = new MainForm();
            SaleForm f = new SaleForm();
            f.Show();
            List<string> texts = Sell(f, "Rachunek", 3, 10m);
            // One in stock and 3 asked for leaves 2 missing; the shopping window opens as well.
            Assert.Contains("Brakuje 2", texts[0]);
            Assert.Contains(Program.MF.MdiChildren, c => c is ShoppingForm);

            // Two lines of the element, each within the stock and together beyond it.
            f.pozycje.Items.Clear();
            f.ilosc.Text = "1";
            f.dodaj.PerformClick();
            // One line of 1 plus the line of 1 added by Sell makes 2 against a stock of 1, so 1 is
            // missing.
            Assert.Contains("Brakuje 1", Sell(f, "Rachunek", 1, 10m)[0]);
            Assert.Equal(0m, Num("select sum(Indeks) from Tdokumenty"));
            // Nothing is booked: the counters stay at 0, and Magazyn holds only the received 1.
            Assert.Equal(1m, Num("select sum(Ilosc) from Magazyn"));
            f.Close();
        }
    }
}
