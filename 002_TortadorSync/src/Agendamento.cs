using System.Windows.Forms;

namespace TortadorSync
{
    public partial class Agendamento : Form
    {
        public Agendamento(Timer timerAgendamento, Label labelProximaExportacao)
        {
        }
    }
}
