using System.Windows.Forms;

namespace Assembly
{
    public class ProductsForm : Form
    {
    }
}
