using System.Windows.Forms;

namespace Assembly
{
    public class DefaultPricesForm : Form
    {
        public void DoInsert()
        {
        }
    }
}
