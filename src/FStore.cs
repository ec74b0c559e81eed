using System.Windows.Forms;

namespace Assembly
{
    public class FStore : Form
    {
    }
}
