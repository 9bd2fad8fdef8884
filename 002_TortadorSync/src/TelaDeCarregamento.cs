using System.Windows.Forms;

namespace TortadorSync
{
    /// <summary>
    /// Loading screen that Principal shows from its own thread while the startup queries run.
    /// </summary>
    public partial class TelaDeCarregamento : Form
    {
        public TelaDeCarregamento()
        {
            InitializeComponent();
        }
    }
}
