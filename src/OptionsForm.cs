/*
 * Shows a dialog for choosing how store issues are costed, mapping each combo item by its index to
 * a code in modes. The current DB.StoreMode preselects its item. SaveOptions is called separately
 * and writes the chosen code to DB.StoreMode and the saved settings.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Assembly
{
    /// <summary>
    /// The costing mode of the store (DB.StoreMode).
    /// </summary>
    public class OptionsForm : Form
    {
        /// <summary>
        /// The order must match the combo items added below: index 0 (FIFO) is "ASC" and index 3 is
        /// "AVGDESC".
        /// </summary>
        private static readonly string[] modes = { "ASC", "DESC", "AVGASC", "AVGDESC" };

        internal ComboBox tryb = new ComboBox();
        private Button ok = new Button();
        private Button anuluj = new Button();

        public OptionsForm()
        {
            Text = "Ustawienia";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new Size(380, 90);
            Label l = new Label();
            l.Text = "Sposób wyceny wydań z magazynu :";
            l.SetBounds(10, 12, 360, 15);
            tryb.DropDownStyle = ComboBoxStyle.DropDownList;
            tryb.SetBounds(10, 30, 360, 21);
            tryb.Items.AddRange(new object[] { "FIFO - najpierw najstarsze partie", "LIFO - najpierw najnowsze partie",
                "Średnia ważona, partie od najstarszych", "Średnia ważona, partie od najnowszych" });
            // An unknown or null mode gives IndexOf -1, which Math.Max turns into 0, the first
            // item.
            tryb.SelectedIndex = Math.Max(0, Array.IndexOf(modes, DB.StoreMode));
            ok.SetBounds(210, 60, 75, 25);
            ok.Text = "OK";
            ok.DialogResult = DialogResult.OK;
            anuluj.SetBounds(295, 60, 75, 25);
            anuluj.Text = "Anuluj";
            anuluj.DialogResult = DialogResult.Cancel;
            Controls.AddRange(new Control[] { l, tryb, ok, anuluj });
            AcceptButton = ok;
            CancelButton = anuluj;
        }

        public void SaveOptions()
        {
            // The list is a DropDownList whose index is set in the constructor, so SelectedIndex
            // stays within 0 to 3.
            DB.StoreMode = modes[tryb.SelectedIndex];
            Properties.Settings.Default.StoreMode = DB.StoreMode;
            Properties.Settings.Default.Save();
        }
    }
}
