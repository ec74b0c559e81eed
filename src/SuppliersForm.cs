using System.Windows.Forms;

namespace Assembly
{
    public class SuppliersForm : Form
    {
    }
}
