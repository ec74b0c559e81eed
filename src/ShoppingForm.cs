using System.Windows.Forms;

namespace Assembly
{
    public class ShoppingForm : Form
    {
    }
}
