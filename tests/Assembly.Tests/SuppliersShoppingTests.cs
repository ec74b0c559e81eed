/*
 * Checks the suppliers window (adding, editing and deleting) and the shopping window, which books
 * PZ receipts and deletes them. Open builds a new database with two elements and supplier 7 and
 * then selects that supplier. Line picks an element by its list index, types the quantity and
 * price and adds the line; przyjmij books the lines as one PZ document. Deleting a PZ is expected
 * to work only while none of its goods have been issued.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Xunit;

namespace Assembly.Tests
{
    public class SuppliersShoppingTests
    {
        static decimal Num(string sql) { return Convert.ToDecimal(DB.Handle.QueryScalar(sql, null)); }

        [Fact]
        public void SuppliersAreAddedEditedAndDeleted()
        {
            TestDb.Fresh();
            SuppliersForm f = new SuppliersForm();
            f.Show();
            try
            {
                f.nazwa.Text = "Elfa"; f.adres.Text = "Warszawa"; f.telefon.Text = "22 111";
                f.dodaj.PerformClick();
                f.nazwa.Text = "TME";
                f.dodaj.PerformClick();
                Assert.Equal(2, f.grid.Rows.Count);
                // Selecting a row loads its fields into the text boxes.
                f.grid.CurrentCell = f.grid.Rows[0].Cells[1];
                Assert.Equal("22 111", f.telefon.Text);
                f.adres.Text = "Łódź";
                f.zapisz.PerformClick();
                Assert.Equal("Łódź", DB.Handle.QueryScalar("select Adres from Dostawcy where Nazwa='Elfa'", null));
                // Deletes the current row, Elfa, after the question is answered Yes.
                Dialogs.Answer(DialogResult.Yes, () => f.usun.PerformClick());
                Assert.Equal("TME", DB.Handle.QueryScalar("select Nazwa from Dostawcy", null));
                Assert.Equal(1m, Num("select count(*) from Dostawcy"));
            }
            finally { f.Close(); }
        }

        static ShoppingForm Open()
        {
            TestDb.Fresh();
            DB.Handle.Exec("insert into Elements (ID_Element, Typ_elementu, Nazwa, VAT) values (1, 'Rezystor', '10k', 23)");
            DB.Handle.Exec("insert into Elements (ID_Element, Typ_elementu, Nazwa, VAT) values (2, 'Dioda', 'LED', 8)");
            DB.Handle.Exec("insert into Dostawcy (ID_Dostawcy, Nazwa) values (7, 'Elfa')");
            ShoppingForm f = new ShoppingForm();
            f.Show();
            f.dostawca.SelectedIndex = 0;
            return f;
        }

        // Element 0 is the LED (code 2), element 1 the resistor (code 1).
        static void Line(ShoppingForm f, int element, decimal qty, decimal price)
        {
            f.element.SelectedIndex = element;
            f.ilosc.Text = qty.ToString();
            f.cena.Text = price.ToString();
            f.dodajPozycje.PerformClick();
        }

        [Fact]
        public void APzBooksItsLinesAndIsDeletedWhileNothingWasIssued()
        {
            ShoppingForm f = Open();
            try
            {
                Line(f, 1, 10, 2.5m);
                Line(f, 0, 4, 1);
                f.przyjmij.PerformClick();
                DataTable m = DB.Handle.Query("select Kod, Ilosc, Ilosc_pozostala, Cena_zakupu_n, Cena_zakupu_b, Rodzaj from Magazyn where Numer_dok='PZ 00000000' order by Kod").Tables[0];
                // The gross price is net × (1 + VAT): 2.5 × 1.23 = 3.075 for the resistor and 1 ×
                // 1.08 = 1.08 for the LED. The remaining quantity starts equal to the quantity
                // received.
                Assert.Equal(new object[] { "1", 10m, 10m, 2.5m, 3.075m, "Przyjęcie" }, m.Rows[0].ItemArray);
                Assert.Equal(new object[] { "2", 4m, 4m, 1m, 1.08m, "Przyjęcie" }, m.Rows[1].ItemArray);
                // The chosen supplier is stored on the document.
                Assert.Equal(7m, Num("select ID_Dostawcy from MDokumenty where Numer_dok='PZ 00000000'"));
                // Booking clears the line list.
                Assert.Equal(0, f.pozycje.Rows.Count);

                Line(f, 0, 3, 1);
                f.przyjmij.PerformClick();
                Assert.Equal(2, f.dokumenty.Rows.Count);
                Assert.Equal("PZ 00000000", f.dokumenty.Rows[0].Cells[0].Value);
                Assert.Equal("Elfa", f.dokumenty.Rows[0].Cells[1].Value);
                // The second PZ takes the next number on the store counter.
                Assert.Equal("PZ 00000001", f.dokumenty.Rows[1].Cells[0].Value);

                f.dokumenty.CurrentCell = f.dokumenty.Rows[0].Cells[0];
                // The first PZ is deleted with no message: the resistor goes back to 0, and the
                // LED keeps the 3 from the second PZ.
                Assert.Empty(Dialogs.Answer(DialogResult.OK, () => f.usunDokument.PerformClick()));
                Assert.Equal(0m, Num("select Sum(Ilosc) from Magazyn where Skorygowany=0 and Kod='1'"));
                Assert.Equal(3m, Num("select Sum(Ilosc) from Magazyn where Skorygowany=0 and Kod='2'"));
            }
            finally { f.Close(); }
        }

        [Fact]
        public void APzFromWhichGoodsWereIssuedIsNotDeleted()
        {
            ShoppingForm f = Open();
            try
            {
                Line(f, 1, 5, 2);
                f.przyjmij.PerformClick();
                // Issues 2 of the 5 received, taken from this PZ.
                DB.RemFromStore(null, "1", 2, 2, 2.46m, "Wydanie", "RW 00000001", DateTime.Now);
                f.dokumenty.CurrentCell = f.dokumenty.Rows[0].Cells[0];
                var texts = Dialogs.Answer(DialogResult.OK, () => f.usunDokument.PerformClick());
                // The deletion is refused with one message containing "wydany", and the PZ keeps
                // its remaining 3.
                Assert.Contains("wydany", Assert.Single(texts));
                Assert.Equal(3m, Num("select Ilosc_pozostala from Magazyn where Numer_dok='PZ 00000000' and Skorygowany=0"));
            }
            finally { f.Close(); }
        }
    }
}
