/*
 * Shows message boxes titled with Program.VersionDescr: Show offers only OK, and ShowYesNo offers
 * Yes and No with a question icon and returns the button pressed.
 */
using System.Windows.Forms;

namespace Assembly
{
    /// <summary>
    /// The program's message boxes.
    /// </summary>
    public static class Msg
    {
        public static void Show(string text)
        {
            MessageBox.Show(text, Program.VersionDescr);
        }

        public static DialogResult ShowYesNo(string text)
        {
            return MessageBox.Show(text, Program.VersionDescr, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
        }
    }
}
