using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
namespace Assembly
{
    /// <summary>
    /// Orders component rows by type, package, name, tolerance and packaging; each key is checked
    /// only when all earlier keys tie.
    /// </summary>
    public class RowCalcComparer : IComparer
    {
        /// <summary>
        /// Static, so all instances share it and the last comparer constructed sets the direction.
        /// SortOrder.None keeps the previous value.
        /// </summary>
        private static int sortOrderModifier = 1;
        public RowCalcComparer(SortOrder sortOrder)
        {
            if (sortOrder == SortOrder.Descending)
            {
                sortOrderModifier = -1;
            }
            else if (sortOrder == SortOrder.Ascending)
            {
                sortOrderModifier = 1;
            }
        }
        public int Compare(object x, object y)
        {
            DataGridViewRow DataGridViewRow1 = (DataGridViewRow)x;
            DataGridViewRow DataGridViewRow2 = (DataGridViewRow)y;
            int CompareResult = StringComp(DataGridViewRow1, DataGridViewRow2, "Typ_elementu");
            if (CompareResult == 0)
            {
                CompareResult = StringComp(DataGridViewRow1, DataGridViewRow2, "Obudowa");
            }
            if (CompareResult == 0)
            {
                CompareResult = AdvComp(DataGridViewRow1, DataGridViewRow2, "Nazwa");
            }
            if (CompareResult == 0)
            {
                CompareResult = NumberComp(DataGridViewRow1, DataGridViewRow2, "Tolerancja");
            }
            if (CompareResult == 0)
            {
                CompareResult = StringComp(DataGridViewRow1, DataGridViewRow2, "Opak");
            }
            return (CompareResult * sortOrderModifier);
        }
        public int NumberComp(DataGridViewRow x, DataGridViewRow y, string colname)
        {
            DataGridViewRow DataGridViewRow1 = (DataGridViewRow)x;
            DataGridViewRow DataGridViewRow2 = (DataGridViewRow)y;
            double a, b;

            if (double.TryParse(DataGridViewRow1.Cells[colname].Value.ToString(), out a) && double.TryParse(DataGridViewRow2.Cells[colname].Value.ToString(), out b))
            {
                if (a > b) return 1;
                if (a < b) return -1;
                if (a == b) return 0;
            }
            // An empty or non-numeric value sorts before any number, and two of them tie.
            return double.TryParse(DataGridViewRow1.Cells[colname].Value.ToString(), out a) ? 1 :
                double.TryParse(DataGridViewRow2.Cells[colname].Value.ToString(), out b) ? -1 : 0;

        }
        public int StringComp(DataGridViewRow x, DataGridViewRow y, string colname)
        {
            DataGridViewRow DataGridViewRow1 = (DataGridViewRow)x;
            DataGridViewRow DataGridViewRow2 = (DataGridViewRow)y;

            return string.Compare(DataGridViewRow1.Cells[colname].Value.ToString(), DataGridViewRow2.Cells[colname].Value.ToString());
        }
        public int DateComp(DataGridViewRow x, DataGridViewRow y, string colname)
        {
            DataGridViewRow DataGridViewRow1 = (DataGridViewRow)x;
            DataGridViewRow DataGridViewRow2 = (DataGridViewRow)y;

            return DateTime.Compare(Convert.ToDateTime(DataGridViewRow1.Cells[colname].Value), Convert.ToDateTime(DataGridViewRow2.Cells[colname].Value.ToString()));
        }
        /// <summary>
        /// Splits both names into digit and text tokens and compares the shared tokens from last to
        /// first, stopping at the first difference. Numbers compare by value, so "2k" sorts before
        /// "10k". If all shared tokens tie, the result is 0 even when one name has more tokens.
        /// </summary>
        public int AdvComp(DataGridViewRow x, DataGridViewRow y, string colname)
        {
            DataGridViewRow DataGridViewRow1 = (DataGridViewRow)x;
            DataGridViewRow DataGridViewRow2 = (DataGridViewRow)y;
            double DAval, DBval;
            object[] DA = readToEnd(DataGridViewRow1.Cells[colname].Value.ToString());
            object[] DB = readToEnd(DataGridViewRow2.Cells[colname].Value.ToString());
            int minln = Math.Min(DA.Length, DB.Length);

            int timeresult = 0;
            for (int i = minln - 1; i >= 0; i--)
            {
                if (timeresult == 0)
                {
                    if (double.TryParse(DA[i].ToString(), out DAval) && double.TryParse(DB[i].ToString(), out DBval))
                    {
                        if (DAval > DBval) timeresult = 1;
                        if (DAval < DBval) timeresult = -1;
                        if (DAval == DBval) timeresult = 0;
                    }
                    else
                    {
                        timeresult = string.Compare(DA[i].ToString(), DB[i].ToString());
                    }
                }
                else return timeresult;

            }
            return timeresult;
        }

        /// <summary>
        /// Reads one token at idx and moves idx past it: a digit run with at most one inner comma,
        /// or a run of non-digits. "1,2,3" gives "1,2", ",", "3"; "12,k" gives "12", ",k".
        /// </summary>
        private object read(string s, ref int idx)
        {
            int start = idx;
            string val = "";
            int itemp = idx;
            int comac = 0;
            while (itemp < s.Length && (Char.IsDigit(s[itemp]) || (s[itemp] == ',' && itemp != start)))
            {
                if (s[itemp] == ',') comac++;
                if (comac > 1)
                {
                    break;
                }
                val += s[itemp].ToString();
                itemp++;
            }
            idx = itemp;
            if (val != "")
            {
                if (val[idx - 1 - start] == ',')
                {
                    val = val.Remove(idx - 1 - start, 1);
                    idx = idx - 1;
                }
                return val;
            }
            else
            {
                itemp = idx;
                while (itemp < s.Length && !Char.IsDigit(s[itemp]))
                {
                    val += s[itemp].ToString();
                    itemp++;
                }
                idx = itemp;
                return val;
            }
        }
        private object[] readToEnd(string s)
        {
            List<object> rv = new List<object>();
            // A null or empty name has no tokens, so it compares equal to any name.
            if (s == null || s == "") return rv.ToArray();
            int idx = 0;
            while (idx < s.Length)
            {
                rv.Add(read(s, ref idx));
            }
            return rv.ToArray();
        }
    }
}
