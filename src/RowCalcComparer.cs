/*
 * Orders DataGridView rows for sorting by comparing five columns in turn, moving to the next only
 * on a tie, and flips the result for descending order. Most columns use plain string comparison,
 * Tolerancja a numeric one and Nazwa a natural one. For Nazwa, readToEnd splits each value into
 * alternating digit and non-digit runs, and AdvComp compares the runs pairwise, as numbers where
 * both parse.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
namespace Assembly
{
    public class RowCalcComparer : IComparer
    {
        /// <summary>
        /// Static, so every instance shares the order set by the most recently constructed
        /// comparer; SortOrder.None leaves it unchanged.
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
            DataGridViewRow row1 = (DataGridViewRow)x;
            DataGridViewRow row2 = (DataGridViewRow)y;
            int compareResult = StringComp(row1, row2, "Typ_elementu");
            if (compareResult == 0)
            {
                compareResult = StringComp(row1, row2, "Obudowa");
            }
            if (compareResult == 0)
            {
                compareResult = AdvComp(row1, row2, "Nazwa");
            }
            if (compareResult == 0)
            {
                compareResult = NumberComp(row1, row2, "Tolerancja");
            }
            if (compareResult == 0)
            {
                compareResult = StringComp(row1, row2, "Opak");
            }
            return (compareResult * sortOrderModifier);
        }
        public int NumberComp(DataGridViewRow x, DataGridViewRow y, string colname)
        {
            double a, b;

            if (double.TryParse(x.Cells[colname].Value.ToString(), out a) && double.TryParse(y.Cells[colname].Value.ToString(), out b))
            {
                if (a > b) return 1;
                if (a < b) return -1;
                if (a == b) return 0;
            }
            // An empty or non-numeric value sorts before any number, and two of them tie.
            return double.TryParse(x.Cells[colname].Value.ToString(), out a) ? 1 :
                double.TryParse(y.Cells[colname].Value.ToString(), out b) ? -1 : 0;

        }
        public int StringComp(DataGridViewRow x, DataGridViewRow y, string colname)
        {
            return string.Compare(x.Cells[colname].Value.ToString(), y.Cells[colname].Value.ToString());
        }
        public int DateComp(DataGridViewRow x, DataGridViewRow y, string colname)
        {
            return DateTime.Compare(Convert.ToDateTime(x.Cells[colname].Value), Convert.ToDateTime(y.Cells[colname].Value.ToString()));
        }
        public int AdvComp(DataGridViewRow x, DataGridViewRow y, string colname)
        {
            double aValue, bValue;
            object[] tokensA = readToEnd(x.Cells[colname].Value.ToString());
            object[] tokensB = readToEnd(y.Cells[colname].Value.ToString());
            int minln = Math.Min(tokensA.Length, tokensB.Length);

            int result = 0;
            // Walks the shared-length prefix of tokens from its last index down to 0 and stops at
            // the first difference, e.g. "R10" vs "R2" gives ["R","10"] and ["R","2"], index 1
            // finds 10 > 2 and returns 1; extra tokens on the longer side are ignored.
            for (int i = minln - 1; i >= 0; i--)
            {
                if (result == 0)
                {
                    if (double.TryParse(tokensA[i].ToString(), out aValue) && double.TryParse(tokensB[i].ToString(), out bValue))
                    {
                        if (aValue > bValue) result = 1;
                        if (aValue < bValue) result = -1;
                        if (aValue == bValue) result = 0;
                    }
                    else
                    {
                        result = string.Compare(tokensA[i].ToString(), tokensB[i].ToString());
                    }
                }
                else return result;

            }
            return result;
        }

        /// <summary>
        /// Reads one token at idx and moves idx past it: either a digit run holding at most one
        /// inner comma, or a run of non-digits.
        /// </summary>
        private object read(string s, ref int idx)
        {
            int start = idx;
            string val = "";
            int itemp = idx;
            int commas = 0;
            // A comma is taken only after the first digit, and a second comma ends the run, so
            // "1,2,3" yields "1,2", then ",", then "3".
            while (itemp < s.Length && (Char.IsDigit(s[itemp]) || (s[itemp] == ',' && itemp != start)))
            {
                if (s[itemp] == ',') commas++;
                if (commas > 1)
                {
                    break;
                }
                val += s[itemp].ToString();
                itemp++;
            }
            idx = itemp;
            if (val != "")
            {
                // A trailing comma is dropped and idx stepped back onto it, so "10,k" yields "10"
                // and then ",k".
                if (val[idx - 1 - start] == ',')
                {
                    val = val.Remove(idx - 1 - start, 1);
                    idx = idx - 1;
                }
                return val;
            }
            else
            {
                // Reached only when s[idx] is not a digit, so this run takes at least one
                // character and readToEnd always advances.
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
            // Null or empty text gives no tokens, so AdvComp returns 0 against any value.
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
