using System.Windows.Forms;

namespace TortadorSync
{
    public partial class Exportacao : Form
    {
        public static bool envioEmAndamento = false;
    }
}
