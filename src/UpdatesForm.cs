using System.Windows.Forms;

namespace Assembly
{
    public class UpdatesForm : Form
    {
        public UpdatesForm(string descr, string version, string url)
        {
        }
    }
}
