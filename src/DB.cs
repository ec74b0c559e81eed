/*
 * Wraps one shared OleDb connection to a Jet database file and builds a stock ledger on the
 * Magazyn table. Receipts insert lots whose Ilosc_pozostala counts what is left. Issues consume
 * lots in the order StoreMode sets and write negative rows that point back to their source lot
 * through Historia. Corrections mark rows Skorygowany, give the quantities back and post the line
 * again. Connect must run before any static helper, because they all go through the shared
 * instance. Each ledger operation has one overload that joins a caller's transaction and a wrapper
 * that opens, commits or rolls back its own.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Globalization;
using System.Windows.Forms;

namespace Assembly
{
    public class DB
    {
        public const string AdminPassword = "ADMIN_PASSWORD_PLACEHOLDER";

        public static string Logged = "admin";

        /// <summary>
        /// Custom numeric format with four decimal places, so 12.5 formats as 12.5000 with the
        /// current culture's decimal separator; the short variant below gives 12.50.
        /// </summary>
        public static string currencyFormat = "##############0.0000";

        public static string shortCurrencyFormat = "##############0.00";

        /// <summary>
        /// Chooses how lots are consumed and costed in RemFromStore, GetBuyPrice and
        /// GetAvgBuyPrice. "ASC" and "AVGASC" take the oldest Data_utw first, and "DESC" and
        /// "AVGDESC" take the newest first. The AVG modes price issues at the average cost. Any
        /// other value adds no ORDER BY clause.
        /// </summary>
        public static string StoreMode = "ASC";

        public static bool StoreOn = true;
        
        public static string StoreZeroBehave = "inform_goto_pz";

        /// <summary>
        /// The single instance behind Handle and every static helper; it stays null until Connect
        /// runs.
        /// </summary>
        static DB thisdb;
        OleDbConnection db = null;

        private DB(string name)
        {
            db = new OleDbConnection(@"Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + name);
            db.Open();
        }

        /// <summary>
        /// Returns the first column of the first row, or null when the query yields no rows. The
        /// values bind in order to the ? placeholders in the query, because OleDb matches
        /// parameters by position, so sharing the name "p" does no harm.
        /// </summary>
        public object QueryScalar(string query, OleDbTransaction t, params object[] values)
        {
            OleDbCommand cmd = new OleDbCommand(query, db);
            cmd.Transaction = t;
            foreach (object v in values) cmd.Parameters.AddWithValue("p", v);
            return cmd.ExecuteScalar();
        }
        public DataSet Query(string query)
        {
            return Query(query, null);
        }
        /// <summary>
        /// Runs the query inside the given transaction, which may be null, and returns a DataSet
        /// filled by the adapter; the rows are in Tables[0].
        /// </summary>
        public DataSet Query(string query, OleDbTransaction t, params object[] values)
        {
            OleDbCommand cmd = new OleDbCommand(query, db);
            cmd.Transaction = t;
            foreach (object v in values) cmd.Parameters.AddWithValue("p", v);
            OleDbDataAdapter adapter = new OleDbDataAdapter(cmd);
            DataSet ret = new DataSet();
            adapter.Fill(ret);
            return ret;
        }
        public static void Error(Exception e)
        {
            // The message is the fixed text followed by the exception's message.
            MessageBox.Show("Operacja nie powiodła się: " + e.Message);
        }

        public int Exec(string query)
        {
            return Exec(query, null);
        }

        /// <summary>
        /// Returns the number of rows affected. Parameters bind by position in the same way as in
        /// QueryScalar.
        /// </summary>
        public int Exec(string query, OleDbTransaction t, params object[] values)
        {
            OleDbCommand cmd = new OleDbCommand(query, db);
            cmd.Transaction = t;
            foreach (object v in values) cmd.Parameters.AddWithValue("p", v);
            return cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Closes any earlier connection before replacing the shared instance, so only one
        /// connection stays open at a time.
        /// </summary>
        public static void Connect(string file)
        {
            if (thisdb!=null)
                thisdb.Connection.Close();
            thisdb = new DB(file);
        }

        public static void Connect()
        {
            if (thisdb != null)
                thisdb.Connection.Close();
            // Opens db.mdb from the application's base directory.
            thisdb = new DB(AppDomain.CurrentDomain.BaseDirectory + "db.mdb");
        }


        /// <summary>
        /// Closes the connection but keeps the instance, so Handle still returns it afterwards.
        /// </summary>
        public static void Close()
        {
            if (thisdb != null)
                thisdb.Connection.Close();
        }

        public static DB Handle { get { return thisdb; } }
        public OleDbTransaction BeginTransaction()
        {
            return db.BeginTransaction();
        }

        public OleDbConnection Connection { get { return db; } }

        /// <summary>
        /// The command gets the connection but no transaction. While a transaction is open, OleDb
        /// requires the caller to set Transaction before running the command.
        /// </summary>
        public OleDbCommand NewCommand(string q)
        {
            OleDbCommand ret = new OleDbCommand(q);
            ret.Connection = db;
            return ret;
        }

        /// <summary>
        /// Parses with the current culture and writes with the invariant one, so "1,5" under a
        /// culture that uses a comma becomes "1.5". Input that is not numeric throws, which aborts
        /// the caller.
        /// </summary>
        public static string MakeDbNumber(string s)
        {
            return Convert.ToDecimal(s).ToString(NumberFormatInfo.InvariantInfo);
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal; null passes
        /// through.
        /// </summary>
        private static string MakeDbText(string s)
        {
            return s == null ? s : s.Replace("'", "''");
        }

        /// <summary>
        /// No zero padding, so month 3 and day 7 give "-3-7".
        /// </summary>
        public static string ToUDateString(DateTime dt)
        {
            return dt.Year.ToString() + "-" + dt.Month + "-" + dt.Day.ToString();
        }

        /// <summary>
        /// The time parts are not padded either: 9:05:00 becomes "9:5:0".
        /// </summary>
        public static string ToUDateTimeString(DateTime dt)
        {
            return dt.Year.ToString() + "-" + dt.Month + "-" + dt.Day.ToString() +
                " " + dt.Hour+":"+dt.Minute+":"+dt.Second;
        }

        public static void DecreaseDocIndex(OleDbTransaction t, string docName)
        {
            // If no row matches, or no Indeks converts, index stays 0 and the new value is clamped
            // to 0.
            int index = 0;
            DataTable table = thisdb.Query("select Indeks from Tdokumenty where Nazwa='" + MakeDbText(docName) + "'", t).Tables[0];
            // When several rows match, the last value that converts wins, and a value that fails
            // to convert keeps the previous one.
            foreach (DataRow dr in table.Rows)
            {
                try
                {
                    index = Convert.ToInt32(dr["Indeks"]);
                }
                catch (Exception) { }
            }
            // Counts down by one but never below zero: Indeks 5 becomes 4, and 0 stays 0.
            int newIndex = Math.Max(index - 1, 0);
            // The two names in each pair share one counter, so both rows get the same decremented
            // value whichever name is passed.
            if (docName == "Faktura VAT + odcinek płatności" || docName == "Faktura VAT")
            {
                thisdb.Exec("update Tdokumenty set Indeks=" + newIndex.ToString()+
                    " where Nazwa='Faktura VAT'", t);
                thisdb.Exec("update Tdokumenty set Indeks=" + newIndex.ToString() +
                    " where Nazwa='Faktura VAT + odcinek płatności'", t);
            }
            else if (docName == "Rachunek + odcinek płatności" || docName=="Rachunek")
            {
                thisdb.Exec("update Tdokumenty set Indeks=" + newIndex.ToString() +
                    " where Nazwa='Rachunek'", t);
                thisdb.Exec("update Tdokumenty set Indeks=" + newIndex.ToString() +
                    " where Nazwa='Rachunek + odcinek płatności'", t);
            }
            else
                thisdb.Exec("update Tdokumenty set Indeks=" + newIndex.ToString() +
                    " where Nazwa='" + MakeDbText(docName) + "'", t);
        }

        /// <summary>
        /// Inserts a new lot with Ilosc and Ilosc_pozostala both set to quantity, so the whole lot
        /// is available and counts toward GetBuyPrice and IsItemAvailable.
        /// </summary>
        public static void AddToStore(OleDbTransaction t, string code, decimal quantity, decimal price_n, string typ,
            string doc_number, DateTime datetime)
        {
            decimal brutto_price = 0;
            // code must parse as a number here, because it is matched against ID_Element; a
            // non-numeric code throws.
            DataTable vat_table = thisdb.Query("select VAT from Elements where ID_Element=" + MakeDbNumber(code), t).Tables[0];
            foreach (DataRow dr in vat_table.Rows)
            {
                decimal vat = 0;
                try
                {
                    // VAT is stored as a percentage: 23 gives 0.23, and a value that does not
                    // convert counts as 0.
                    vat = Convert.ToDecimal(dr["VAT"]) / 100;
                }
                catch (Exception)
                {
                    vat = 0;
                }
                // With VAT 23 and a net price of 10 this gives 12.3. If Elements has no row for
                // the code, the gross price stays 0.
                brutto_price = price_n + vat * price_n;
            }

            string addquery = "insert into Magazyn (Kod,Data_utw,Data_mod,Ilosc,Cena_zakupu_n,Cena_zakupu_b,Rodzaj,Numer_dok,Ilosc_pozostala) values(";

            addquery += @"'" + MakeDbText(code) + "',";
            addquery += @"'" + ToUDateTimeString(datetime) + "',";
            addquery += @"'" + ToUDateTimeString(datetime) + "',";
            addquery += @"'" + quantity + "',";
            addquery += @"'" + price_n.ToString("f4") + "',";
            addquery += @"'" + brutto_price.ToString("f4") + "',";
            addquery += @"'" + MakeDbText(typ) + "',";
            addquery += @"'" + MakeDbText(doc_number) + "',";
            addquery += @"'" + quantity + "'";
            addquery += ")";

            thisdb.Exec(addquery,t);

        }

        /// <summary>
        /// Same insert as AddToStore, except Ilosc is 0 while Ilosc_pozostala holds quantity. The
        /// lot can still be drawn from by RemFromStore, because its Ilosc is non-negative and it
        /// has a remainder. GetBuyPrice skips it because it only counts Ilosc above 0, and it adds
        /// nothing to the Sum(Ilosc) in IsItemAvailable.
        /// </summary>
        public static void AddToStoreLeft(OleDbTransaction t, string code, decimal quantity, decimal price_n, string typ,
            string doc_number, DateTime datetime)
        {
            decimal brutto_price = 0;
            DataTable vat_table = thisdb.Query("select VAT from Elements where ID_Element=" + MakeDbNumber(code), t).Tables[0];
            foreach (DataRow dr in vat_table.Rows)
            {
                decimal vat = 0;
                try
                {
                    vat = Convert.ToDecimal(dr["VAT"]) / 100;
                }
                catch (Exception)
                {
                    vat = 0;
                }
                brutto_price = price_n + vat * price_n;
            }

            string addquery = "insert into Magazyn (Kod,Data_utw,Data_mod,Ilosc,Cena_zakupu_n,Cena_zakupu_b,Rodzaj,Numer_dok,Ilosc_pozostala) values(";

            addquery += @"'" + MakeDbText(code) + "',";
            addquery += @"'" + ToUDateTimeString(datetime) + "',";
            addquery += @"'" + ToUDateTimeString(datetime) + "',";
            addquery += @"'" + 0 + "',";
            addquery += @"'" + price_n.ToString("f4") + "',";
            addquery += @"'" + brutto_price.ToString("f4") + "',";
            addquery += @"'" + MakeDbText(typ) + "',";
            addquery += @"'" + MakeDbText(doc_number) + "',";
            addquery += @"'" + quantity + "'";
            addquery += ")";

            thisdb.Exec(addquery, t);

        }
        
        /// <summary>
        /// Issues quantity by consuming lots in StoreMode order. Each lot it draws from gets its
        /// Ilosc_pozostala lowered, and each draw also writes a negative history row whose Historia
        /// holds the lot's ID. Any quantity that cannot be covered is written as one more negative
        /// row without Historia.
        /// </summary>
        public static void RemFromStore(OleDbTransaction t, string code, decimal quantity, decimal price_n,
            decimal price_b, string typ,
            string doc_number, DateTime datetime)
        {
            decimal netto_selling_price = 0;

            decimal brutto_selling_price = 0;
            decimal vat = 0m;
            DataTable vat_table = thisdb.Query("select VAT from Elements where ID_Element=" + MakeDbNumber(code), t).Tables[0];
            foreach (DataRow dr in vat_table.Rows)
            {
                    // The selling price is only set when Elements has a row for the code;
                    // otherwise the net and gross selling prices both stay 0.
                    netto_selling_price = price_n;

                try
                {
                    vat = Convert.ToDecimal(dr["VAT"]) / 100;
                }
                catch (Exception)
                {
                    vat = 0;
                }
                try
                {
                    // Gross selling price is net times (1 + VAT): net 10 at VAT 0.23 gives 12.30.
                    brutto_selling_price = netto_selling_price * (1 + vat);
                }
                catch (Exception)
                {
                    brutto_selling_price = netto_selling_price;
                }
            }

            string order="";
            switch (StoreMode)
            {
                case "ASC": order = " ORDER BY Data_utw ASC"; break;
                case "DESC": order = " ORDER BY Data_utw DESC"; break;
                case "AVGASC": order = " ORDER BY Data_utw ASC"; break;
                case "AVGDESC": order = " ORDER BY Data_utw DESC"; break;
            }

            // Only rows not yet corrected are considered, so lots replaced by Corect are never
            // drawn from.
            string addquery = "select * from Magazyn where Kod='"+MakeDbText(code)+"' AND Skorygowany=" +
                false+ order;

            // The average cost is rounded through its gross value. With a net cost of 10.004 and
            // VAT 0.23, the gross is 12.30492, which rounds to 12.30, and the net becomes 12.30 /
            // 1.23 = 10. Net and gross therefore match a gross value with two decimals.
            decimal avg_price = GetBuyPrice(t, code);
            decimal avg_brutto_price = avg_price * (1 + vat);
            avg_brutto_price=Math.Round(avg_brutto_price, 2);
            avg_price = avg_brutto_price / (1 + vat);
            DataTable mag_table = thisdb.Query(addquery,t).Tables[0];
            foreach (DataRow dr in mag_table.Rows)
            {
                decimal remaining = Convert.ToDecimal(dr["Ilosc_pozostala"]);
                // Only lots with stock left and a non-negative Ilosc qualify, which admits
                // receipts and AddToStoreLeft lots but excludes issue rows.
                if (remaining > 0 && Convert.ToDecimal(dr["Ilosc"]) >= 0)
                {
                    // Takes as much as the lot holds, up to what is still needed. Asking for 5
                    // from lots of 3 and 4 takes 3 from the first (remaining 0) and 2 from the
                    // second (remaining 2).
                    decimal rq = Math.Min(remaining, quantity);

                    thisdb.Exec("update Magazyn set Ilosc_pozostala='" +
                        Convert.ToString(remaining - rq)+
                        "' where Id=" + dr["Id"].ToString(),t);

                    string addhis = "insert into Magazyn (Kod,Data_utw,Data_mod,Ilosc,Cena_zakupu_n,Cena_zakupu_b,Cena_sprzedazy_n,Cena_sprzedazy_b,Rodzaj,Numer_dok,Ilosc_pozostala,Historia) values(";
                    addhis += @"'" + MakeDbText(code) + "',";
                    addhis += @"'" + ToUDateTimeString(datetime) + "',";
                    addhis += @"'" + ToUDateTimeString(datetime) + "',";
                    // Ilosc and Ilosc_pozostala of the history row are both the negated draw, so
                    // CanBeEdited sees them as equal and the Sum(Ilosc) in IsItemAvailable drops
                    // by the amount issued.
                    addhis += @"'" + rq * -1 + "',";
                    // ASC and DESC copy the cost of the lot being drawn from, while the AVG modes
                    // write the rounded average cost for every draw.
                    if (StoreMode == "ASC" || StoreMode == "DESC")
                    {
                        addhis += @"'" + dr["Cena_zakupu_n"].ToString() + "',";
                        addhis += @"'" + dr["Cena_zakupu_b"].ToString() + "',";
                    }
                    else if (StoreMode == "AVGASC" || StoreMode == "AVGDESC")
                    {
                        addhis += @"'" + avg_price.ToString("f4") + "',";
                        addhis += @"'" + avg_brutto_price.ToString("f4") + "',";
                    }
                    addhis += @"'" + price_n + "',";
                    addhis += @"'" + brutto_selling_price + "',";
                    addhis += @"'" + MakeDbText(typ) + "',";
                    addhis += @"'" + MakeDbText(doc_number) + "',";
                    addhis += @"'" + rq * -1 + "',";
                    // Historia links this row to its source lot, which is how Corect later returns
                    // the quantity to that lot.
                    addhis += @"'" + dr["ID"].ToString() + "'";
                    addhis += ")";
                    thisdb.Exec(addhis, t);

                    quantity -= rq;
                    if (quantity <= 0)
                        break;
                }
            }
            // Stock ran short. With 3 available and 5 requested, a row with Ilosc -2 is written at
            // the average cost with no Historia, so Corect later returns it through
            // AddToStoreLeft.
            if (quantity > 0)
            {
                string addhis = "insert into Magazyn (Kod,Data_utw,Data_mod,Ilosc,Cena_zakupu_n,Cena_zakupu_b,Cena_sprzedazy_n,Cena_sprzedazy_b,Rodzaj,Numer_dok,Ilosc_pozostala) values(";
                addhis += @"'" + MakeDbText(code) + "',";
                addhis += @"'" + ToUDateTimeString(datetime) + "',";
                addhis += @"'" + ToUDateTimeString(datetime) + "',";
                addhis += @"'" + quantity * -1 + "',";
                addhis += @"'" + avg_price.ToString("f4") + "',";
                addhis += @"'" + avg_brutto_price.ToString("f4") + "',";
                addhis += @"'" + price_n.ToString("f4") + "',";
                addhis += @"'" + brutto_selling_price.ToString("f4") + "',";
                addhis += @"'" + MakeDbText(typ) + "',";
                addhis += @"'" + MakeDbText(doc_number) + "',";
                addhis += @"'" + quantity * -1 + "'";
                addhis += ")";
                thisdb.Exec(addhis,t);
            }
        }

        /// <summary>
        /// Runs the transactional overload in its own transaction. On any exception it rolls back
        /// and shows a message without rethrowing, so the caller cannot tell that it failed.
        /// </summary>
        public static void  AddToStore(string code, decimal quantity, decimal price_n, string typ,
            string doc_number, DateTime datetime)
        {
            OleDbTransaction t = thisdb.BeginTransaction();
            try
            {
                AddToStore(t, code, quantity, price_n, typ, doc_number, datetime);
                t.Commit();
            }
            catch (Exception)
            {
                t.Rollback();
                MessageBox.Show("Błąd zapisu do bazy danych");
            }

        }

        public static void AddToStoreLeft(string code, decimal quantity, decimal price_n, string typ,
            string doc_number, DateTime datetime)
        {
            OleDbTransaction t = thisdb.BeginTransaction();
            try
            {
                AddToStoreLeft(t, code, quantity, price_n, typ, doc_number, datetime);
                t.Commit();
            }
            catch (Exception)
            {
                t.Rollback();
                MessageBox.Show("Błąd zapisu do bazy danych");
            }

        }

        /// <summary>
        /// Same commit-or-rollback wrapper as the AddToStore wrapper; failures only show a message.
        /// </summary>
        public static void RemFromStore(string code, decimal quantity, decimal price_n,
            decimal price_b, string typ,
            string doc_number, DateTime datetime)
        {
            OleDbTransaction t = thisdb.BeginTransaction();
            try
            {
                RemFromStore(t, code, quantity, price_n, price_b, typ, doc_number, datetime);
                t.Commit();
            }
            catch (Exception)
            {
                t.Rollback();
                MessageBox.Show("Błąd zapisu do bazy danych");
            }

        }

        /// <summary>
        /// Corrects one document line. Its uncorrected rows are marked Skorygowany so that costing,
        /// availability and later corrections ignore them. Each issue row's quantity goes back to its source lot, or to a
        /// new AddToStoreLeft lot when it had none. The line is then posted again with the new
        /// values. Receipt rows are corrected only while nothing has been issued from them
        /// (remaining equals Ilosc).
        /// </summary>
        public static void Corect(OleDbTransaction t, string code, string doc_number, 
            decimal new_quantity, decimal new_price_n, decimal new_price_b, DateTime datetime)
        {
            // Set by the rows processed below, with the last qualifying row deciding. If it stays
            // "nothing", nothing is posted again.
            string mode = "nothing";
            string typ = "";

            // Only uncorrected rows of this code and document are read, so rows written by an
            // earlier correction can be corrected again but marked rows cannot.
            DataTable table= thisdb.Query("select Id,Ilosc,Ilosc_pozostala,Rodzaj,Historia from Magazyn where Kod='" + MakeDbText(code) + "'" +
                " AND Numer_dok='" + MakeDbText(doc_number) + "' AND Skorygowany=" + false,t).Tables[0];
            foreach (DataRow dr in table.Rows)
            {
                {
                    // A receipt row that has been partly issued fails this test. It is neither
                    // marked nor counted, so it stays active and the mode is not set from it.
                    if (Convert.ToDecimal(dr["Ilosc"]) >= 0 &&
                        Convert.ToDecimal(dr["Ilosc_pozostala"]) == Convert.ToDecimal(dr["Ilosc"]))
                    {
                        // Marking a row also moves its Data_utw to the correction time.
                        thisdb.Exec("update Magazyn set Skorygowany=" + true + ", Data_utw='"+ToUDateTimeString(datetime)+"' where Id=" +
                            dr["Id"].ToString(),t);
                        mode = "Przyjęcie";
                        typ = dr["Rodzaj"].ToString();
                    }
                    else if (Convert.ToDecimal(dr["Ilosc"]) < 0)
                    {
                        thisdb.Exec("update Magazyn set Skorygowany=" + true + ", Data_utw='" + ToUDateTimeString(datetime) + "' where Id=" +
                            dr["Id"].ToString(), t);
                        decimal price = 0;
                        try
                        {
                            // The issue row's own recorded cost, or 0 if it cannot be read, is
                            // used when its quantity has to come back as a new lot.
                            price = Convert.ToDecimal(thisdb.QueryScalar("select Cena_zakupu_n from Magazyn where Id=" + dr["Id"].ToString(),t));
                        }
                        catch (Exception)
                        {
                            price = 0;
                        }
                        if (dr["Historia"].ToString() != "")
                        {
                            decimal rem = Convert.ToDecimal(DB.Handle.QueryScalar("select Ilosc_pozostala from Magazyn where Id=" +
                                dr["Historia"].ToString(), t));
                            // Subtracting the negative Ilosc adds it back: an issue row with Ilosc
                            // -3 whose source lot has 2 remaining leaves that lot with 5.
                            DB.Handle.Exec("update Magazyn set Ilosc_pozostala=" + DB.MakeDbNumber((rem - Convert.ToDecimal(dr["Ilosc"])).ToString())
                                + " where Id=" + dr["Historia"].ToString(), t);
                        }
                        else
                            AddToStoreLeft(t, code, -Convert.ToDecimal(dr["Ilosc"]), price,
                                "Przyjęcie", doc_number, datetime);
                        // The type taken from the row is reused when the line is posted again, so
                        // the new rows keep the original Rodzaj.
                        mode = "Wydanie";
                        typ = dr["Rodzaj"].ToString();
                    }
                };
            }

            switch (mode)
            {
                case "Przyjęcie":
                     // The receipt is posted again even when new_quantity is 0, which leaves a
                     // zero lot.
                     AddToStore(t, code, new_quantity, new_price_n, typ, doc_number, datetime);
                     break;
                case "Wydanie":
                     // A new quantity of zero only returns the stock and posts no new issue.
                     if (new_quantity>0)
                        RemFromStore(t, code, new_quantity, new_price_n, new_price_b, typ, doc_number, datetime);
                     break;
            }
        }

        /// <summary>
        /// Wrapper with its own transaction; errors are rolled back and shown, not rethrown.
        /// </summary>
        public static void Corect(string code, string doc_number,
            decimal new_quantity, decimal new_price_n, decimal new_price_b, DateTime datetime)
        {
            OleDbTransaction t = thisdb.BeginTransaction();
            try
            {
                Corect(t, code, doc_number, new_quantity, new_price_n, new_price_b, datetime);
                t.Commit();
            }
            catch (Exception)
            {
                t.Rollback();
                MessageBox.Show("Błąd zapisu do bazy danych");
            }
        }

        /// <summary>
        /// Sets every uncorrected row of this code on the document to zero, keeping each row's cost
        /// prices.
        /// </summary>
        public static void CorectSetZero(OleDbTransaction t, string code, string doc_number,
        DateTime datetime)
        {
            DataTable allc = thisdb.Query("select * from Magazyn where (Skorygowany=" + false + 
                " AND Numer_dok='" + MakeDbText(doc_number) + "' AND Kod='" + MakeDbText(code) +"')", t).Tables[0];
            // The rows are read once before the loop. The first Corect call already handles every
            // row of the code, so later calls only see rows that earlier calls inserted.
            foreach (DataRow dr in allc.Rows)
            {
                Corect(t,dr["Kod"].ToString(), doc_number, 0, 
                    Convert.ToDecimal(dr["Cena_zakupu_n"]), 
                    Convert.ToDecimal(dr["Cena_zakupu_b"]), datetime);
            }
        }

        /// <summary>
        /// Like CorectSetZero, but for every code on the document, so a code with several rows gets
        /// one Corect call per row read.
        /// </summary>
        public static void CorectSetZeros(OleDbTransaction t, string doc_number,
             DateTime datetime)
        {
            DataTable allc = thisdb.Query("select * from Magazyn where (Skorygowany=" + false + 
                " AND Numer_dok='" + MakeDbText(doc_number)+"')", t).Tables[0];
            foreach (DataRow dr in allc.Rows)
            {
                Corect(t, dr["Kod"].ToString(), doc_number, 0,
                    Convert.ToDecimal(dr["Cena_zakupu_n"]),
                    Convert.ToDecimal(dr["Cena_zakupu_b"]), datetime);
            }
        }

        public static decimal GetBuyPrice(OleDbTransaction t, string code)
        {
            string order="";
            switch (StoreMode)
            {
                case "ASC": order = " ORDER BY Data_utw ASC"; break;
                case "DESC": order = " ORDER BY Data_utw DESC"; break;
                case "AVGASC": order = " ORDER BY Data_utw ASC"; break;
                case "AVGDESC": order = " ORDER BY Data_utw DESC"; break;
            }

            // Only uncorrected rows are read. Their order matters only for the ASC and DESC
            // branches below.
            string query = "select Cena_zakupu_n,Ilosc_pozostala,Ilosc from Magazyn where  (Kod='" + MakeDbText(code) + "'" +
                " AND Skorygowany=" + false+")"+order;
            DataTable table = thisdb.Query(query,t).Tables[0];
            decimal quantity = -1m;
            decimal high = -1m;
            decimal highprice = -1m;
            decimal sp = 0m;
            decimal sc = 0m;
            decimal sn = 0m;
            decimal sm = 0m;
            foreach (DataRow dr in table.Rows)
            {
                quantity = Convert.ToDecimal(dr["Ilosc"]);
                // Only rows with a positive Ilosc count, which excludes negative issue rows and
                // the zero-Ilosc lots from AddToStoreLeft. The full Ilosc is weighted, not what
                // remains.
                if (quantity > 0)
                {
                    // high and highprice both end up holding the price of the first counted row,
                    // and the two sums are identical as well.
                    if (highprice < 0)
                        highprice = Convert.ToDecimal(dr["Cena_zakupu_n"]);
                    sn += Convert.ToDecimal(dr["Cena_zakupu_n"])*quantity;
                    sm += quantity;
                    if (high < 0)
                        high = Convert.ToDecimal(dr["Cena_zakupu_n"]);
                    sp += Convert.ToDecimal(dr["Cena_zakupu_n"]) * quantity;
                    sc += quantity;
                }
            }

            decimal ret = 0;
            if (StoreMode == "ASC" || StoreMode=="DESC")
            {
                // ASC and DESC return the price of the first counted lot in that order, so ASC
                // gives the oldest lot and DESC the newest; with no counted rows the result is 0.
                ret = (high >= 0) ? high : highprice;
                ret = Math.Max(0, ret);
            }
            if (StoreMode=="AVGASC" || StoreMode=="AVGDESC")
            {
                try
                {
                    // The weighted average: 2 units at 10 and 3 at 15 give (20 + 45) / 5 = 13.
                    // With no counted rows the division by zero throws, so the result falls back
                    // to 0.
                    ret = sp / sc;
                }
                catch (Exception)
                {
                    ret = -1;
                }
                if (ret <= 0)
                {
                    try
                    {
                        ret = sn / sm;
                    }
                    catch (Exception)
                    {
                        ret = 0;
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Average net cost of taking the quantity from uncorrected lots in StoreMode order. A quantity of 0
        /// returns 0 before any division. If stock runs short, the whole requested quantity is
        /// still the divisor: 2 available at 10 for a request of 4 gives 20/4 = 5.
        /// </summary>
        public static decimal GetAvgBuyPrice(OleDbTransaction t, string code, decimal quantity)
        {
            // The early return avoids dividing by zero at the end.
            if (quantity == 0)
                return 0;
            decimal OldQuantity = quantity;
            decimal ret = 0;

            string order = "";
            switch (StoreMode)
            {
                case "ASC": order = " ORDER BY Data_utw ASC"; break;
                case "DESC": order = " ORDER BY Data_utw DESC"; break;
                case "AVGASC": order = " ORDER BY Data_utw ASC"; break;
                case "AVGDESC": order = " ORDER BY Data_utw DESC"; break;
            }

            string addquery = "select * from Magazyn where Kod='" + MakeDbText(code) + "' AND Skorygowany=" + false + order;
            DataTable mag_table = thisdb.Query(addquery, t).Tables[0];
            foreach (DataRow dr in mag_table.Rows)
            {
                decimal remaining = Convert.ToDecimal(dr["Ilosc_pozostala"]);
                // Uses the same lot filter and order as RemFromStore but writes nothing. For 5
                // units from lots of 3 at 10 and 4 at 12 it sums 30 + 24 = 54 and returns 54 / 5 =
                // 10.8.
                if (remaining > 0 && Convert.ToDecimal(dr["Ilosc"]) >= 0)
                {
                    decimal rq = Math.Min(remaining, quantity);
                    ret += rq * Convert.ToDecimal(dr["Cena_zakupu_n"]);
                    quantity -= rq;
                    if (quantity <= 0)
                        break;
                }
            }
            return ret / OldQuantity;
        }


        /// <summary>
        /// Returns the highest MDokumenty ID padded to eight digits, so 42 becomes "00000042". On
        /// an empty table max(ID) is DBNull, the conversion throws, and the result is "00000000".
        /// </summary>
        public static string GetNextStoreDocNumber(OleDbTransaction t)
        {
            int index = 0;
            try
            {
                index = Convert.ToInt32(thisdb.QueryScalar("select max(ID) from MDokumenty", t));
            }
            catch (Exception)
            {
                index = 0;
            }
            return index.ToString("D8");
        }

        /// <summary>
        /// Reads every row of the line, corrected or not, and returns false as soon as any row's
        /// remainder differs from its Ilosc. A partly consumed receipt fails, as does an
        /// AddToStoreLeft lot with stock left; issue rows pass because both columns hold the same
        /// negative value. With no rows the result is true.
        /// </summary>
        public static bool CanBeEdited(OleDbTransaction t,string doc_number, string code)
        {
            DataTable table = thisdb.Query("select Ilosc,Ilosc_pozostala from Magazyn where (Numer_dok='"
                + MakeDbText(doc_number) + "' AND Kod='"+MakeDbText(code)+"')", t).Tables[0];
            foreach (DataRow dr in table.Rows)
            {
                if (Convert.ToDecimal(dr["Ilosc"]) != Convert.ToDecimal(dr["Ilosc_pozostala"]))
                    return false;
            }
            return true;
        }

        public static void AddToDocuments(OleDbTransaction t, string doc_number)
        {
            string addquery = "insert into MDokumenty (Numer_dok) values(";
            addquery += @"'" + MakeDbText(doc_number) + "'";
            addquery += ")";

            thisdb.Exec(addquery, t);
        }

        public static bool IsItemAvailable(OleDbTransaction t,string code, decimal quantity, out decimal remaining)
        {

            // Summing Ilosc over uncorrected rows nets receipts against issue rows, which are
            // negative; when no rows match the sum is null, the conversion fails and stock counts
            // as 0.
            string query = "select Sum(Ilosc) from Magazyn where (Skorygowany=" + false
                + " AND Kod='" + MakeDbText(code) + "')";
            decimal f = 0;
            try
            {
                f = Convert.ToDecimal(thisdb.QueryScalar(query,t));
            }
            catch (Exception)
            {
                f = 0;
            }
            // remaining means the shortfall on false and the leftover on true. With 10 in stock,
            // asking for 4 gives true and 6, while asking for 12 gives false and 2.
            if (f - quantity < 0)
            {
                remaining = quantity - f;
                return false;
            }
            else
            {
                remaining = f - quantity;
                return true;
            }
        }
    }
}
