using System.Windows.Forms;

namespace Assembly
{
    public class ElementsForm : Form
    {
    }
}
