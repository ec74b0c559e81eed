/*
 * Offers tolerance percentages from the Tolerations table as a fixed drop-down list headed by a
 * blank entry, and converts the selection to a decimal. If the query or loop throws, the
 * constructor returns, keeping whatever items were added before the failure.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace Assembly
{
    class TolerationCombo : ComboBox
    {
        public TolerationCombo()
        {
            this.DropDownStyle = ComboBoxStyle.DropDownList;

            this.Items.Clear();

            try
            {
                DataTable dts = DB.Handle.Query("select `Wartość` from Tolerations order by `Wartość`").Tables[0];
                this.Items.Add("");
                foreach ( DataRow d in dts.Rows)
                {
                    this.Items.Add(d["Wartość"].ToString() + "%");
                }

            }
            catch (Exception)
            {
                //brak tablicy, pewnie jakas stara baza...
                return;
            }
            
        }
        public decimal Value
        {
            get
            {
                string s = this.Text.Replace("%", "");
                // An empty selection reads as -1, matching the setter's empty entry; otherwise the
                // % is stripped and the text passes through DB.MakeDbNumber before conversion.
                if (s == "") return -1;
                return Convert.ToDecimal(DB.MakeDbNumber(s));
            }
            set
            {
                // Written as the items are, e.g. 5 becomes "5%" and 0.5 "0.5%"; -1 is the empty entry.
                this.Text = value == -1 ? "" : value.ToString("G29") + "%";
            }
        }
    }
}
