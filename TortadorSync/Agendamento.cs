/*
 * Edits the export schedule kept in variavelGlobal.agendamentoAtual. The constructor copies that
 * schedule into the controls. On Salvar, montaConfiguracao reads the controls back into a new
 * ConfiguracaoAgendamento, salvaAgendamento writes it and restarts the timer it was given, and the
 * click handler passes the row count on or shows the error.
 */
using System;
using System.Data.SqlClient;
using System.Windows.Forms;
using TortadorSync.Classes_Novas;
using TortadorSync.Querys;
using static TortadorSync.Principal;

namespace TortadorSync
{
    /// <summary>
    /// Schedule screen: shows variavelGlobal.agendamentoAtual, saves a new schedule in the
    /// agendamento table and resets Principal's timer and label to its next slot.
    /// </summary>
    public partial class Agendamento : Form
    {
        private readonly Timer timerAgendamento;
        private readonly Label labelProximaExportacao;

        /// <summary>
        /// The store combo gets its entries in listaEmpresas order, so a combo index is also a list
        /// index; montaConfiguracao depends on this.
        /// </summary>
        public Agendamento(Timer timerAgendamento, Label labelProximaExportacao)
        {
            InitializeComponent();
            this.timerAgendamento = timerAgendamento;
            this.labelProximaExportacao = labelProximaExportacao;

            ConfiguracaoAgendamento atual = variavelGlobal.agendamentoAtual;
            chkSegunda.Checked = atual.segundaFeira > 0;
            chkTerca.Checked = atual.tercaFeira > 0;
            chkQuarta.Checked = atual.quartaFeira > 0;
            chkQuinta.Checked = atual.quintaFeira > 0;
            chkSexta.Checked = atual.sextaFeira > 0;
            chkSabado.Checked = atual.sabado > 0;
            chkDomingo.Checked = atual.domingo > 0;
            // Only the clock time of dataInicio counts, as in calculaNovaExportacaoAgendamentoMilisegundos.
            string[] horaMinuto = atual.dataInicio.Split(' ')[1].Split(':');
            // For a dataInicio ending in ' 08:30:00.000' the splits give '08' and '30', so the
            // picker shows today at 08:30.
            horaInicio.Value = DateTime.Today.AddHours(Int16.Parse(horaMinuto[0])).AddMinutes(Int16.Parse(horaMinuto[1]));
            // Math.Max raises a stored 0 or negative period to 1, the control's Minimum, because
            // NumericUpDown rejects a Value below Minimum.
            numPeriodicidade.Value = Math.Max(1, atual.periodicidade);
            // An empty alias, or one that starts with '*', leaves the box unchecked.
            chkAtivo.Checked = atual.aliasatividade.Length > 0 && atual.aliasatividade[0] != '*';
            foreach (Empresa empresa in variavelGlobal.listaEmpresas)
                comboEmpresa.Items.Add(empresa.idempresa + " - " + empresa.apelidoempresa);
            // FindIndex gives -1 when the scheduled store is not listed, which leaves the combo
            // with nothing selected.
            comboEmpresa.SelectedIndex = variavelGlobal.listaEmpresas.FindIndex(e => e.idempresa == atual.empresaEscolhida);
        }

        internal ConfiguracaoAgendamento montaConfiguracao()
        {
            ConfiguracaoAgendamento nova = new ConfiguracaoAgendamento();
            nova.segundaFeira = chkSegunda.Checked ? 1 : 0;
            nova.tercaFeira = chkTerca.Checked ? 1 : 0;
            nova.quartaFeira = chkQuarta.Checked ? 1 : 0;
            nova.quintaFeira = chkQuinta.Checked ? 1 : 0;
            nova.sextaFeira = chkSexta.Checked ? 1 : 0;
            nova.sabado = chkSabado.Checked ? 1 : 0;
            nova.domingo = chkDomingo.Checked ? 1 : 0;
            // The date is always today and the seconds are always zero; only the picked hour and
            // minute vary. dataFim repeats the same value.
            nova.dataInicio = $"{DateTime.Now.ToString("yyyy-MM-dd")} {horaInicio.Value.ToString("HH:mm")}:00.000";
            nova.dataFim = nova.dataInicio;
            nova.periodicidade = (int)numPeriodicidade.Value;
            // A leading '*' turns scheduled exports off, as checaPossibilidadeAgendamento reads it.
            nova.aliasatividade = (chkAtivo.Checked ? "" : "*") + variavelGlobal.agendamentoAtual.aliasatividade.TrimStart('*');
            // With no store selected, empresaEscolhida keeps the value that a new
            // ConfiguracaoAgendamento starts with.
            if (comboEmpresa.SelectedIndex >= 0)
                nova.empresaEscolhida = variavelGlobal.listaEmpresas[comboEmpresa.SelectedIndex].idempresa;
            return nova;
        }

        /// <summary>
        /// Writes the schedule, makes it the current one and sets the timer and the label to its
        /// next slot. Returns the rows changed.
        /// </summary>
        public int salvaAgendamento(ConfiguracaoAgendamento nova)
        {
            // The write comes first. If it throws, the current schedule, the timer and the label
            // are left unchanged.
            int linhas;
            using (SqlConnection conexao = new SqlConnection(variavelGlobal.strCon))
            {
                SqlCommand comando = new SqlCommand(EscreveQuerys.EscreveUpdateInsertAgendamento(nova), conexao);
                comando.CommandTimeout = 0;
                conexao.Open();
                linhas = comando.ExecuteNonQuery();
            }
            variavelGlobal.agendamentoAtual = nova;

            // Stopping before the interval changes, then starting again, restarts the countdown
            // from now.
            timerAgendamento.Stop();
            timerAgendamento.Interval = calculaNovaExportacaoAgendamentoMilisegundos();
            timerAgendamento.Start();
            if (checaPossibilidadeAgendamento())
                labelProximaExportacao.Text = "Próxima exportação às \n" + DateTime.Now.AddMilliseconds(timerAgendamento.Interval).ToString("HH:mm") + " .";
            else
                labelProximaExportacao.Text = "Nenhum evento de \nagendamento para hoje.";
            return linhas;
        }

        private void BtnSalvar_Click(object sender, EventArgs e)
        {
            try
            {
                // Any exception from building, writing or rescheduling ends up in the message box
                // instead of the success report.
                mostraResultadoAgendamento(salvaAgendamento(montaConfiguracao()));
            }
            catch (Exception erro)
            {
                MessageBox.Show("Não conseguiu salvar no banco de dados a configuração de agendamento: " + erro.Message, "TortadorSync - ERRO", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
