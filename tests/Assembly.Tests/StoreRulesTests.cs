/*
 * Calls the store functions of DB directly, with fixed times, as the windows call them. The tests
 * cover issues under the four costing modes, an issue beyond the stock, corrections, undoing lines
 * and documents, availability and document counters. TwoLots books the later-dated lot first, so
 * any time order seen in the results comes from the dates and not from the booking order. Left
 * sums the remaining quantity on a document's current receipt lines.
 */
using System;
using System.Data;
using System.Linq;
using Xunit;

namespace Assembly.Tests
{
    /// <summary>
    /// The store rules of DB.cs, called as the windows call them, with explicit times.
    /// </summary>
    public class StoreRulesTests
    {
        /// <summary>
        /// Sep30 &lt; Oct1 &lt; Oct2 &lt; Oct3: issues on Oct2 come after both receipts, and
        /// corrections on Oct3 come after the issue.
        /// </summary>
        static readonly DateTime Sep30 = new DateTime(2026, 9, 30, 9, 0, 0), Oct1 = new DateTime(2026, 10, 1, 10, 0, 0),
            Oct2 = new DateTime(2026, 10, 2, 8, 0, 0), Oct3 = new DateTime(2026, 10, 3, 8, 0, 0);

        static string Element()
        {
            DB.Handle.Exec("insert into Elements (Nazwa, VAT) values ('R', 23)");
            // The new element's ID is read back as the highest ID.
            return DB.Handle.QueryScalar("select max(ID_Element) from Elements", null).ToString();
        }

        /// <summary>10 at 7 received on 1 October (booked first), 10 at 5 on 30 September.</summary>
        static string TwoLots(string mode)
        {
            TestDb.Fresh();
            DB.StoreMode = mode;
            string code = Element();
            DB.AddToStore(code, 10, 7, "Przyjęcie", "PZ2", Oct1);
            DB.AddToStore(code, 10, 5, "Przyjęcie", "PZ1", Sep30);
            return code;
        }

        static DataRow[] Rows(string where)
        {
            // The condition is pasted into the SQL text as given.
            return DB.Handle.Query("select * from Magazyn where " + where + " order by Id").Tables[0].Rows.Cast<DataRow>().ToArray();
        }

        static decimal Left(string doc)
        {
            // Ilosc>=0 leaves out issue lines, and Skorygowany=False leaves out lines that a
            // correction has replaced.
            return Rows("Numer_dok='" + doc + "' and Skorygowany=False and Ilosc>=0").Sum(r => Convert.ToDecimal(r["Ilosc_pozostala"]));
        }

        [Theory]
        [InlineData("ASC", 5, 0, 8)]
        [InlineData("DESC", 7, 8, 0)]
        public void FifoAndLifoTakeLotsInTimeOrderAcrossMonths(string mode, decimal buyPrice, decimal leftSep, decimal leftOct)
        {
            // ASC takes the 30 September lot at 5 first: 10 from it and 2 from the October lot,
            // leaving 0 and 8. DESC takes the October lot at 7 first, leaving 8 and 0.
            string code = TwoLots(mode);
            Assert.Equal(buyPrice, DB.GetBuyPrice(null, code));
            // Issues 12 at a net price of 9 and a gross price of 11.07, which is 9 × 1.23.
            DB.RemFromStore(code, 12, 9, 11.07m, "Wydanie", "RW1", Oct2);
            Assert.Equal(leftSep, Left("PZ1"));
            Assert.Equal(leftOct, Left("PZ2"));
            DataRow[] issue = Rows("Numer_dok='RW1'");
            Assert.Equal(new[] { -10m, -2m }, issue.Select(r => Convert.ToDecimal(r["Ilosc"])));
            Assert.Equal(mode == "ASC" ? new[] { 5m, 7m } : new[] { 7m, 5m }, issue.Select(r => Convert.ToDecimal(r["Cena_zakupu_n"])));
        }

        [Theory]
        [InlineData("AVGASC", 0, 8)]
        [InlineData("AVGDESC", 8, 0)]
        public void AverageModesPriceTheIssueAtTheWeightedAverage(string mode, decimal leftSep, decimal leftOct)
        {
            // The average is (10 × 5 + 10 × 7) / 20 = 6. Lots are used up in the same date order
            // as ASC and DESC, but every issue line is priced at 6.
            string code = TwoLots(mode);
            Assert.Equal(6m, DB.GetBuyPrice(null, code));
            DB.RemFromStore(code, 12, 9, 11.07m, "Wydanie", "RW1", Oct2);
            Assert.Equal(leftSep, Left("PZ1"));
            Assert.Equal(leftOct, Left("PZ2"));
            Assert.All(Rows("Numer_dok='RW1'"), r => Assert.Equal(6m, Convert.ToDecimal(r["Cena_zakupu_n"])));
        }

        [Fact]
        public void AShortIssueBooksTheShortfallAndItsCorrectionGivesItBackAsALeftLot()
        {
            TestDb.Fresh();
            DB.StoreMode = "ASC";
            string code = Element();
            DB.AddToStore(code, 10, 5, "Przyjęcie", "PZ1", Sep30);
            // Only 10 are in stock, so the issue of 12 books a second line for the 2 that are
            // missing.
            DB.RemFromStore(code, 12, 9, 11.07m, "Wydanie", "RW1", Oct2);
            DataRow shortfall = Rows("Numer_dok='RW1'").Last();
            Assert.Equal(-2m, Convert.ToDecimal(shortfall["Ilosc"]));
            Assert.Equal(-2m, Convert.ToDecimal(shortfall["Ilosc_pozostala"]));
            Assert.Equal(DBNull.Value, shortfall["Historia"]);
            // The line for the missing 2 has remaining -2, no Historia, and the price 5 of the lot
            // that was used last.
            Assert.Equal(5m, Convert.ToDecimal(shortfall["Cena_zakupu_n"]));

            decimal missing;
            Assert.False(DB.IsItemAvailable(null, code, 1, out missing));
            // The stock stands at -2, so taking 1 more leaves 3 missing.
            Assert.Equal(3m, missing);

            // Correcting the issue to 0 gives the 10 back to PZ1, and the missing 2 stay as a
            // current issue line with Ilosc 0 and remaining 2.
            DB.Corect(code, "RW1", 0, 9, 11.07m, Oct3);
            Assert.Equal(10m, Left("PZ1"));
            DataRow left = Rows("Numer_dok='RW1' and Skorygowany=False").Single();
            Assert.Equal(0m, Convert.ToDecimal(left["Ilosc"]));
            Assert.Equal(2m, Convert.ToDecimal(left["Ilosc_pozostala"]));
        }

        [Fact]
        public void ReceiptCorrectionReplacesTheLotAndSetsTheAveragePrice()
        {
            TestDb.Fresh();
            DB.StoreMode = "ASC";
            string code = Element();
            DB.AddToStore(code, 10, 5, "Przyjęcie", "PZ1", Sep30);
            // Correcting the receipt to 10 at 6 marks the old line as corrected and books a new
            // current Przyjęcie line, so both the buy price and the average for 10 become 6.
            DB.Corect(code, "PZ1", 10, 6, 7.38m, Oct1);
            Assert.True((bool)Rows("Numer_dok='PZ1'").First()["Skorygowany"]);
            DataRow lot = Rows("Numer_dok='PZ1' and Skorygowany=False").Single();
            Assert.Equal("Przyjęcie", lot["Rodzaj"]);
            Assert.Equal(6m, DB.GetBuyPrice(null, code));
            Assert.Equal(6m, DB.GetAvgBuyPrice(null, code, 10));
        }

        [Fact]
        public void AnIssueLineCorrectedTwiceGivesItsGoodsBackOnce()
        {
            string code = TwoLots("ASC");
            DB.RemFromStore(code, 12, 9, 11.07m, "Wydanie", "RW1", Oct2);
            // The first correction leaves 2 of the 12 (PZ1 keeps 8, PZ2 is full again), and the
            // second correction leaves 1. If goods went back only once per step, PZ1 ends with 9
            // and PZ2 with 10.
            DB.Corect(code, "RW1", 2, 9, 11.07m, Oct3);
            DB.Corect(code, "RW1", 1, 9, 11.07m, Oct3.AddHours(1));
            Assert.Equal(9m, Left("PZ1"));
            Assert.Equal(10m, Left("PZ2"));
            decimal rest;
            // 9 + 10 = 19 are available, so nothing is missing.
            Assert.True(DB.IsItemAvailable(null, code, 19, out rest));
            Assert.Equal(0m, rest);
        }

        [Fact]
        public void CorectSetZeroUndoesALineAndCorectSetZerosADocument()
        {
            string code = TwoLots("ASC");
            string other = Element();
            // A second element also has a PZ1, so one document number covers two elements.
            DB.AddToStore(other, 4, 3, "Przyjęcie", "PZ1", Sep30);
            DB.RemFromStore(code, 12, 9, 11.07m, "Wydanie", "RW1", Oct2);
            // PZ1 cannot be edited for the element while RW1 holds goods taken from it.
            Assert.False(DB.CanBeEdited(null, "PZ1", code));
            Assert.True(DB.CanBeEdited(null, "RW1", code));

            var t = DB.Handle.BeginTransaction();
            // The transaction is committed explicitly before the rows are read.
            DB.CorectSetZero(t, code, "RW1", Oct3);
            t.Commit();
            Assert.Empty(Rows("Numer_dok='RW1' and Skorygowany=False and Ilosc<>0"));
            Assert.True(DB.CanBeEdited(null, "PZ1", code));

            t = DB.Handle.BeginTransaction();
            // CorectSetZeros zeroes every line of PZ1, for both elements: the other element has
            // none left, PZ1 of the first element is at 0, and PZ2 keeps its 10.
            DB.CorectSetZeros(t, "PZ1", Oct3);
            t.Commit();
            decimal missing;
            Assert.False(DB.IsItemAvailable(null, other, 1, out missing));
            Assert.Equal(1m, missing);
            Assert.Equal(10m, Left("PZ2"));
            Assert.Equal(0m, Left("PZ1"));
        }

        [Fact]
        public void DocumentNumbersAndPairedCounters()
        {
            TestDb.Fresh();
            // Store document numbers have eight digits and start at 00000000.
            Assert.Equal("00000000", DB.GetNextStoreDocNumber(null));
            DB.AddToDocuments(null, "PZ 00000000");
            DB.AddToDocuments(null, "RW 00000001");
            // PZ and RW share one counter, so the next number after 00000001 is 00000002.
            Assert.Equal("00000002", DB.GetNextStoreDocNumber(null));

            DB.Handle.Exec("update Tdokumenty set Indeks=3 where Nazwa like 'Faktura%'");
            // The two Faktura counters are paired: lowering one lowers both from 3 to 2.
            DB.DecreaseDocIndex(null, "Faktura VAT + odcinek płatności");
            DB.DecreaseDocIndex(null, "Rachunek");
            DataTable t = DB.Handle.Query("select Nazwa, Indeks from Tdokumenty order by Nazwa").Tables[0];
            // Ordered by name, the two Faktura counters come first at 2; the other two counters
            // are expected at 0, so lowering Rachunek leaves it at 0.
            Assert.Equal(new[] { 2m, 2m, 0m, 0m }, t.Rows.Cast<DataRow>().Select(r => Convert.ToDecimal(r["Indeks"])));
        }
    }
}
