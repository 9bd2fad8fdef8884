using System;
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

        private void TimerFim_Tick(object sender, EventArgs e)
        {
            // Closes itself, and ends its thread's message loop, once Principal has loaded.
            if (Principal.variavelGlobal.fimCarregamento)
                Close();
        }
    }
}
