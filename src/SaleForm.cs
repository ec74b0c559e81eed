using System.Windows.Forms;

namespace Assembly
{
    public class SaleForm : Form
    {
    }
}
