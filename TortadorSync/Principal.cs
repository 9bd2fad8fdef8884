/*
 * Runs a tray-resident main window that reads a config file, loads company, year and schedule data
 * from SQL Server, and triggers exports on a timer. Startup happens in the constructor in a fixed
 * order: the connection string is built first, then each query method opens its own connection
 * stored in the shared variavelGlobal class. After that, a WinForms timer fires at the next
 * scheduled minute and then every periodicidade minutes. On each due tick an Exportacao form is
 * loaded into PainelContedor, the same panel the side-menu buttons fill through AbrirFormInPanel.
 * Any failure during startup shows a message and ends the process.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Threading;
using TortadorSync.Querys;
using TortadorSync.Classes_Novas;

namespace TortadorSync
{
    public partial class Principal : Form
    {
        /// <summary>
        /// Static state shared by this form and the other forms. strSQL and sqlCon are overwritten
        /// by every query method, so they only describe the most recent query.
        /// </summary>
        public static class variavelGlobal
        {
            public static string nomeServidor;
            public static string nomeBanco;
            public static string conexaoBancoWeb;
            public static string empresaDaMaquina;
            public static string strSQL = string.Empty;
            public static SqlConnection sqlCon = null;
            public static string strCon = null;
            /// <summary>
            /// Years from the first sale up to the current year as strings, filled once by
            /// populaListaAnos.
            /// </summary>
            public static List<string> listaAnos = new List<string>();
            public static List<Empresa> listaEmpresas = new List<Empresa>();
            public static List<ResumoCaixa> listaResumoCaixa = new List<ResumoCaixa>();
            public static List<RankVendedores> listaRankVendedores = new List<RankVendedores>();
            public static List<RankProdutos> listaRankProdutos = new List<RankProdutos>();
            public static List<Balancete> listaBalancete = new List<Balancete>();
            public static List<ResumoEstoque> listaResumoEstoque = new List<ResumoEstoque>();
            /// <summary>
            /// The active schedule. It starts as a default object, is replaced by the database row
            /// in the constructor, and is read by the timer calculations.
            /// </summary>
            public static ConfiguracaoAgendamento agendamentoAtual = new ConfiguracaoAgendamento();
            /// <summary>
            /// Set to true only after every startup query and the year list are done; the loading
            /// screen waits on it.
            /// </summary>
            public static bool fimCarregamento = false;
            public static bool erroProcessoQuery = false;
            /// <summary>
            /// When true, AbrirFormInPanel replaces the panel content even if a form of the same
            /// type is already shown, so a timer tick can start a fresh Exportacao.
            /// </summary>
            public static bool gatilhoAgendamento = false;
            /// <summary>
            /// True when this machine's company code matches the configured central code (see
            /// verificaCentralLoja).
            /// </summary>
            public static bool habilitaBalancete = false;
            /// <summary>
            /// Company code of this machine, written by verificaEmpresaDaMaquina and later compared
            /// by verificaCentralLoja.
            /// </summary>
            public static string codempCentral = "";

            /// <summary>
            /// Raw text of config.ini and the path it was found at, both filled by
            /// configuraConexao.
            /// </summary>
            public static string conteudoConfig = "";
            public static string enderecoConfig = "";
        }
        /// <summary>
        /// Runs startup in order. configuraConexao must come first because every query uses strCon.
        /// verificaEmpresaDaMaquina must run before verificaCentralLoja, which compares against the
        /// codempCentral it sets. The schedule is loaded before the timer interval is computed from
        /// it.
        /// </summary>
        public Principal()
        {
            // The loading screen runs its own message loop on a separate thread so it stays
            // responsive while the constructor blocks on database work.
            Thread tela = new Thread(() => chamaTelaCarregamento());
            tela.Start();
            InitializeComponent();
            configuraConexao();
            listaInfoEmpresas();
            variavelGlobal.empresaDaMaquina = verificaEmpresaDaMaquina();
            variavelGlobal.habilitaBalancete = verificaCentralLoja();
            string anoPrimeiraNota = verificaAnoDaPrimeiraNota();
            variavelGlobal.agendamentoAtual = verificaConfiguracoesAgendamento(variavelGlobal.agendamentoAtual);

            // The first interval is the wait until the next scheduled minute, e.g. 30 minutes
            // gives 1,800,000 ms. Later ticks switch to the fixed period.
            timerAgendamento.Interval = calculaNovaExportacaoAgendamentoMilisegundos();
            timerAgendamento.Start();

            // The label is only set from the timer when today is an enabled weekday and the
            // schedule is not starred. Otherwise the timer still runs but the label says nothing
            // is scheduled today.
            if (checaPossibilidadeAgendamento())
            {
                labelProximaExportacao.Text = "Próxima exportação às \n" + DateTime.Now.AddMilliseconds(timerAgendamento.Interval).ToString("HH:mm") + " .";
            }
            else
                labelProximaExportacao.Text = "Nenhum evento de \nagendamento para hoje.";

            // anoPrimeiraNota is the year text from verificaAnoDaPrimeiraNota; that method exits
            // the process if no row exists, so the conversion gets a year here.
            populaListaAnos(Convert.ToInt32(anoPrimeiraNota));
            variavelGlobal.fimCarregamento = true;

            mostraMensagemNotificacaoBandeja("TortadorSync iniciado.");

            //Chama tela inicio
            AbrirFormInPanel(new Exportacao());
            // The Exportacao button is highlighted as the active page, and Agendamento gets the
            // menu's idle color.
            btnExportacao.BackColor = Color.FromArgb(78, 115, 223);
            btnAgendamento.BackColor = Color.FromArgb(126, 152, 231);

            // Procedimentos.link was read from the LINK key of config.ini in configuraConexao. The
            // value "homologacao" paints the side panel red and shows the warning label.
            if (Procedimentos.link == "homologacao")
            {
                panel6.BackColor = Color.Red;
                indicativoLink.Visible = true;
         
            }

            else
            {
                panel6.BackColor = Color.FromArgb(126, 152, 231);
                indicativoLink.Visible = false;
                indicaversion.Visible = true;
            }


            // The loading screen closes itself once fimCarregamento is set; its thread is waited
            // for here rather than aborted, because aborting it inside its message loop crashes Mono.
            tela.Join();
         }
   
        /// <summary>
        /// The window has no border, so dragging the top bar is done by releasing mouse capture and
        /// sending WM_SYSCOMMAND (0x112) with the move-by-caption command. Windows then moves the
        /// form as if its title bar were dragged.
        /// </summary>
        private void BarraPrograma_MouseDown(object sender, MouseEventArgs e)
        {
            ReleaseCapture();
            SendMessage(this.Handle, 0x112, 0xf012, 0);
        }
        [DllImport("user32.DLL", EntryPoint = "ReleaseCapture")]
        private extern static void ReleaseCapture();
        [DllImport("user32.DLL", EntryPoint = "SendMessage")]
        private extern static void SendMessage(System.IntPtr hwnd, int wmsg, int wparam, int lparam);
        /// <summary>
        /// Fills listaEmpresas with one Empresa per row, reading the 18 columns by position. The
        /// query from EscreveQuerys must return them in exactly this order. The list is appended to
        /// and never cleared, so a second call adds the same companies again.
        /// </summary>
        public void listaInfoEmpresas()
        {
            variavelGlobal.strSQL = EscreveQuerys.EscreveQueryEmpresas();
            variavelGlobal.sqlCon = new SqlConnection(variavelGlobal.strCon);

            SqlCommand comando = new SqlCommand(variavelGlobal.strSQL, variavelGlobal.sqlCon);

            // A CommandTimeout of 0 lets the command wait indefinitely, a setting shared by every
            // query in this class.
            comando.CommandTimeout = 0;

            try
            {
                variavelGlobal.sqlCon.Open();
                SqlDataReader dataReader = comando.ExecuteReader();

                // An empty result is treated as fatal: it is thrown into the catch below, which
                // shows the message and exits.
                if (!dataReader.HasRows)
                {
                    throw new Exception("Não conseguiu listar informações das empresas.");
                }

                while (dataReader.Read())
                {
                    Empresa empresa = new Empresa();

                    empresa.idempresa = dataReader[0].ToString();
                    empresa.razaosocialempresa = dataReader[1].ToString();
                    empresa.cnpjempresa = dataReader[2].ToString();
                    empresa.enderecoempresa = dataReader[3].ToString();
                    empresa.bairroempresa = dataReader[4].ToString();
                    empresa.nmfantasiaempresa = dataReader[5].ToString();
                    empresa.telefone1empresa = dataReader[6].ToString();
                    empresa.telefone2empresa = dataReader[7].ToString();
                    empresa.complementoempresa = dataReader[8].ToString();
                    empresa.emailempresa = dataReader[9].ToString();
                    empresa.numeroempresa = dataReader[10].ToString();
                    empresa.idestadoempresa = dataReader[11].ToString();
                    empresa.idcidadeempresa = dataReader[12].ToString();
                    empresa.apelidoempresa = dataReader[13].ToString();
                    empresa.ruaempresa = dataReader[14].ToString();
                    empresa.celular1empresa = dataReader[15].ToString();
                    empresa.celular2empresa = dataReader[16].ToString();
                    empresa.whatsappempresa = dataReader[17].ToString();
                    variavelGlobal.listaEmpresas.Add(empresa);
                }
            }
            catch (Exception erro)
            {
                MessageBox.Show(erro.Message, "TortadorSync - ERRO", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Environment.Exit(0);
            }
            finally
            {
                variavelGlobal.sqlCon.Close();
            }
        }
        /// <summary>
        /// Returns "code - alias" for the company tied to this computer's name in
        /// tbparametrosistema. The company code is matched against '00' prepended to
        /// idEstoqueAcabado. If several rows match, the last one read wins, both for the return
        /// value and for codempCentral.
        /// </summary>
        public string verificaEmpresaDaMaquina()
        {
            string empresaAtual = "";
            variavelGlobal.strSQL = "select codemp as idempresa,Apelido as apelidoempresa from empresas e right join tbparametrosistema p on (e.CODEMP = '00' + p.idEstoqueAcabado)" +
                "where e.CODEMP = '00' + p.idEstoqueAcabado and p.computador = @computador";
            variavelGlobal.sqlCon = new SqlConnection(variavelGlobal.strCon);

            SqlCommand comando = new SqlCommand(variavelGlobal.strSQL, variavelGlobal.sqlCon);
            // The machine name is bound as a parameter and is not concatenated into the SQL text.
            comando.Parameters.AddWithValue("@computador", Environment.MachineName);

            comando.CommandTimeout = 0;

            try
            {
                variavelGlobal.sqlCon.Open();
                SqlDataReader dataReader = comando.ExecuteReader();

                if (!dataReader.HasRows)
                {
                    throw new Exception("Não conseguiu encontrar a configuração de empresa desta máquina.");
                }
           
                while (dataReader.Read())
                {  
                    empresaAtual = dataReader[0] + " - " + dataReader[1];
                    // Stored globally so verificaCentralLoja can compare it with the configured
                    // central code.
                    variavelGlobal.codempCentral = dataReader[0].ToString();
                }
            }
            catch (Exception erro)
            {
                MessageBox.Show(erro.Message, "TortadorSync - ERRO", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Environment.Exit(0);
            }
            finally
            {
                variavelGlobal.sqlCon.Close();
            }
            return empresaAtual;
        }
        /// <summary>
        /// Returns the year of the oldest row in notven, ordered by dtanfi, as text. An empty table
        /// exits the program instead of returning an empty string.
        /// </summary>
        public string verificaAnoDaPrimeiraNota()
        {
            string anoPrimeiraVenda = "";
            variavelGlobal.strSQL = "select top 1 YEAR(dtanfi) as anoPrimeiraVenda from notven order by dtanfi asc";
            variavelGlobal.sqlCon = new SqlConnection(variavelGlobal.strCon);

            SqlCommand comando = new SqlCommand(variavelGlobal.strSQL, variavelGlobal.sqlCon);

            comando.CommandTimeout = 0;

            try
            {
                variavelGlobal.sqlCon.Open();
                SqlDataReader dataReader = comando.ExecuteReader();

                if (!dataReader.HasRows)
                {
                    throw new Exception("Não conseguiu listar informações das anos.");
                }

                while (dataReader.Read())
                {
                    anoPrimeiraVenda = dataReader[0].ToString();
                }
            }
            catch (Exception erro)
            {
                MessageBox.Show(erro.Message, "TortadorSync - ERRO", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Environment.Exit(0);
            }
            finally
            {
                variavelGlobal.sqlCon.Close();
            }
            return anoPrimeiraVenda;
        }
        /// <summary>
        /// Copies the first schedule row found into the object passed in and returns it. With no
        /// rows, a default schedule is inserted, the loop does not run, and the passed object comes
        /// back unchanged. A read error keeps the passed object too, after warning that defaults
        /// are used.
        /// </summary>
        public ConfiguracaoAgendamento verificaConfiguracoesAgendamento(ConfiguracaoAgendamento agendamentoAtual)
        {
            variavelGlobal.strSQL = EscreveQuerys.EscreveSelectAgendamento();
            variavelGlobal.sqlCon = new SqlConnection(variavelGlobal.strCon);

            SqlCommand comando = new SqlCommand(variavelGlobal.strSQL, variavelGlobal.sqlCon);

            comando.CommandTimeout = 0;

            try
            {
                variavelGlobal.sqlCon.Open();
                SqlDataReader dataReader = comando.ExecuteReader();

                if (!dataReader.HasRows)
                {
                    insereConfiguracaoAgendamento();
                }

                while (dataReader.Read())
                {
                    agendamentoAtual.aliasatividade = dataReader[0].ToString();
                    agendamentoAtual.dataFim = dataReader[1].ToString();
                    agendamentoAtual.dataInicio = dataReader[2].ToString();
                    // Column 3 is skipped, so column positions here must stay aligned with
                    // EscreveSelectAgendamento's select list.
                    agendamentoAtual.empresaEscolhida = dataReader[4].ToString();
                    agendamentoAtual.dataInsercaoUpdate = dataReader[5].ToString();
                    // Parsed through Double so a numeric column whose text includes decimals still
                    // converts; Convert.ToInt32 then rounds to the nearest whole minute.
                    agendamentoAtual.periodicidade = Convert.ToInt32(Double.Parse(dataReader[6].ToString()));

                    // bit columns come back as bool, whose text is "True" or "False". Each weekday
                    // flag is stored as 1 or 0, and checaPossibilidadeAgendamento tests it with >
                    // 0.
                    if (dataReader[7].ToString() == "True")
                        agendamentoAtual.segundaFeira = 1;
                    else
                        agendamentoAtual.segundaFeira = 0;

                    if (dataReader[8].ToString() == "True")
                        agendamentoAtual.tercaFeira = 1;
                    else
                        agendamentoAtual.tercaFeira = 0;

                    if (dataReader[9].ToString() == "True")
                        agendamentoAtual.quartaFeira = 1;
                    else
                        agendamentoAtual.quartaFeira = 0;

                    if (dataReader[10].ToString() == "True")
                        agendamentoAtual.quintaFeira = 1;
                    else
                        agendamentoAtual.quintaFeira = 0;

                    if (dataReader[11].ToString() == "True")
                        agendamentoAtual.sextaFeira = 1;
                    else
                        agendamentoAtual.sextaFeira = 0;

                    if (dataReader[12].ToString() == "True")
                        agendamentoAtual.sabado = 1;
                    else
                        agendamentoAtual.sabado = 0;

                    if (dataReader[13].ToString() == "True")
                        agendamentoAtual.domingo = 1;
                    else
                        agendamentoAtual.domingo = 0;
                }
            }
            catch (Exception erro)
            {
                MessageBox.Show("Não conseguiu listar informações de agendamento. Erro -> " + erro.Message + ". Aplicativo utilizará uma configuração padrão.", "TortadorSync - ERRO", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // insereConfiguracaoAgendamento replaces sqlCon, so this reader's own connection
                // is closed through its command.
                comando.Connection.Close();
            }
            return agendamentoAtual;
        }
        /// <summary>
        /// Writes a default ConfiguracaoAgendamento to the database and reports the row count. Only
        /// on success does it set the global schedule to that default object.
        /// </summary>
        public void insereConfiguracaoAgendamento()
        {
            ConfiguracaoAgendamento agendamentoPadrao = new ConfiguracaoAgendamento();
            variavelGlobal.strSQL = EscreveQuerys.EscreveUpdateInsertAgendamento(agendamentoPadrao);
            variavelGlobal.sqlCon = new SqlConnection(variavelGlobal.strCon);

            SqlCommand comando = new SqlCommand(variavelGlobal.strSQL, variavelGlobal.sqlCon);

            comando.CommandTimeout = 0;

            try
            {
                variavelGlobal.sqlCon.Open();
                int resultado = comando.ExecuteNonQuery();
                mostraResultadoAgendamento(resultado);

                variavelGlobal.agendamentoAtual = agendamentoPadrao;
            }
            catch (Exception erro)
            {
                MessageBox.Show("Não conseguiu salvar no banco de dados a configuração padrão : " + erro.Message + ". Utilizando configuração padrão", "TortadorSync - ERRO", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                variavelGlobal.sqlCon.Close();
            }
        }
        /// <summary>
        /// Tells the outcome of writing a schedule by the rows it changed.
        /// </summary>
        internal static void mostraResultadoAgendamento(int resultado)
        {
            // Exactly one changed row means success. More than one is reported as a warning, and
            // zero or a negative count as an error.
            if (resultado == 1)
                MessageBox.Show("Novas configurações de agendamento salvas!", "TortadorSync", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            else if (resultado > 1)
                MessageBox.Show("Mais linhas alteradas que o normal, contate o suporte da Exemplo Software", "TortadorSync", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            else
                MessageBox.Show("Nenhuma configuração salva, contate o suporte da Exemplo Software", "TortadorSync", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        /// <summary>
        /// Adds every year from the first one to the current year inclusive. For example, a first
        /// year of 2018 in 2021 gives "2018", "2019", "2020", "2021". A first year later than the
        /// current one adds nothing.
        /// </summary>
        public void populaListaAnos(int anoPrimeiraNota)
        {
            int anoAtual = DateTime.Now.Year;

            for (int i = 0; i <= anoAtual - anoPrimeiraNota; i++)
            {
                variavelGlobal.listaAnos.Add((anoPrimeiraNota + i).ToString());
            }
        }
        /// <summary>
        /// Returns true only when the central code read from the database equals codempCentral. A
        /// missing row or a blank code ends the program with a message pointing to the
        /// configuration tool.
        /// </summary>
        public bool verificaCentralLoja()
        {
            bool HabilitaOpcaoBalancete = false;
            string codCentral = "";
            variavelGlobal.strSQL = EscreveQuerys.EscreveQueryVerificaCentralLoja();

            variavelGlobal.sqlCon = new SqlConnection(variavelGlobal.strCon);

            SqlCommand comando = new SqlCommand(variavelGlobal.strSQL, variavelGlobal.sqlCon);

            comando.CommandTimeout = 0;

            try
            {
                variavelGlobal.sqlCon.Open();
                SqlDataReader dataReader = comando.ExecuteReader();

                if (!dataReader.HasRows)
                {           
                    throw new Exception("Não conseguiu encontrar a configuração da empresa central desta máquina.");
                }

                // Only the last row's first column is kept.
                while (dataReader.Read())
                    codCentral = dataReader[0].ToString();

                if (String.IsNullOrWhiteSpace(codCentral))
                    throw new Exception("Código da Central não configurado, configure via aplicativo Config.exe na aba MovDados");
                Console.WriteLine("codCentral " + codCentral);
                Console.WriteLine("variavelGlobal.codempCentral " + variavelGlobal.codempCentral);
                if (codCentral == variavelGlobal.codempCentral)
                    HabilitaOpcaoBalancete = true;

            }
            catch (Exception erro)
            {
                MessageBox.Show(erro.Message, "TortadorSync - ERRO", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Environment.Exit(0);
            }
            finally
            {
                variavelGlobal.sqlCon.Close();
            }
            return HabilitaOpcaoBalancete;
        }   
        /// <summary>
        /// Runs on the background thread started by the constructor; Application.Run blocks here
        /// until the loading form closes.
        /// </summary>
        public void chamaTelaCarregamento()
        {
             TelaDeCarregamento telaCarregamento = new TelaDeCarregamento();
             Application.Run(telaCarregamento);
        }
        /// <summary>
        /// Reads config.ini, takes the text between each key and the next line break, then trims
        /// '=' and spaces from both ends. For example, "SERVER = host" gives " = host", which
        /// becomes "host". Any failure, including a missing file, shows the error and exits.
        /// </summary>
        private void configuraConexao()
        {
           
            try
            {
                variavelGlobal.enderecoConfig = Procedimentos.achaConfig();
                if (variavelGlobal.enderecoConfig == string.Empty)
                {
                    throw new Exception("O arquivo de configuração config.ini não foi achado!");
                }
                variavelGlobal.conteudoConfig = Procedimentos.leConteudoConfig(variavelGlobal.enderecoConfig);
           
                // getBetween is applied to the whole file text, so each key is expected to appear
                // once per line in KEY=value form.
                variavelGlobal.nomeServidor = Procedimentos.getBetween(variavelGlobal.conteudoConfig, "SERVER", Environment.NewLine);
                char[] caracteresRemocao = { '=', ' ' };
                variavelGlobal.nomeServidor = variavelGlobal.nomeServidor.Trim(caracteresRemocao);

                variavelGlobal.nomeBanco = Procedimentos.getBetween(variavelGlobal.conteudoConfig, "DATABASE", Environment.NewLine);
                variavelGlobal.nomeBanco = variavelGlobal.nomeBanco.Trim(caracteresRemocao);
                variavelGlobal.conexaoBancoWeb = Procedimentos.getBetween(variavelGlobal.conteudoConfig, "WEB", Environment.NewLine).Trim(caracteresRemocao);
                Procedimentos.link = Procedimentos.getBetween(variavelGlobal.conteudoConfig, "LINK", Environment.NewLine).Trim(caracteresRemocao);
                // The database account comes from USUARIO and SENHA, not from the program.
                string usuario = Procedimentos.getBetween(variavelGlobal.conteudoConfig, "USUARIO", Environment.NewLine).Trim(caracteresRemocao);
                string senha = Procedimentos.getBetween(variavelGlobal.conteudoConfig, "SENHA", Environment.NewLine).Trim(caracteresRemocao);
                // Combines the trimmed values into the SqlConnection string used by every query
                // method.
                variavelGlobal.strCon = "Password=" + senha + ";Persist Security Info=True;User ID=" + usuario + ";Initial Catalog=" + variavelGlobal.nomeBanco + ";Data Source=" + variavelGlobal.nomeServidor;
            }
            catch (Exception erro)
            {
                MessageBox.Show("Erro: " + erro.Message, "TortadorSync - ERRO", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Environment.Exit(0);
            }
        }
        //Eventos minimizar na barra 
        private void Principal_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The tray icon is hidden and disposed before exiting so its image does not stay in
            // the notification area.
            notifyIcon1.Visible = false;
            notifyIcon1.Icon = null;
            notifyIcon1.Dispose();
            Application.Exit();
        }
        /// <summary>
        /// The form starts hidden and minimized, reachable only through the tray icon.
        /// </summary>
        private void Principal_Load(object sender, EventArgs e)
        {
            this.Visible = false;
            this.ShowInTaskbar = false;
            this.WindowState = FormWindowState.Minimized;
            notifyIcon1.Visible = true;
        }
        /// <summary>
        /// Double-clicking the tray icon brings the window back and hides the icon;
        /// Principal_Resize reverses this on minimize.
        /// </summary>
        private void NotifyIcon1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            this.Visible = true;
            this.WindowState = FormWindowState.Normal;
            this.ShowInTaskbar = true;
            notifyIcon1.Visible = false;
        }
        /// <summary>
        /// Any minimize, including one from BtnMinimizar_Click, sends the window to the tray
        /// instead of the taskbar.
        /// </summary>
        private void Principal_Resize(object sender, EventArgs e)
        {
            if (this.WindowState == FormWindowState.Minimized)
            {
                this.Visible = false;
                this.ShowInTaskbar = false;
                this.WindowState = FormWindowState.Minimized;
                notifyIcon1.Visible = true;
            }
        }
        /// <summary>
        /// Shows a balloon from the tray icon with the given text, requesting a 500 ms display
        /// time.
        /// </summary>
        public void mostraMensagemNotificacaoBandeja(string mensagem)
        {
            notifyIcon1.BalloonTipText = mensagem;
            notifyIcon1.BalloonTipIcon = ToolTipIcon.Info;
            notifyIcon1.BalloonTipTitle = "TortadorSync";
            notifyIcon1.ShowBalloonTip(500);
        }
        /// <summary>
        /// Maximize and restore share the same spot in the top bar, so only one of them is visible
        /// at a time.
        /// </summary>
        private void MaximizarBtn_Click(object sender, EventArgs e)
        {
            this.WindowState = FormWindowState.Maximized;
            restaurarBtn.Visible = true;
            maximizarBtn.Visible = false;
        }
        private void RestaurarBtn_Click(object sender, EventArgs e)
        {
            this.WindowState = FormWindowState.Normal;
            restaurarBtn.Visible = false;
            maximizarBtn.Visible = true;
        }
        /// <summary>
        /// Exiting is refused while Exportacao.envioEmAndamento is true, so a running export is not
        /// cut off.
        /// </summary>
        private void CloseBtn_Click(object sender, EventArgs e)
        {
            if (!Exportacao.envioEmAndamento)
            {
                Application.Exit();
            }
            else
                MessageBox.Show("Processo de Exportação em Andamento", "TortadorSync - ERRO", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        private void BtnMinimizar_Click(object sender, EventArgs e)
        {
            this.WindowState = FormWindowState.Minimized;
        }
        //Eventos botões abrindo outras janelas
        private void BtnExportacao_Click(object sender, EventArgs e)
        {
            // Switching pages is blocked during an export because AbrirFormInPanel would dispose
            // the running Exportacao form.
            if (!Exportacao.envioEmAndamento)
            {
                AbrirFormInPanel(new Exportacao());
                btnExportacao.BackColor = Color.FromArgb(78, 115, 223);
            }
            else
                MessageBox.Show("Processo de Exportação em Andamento", "TortadorSync - ERRO", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        private void BtnAgendamento_Click(object sender, EventArgs e)
        {
            if (!Exportacao.envioEmAndamento)
            {
                // The timer and label are handed to the Agendamento form so it can reach the same
                // scheduling controls this class uses.
                AbrirFormInPanel(new Agendamento(timerAgendamento, labelProximaExportacao));
                btnAgendamento.BackColor = Color.FromArgb(78, 115, 223);
            }
            else
                MessageBox.Show("Processo de Exportação em Andamento", "TortadorSync - ERRO", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        /// <summary>
        /// Returns both menu buttons to the side menu's color. Callers then recolor the button of
        /// the page they opened.
        /// </summary>
        private void resetCoresBotoes()
        {
            btnExportacao.BackColor = Color.FromArgb(126, 152, 231);
            btnAgendamento.BackColor = Color.FromArgb(126, 152, 231);
        }
        /// <summary>
        /// Hosts a form inside PainelContedor and remembers it in the panel's Tag. If a form is
        /// already shown, it is disposed and replaced only when the new form's type name differs or
        /// gatilhoAgendamento is set. Otherwise the current form stays and the passed form is never
        /// shown.
        /// </summary>
        private void AbrirFormInPanel(Form FormPassada)
        {
            resetCoresBotoes();
            if (this.PainelContedor.Controls.Count > 0)
            {
                if (this.PainelContedor.Tag.GetType().Name != FormPassada.GetType().Name || variavelGlobal.gatilhoAgendamento)
                {
                    // Disposing the form shown also takes it out of the panel.
                    this.PainelContedor.Controls[0].Dispose();

                    FormPassada.TopLevel = false;
                    FormPassada.Dock = DockStyle.Fill;
                    this.PainelContedor.Controls.Add(FormPassada);
                    this.PainelContedor.Tag = FormPassada;
                    FormPassada.Show();
                }
            }
            else
            {
                FormPassada.TopLevel = false;
                FormPassada.Dock = DockStyle.Fill;
                this.PainelContedor.Controls.Add(FormPassada);
                this.PainelContedor.Tag = FormPassada;
                FormPassada.Show();
            }
        }
        /// <summary>
        /// Returns the milliseconds from now until the next run on the grid that starts at
        /// dataInicio's time of day and repeats every periodicidade minutes. dataInicio must
        /// contain a space followed by HH:mm. For example, with 08:00, period 60 and time 10:30,
        /// the counts are 630 vs 480, which gives (150/60+1)*60+480 = 660. That is 11:00, so the
        /// method returns 30*60000 = 1,800,000.
        /// </summary>
        internal static Int32 calculaNovaExportacaoAgendamentoMilisegundos()
        {
            string[] resultado = variavelGlobal.agendamentoAtual.dataInicio.Split(' ');

            string[] horaMinutoDiaAgendado = resultado[1].Split(':');
            int minutosPrimeiraExportacao = Int16.Parse(horaMinutoDiaAgendado[0]) * 60 
                + Int16.Parse(horaMinutoDiaAgendado[1]);

            int minutosProximaExportacao = minutosPrimeiraExportacao + variavelGlobal.agendamentoAtual.periodicidade;
            int minutosAtual = DateTime.Now.Hour * 60 + DateTime.Now.Minute;      
            int proximaExportacaoReal;

            // Before the first run of the day, the wait is up to that first run.
            if (minutosAtual < minutosPrimeiraExportacao)
                proximaExportacaoReal = minutosPrimeiraExportacao;

            else if (minutosAtual > minutosPrimeiraExportacao && minutosAtual < minutosProximaExportacao)
                proximaExportacaoReal = minutosProximaExportacao;
            
            else
            {
                // This branch also covers being exactly at the first run minute: 0/period+1 gives
                // the following slot, not the current one.
                int multiplicadorExportacao = ((minutosAtual - minutosPrimeiraExportacao) / variavelGlobal.agendamentoAtual.periodicidade + 1);
                proximaExportacaoReal = multiplicadorExportacao * variavelGlobal.agendamentoAtual.periodicidade + minutosPrimeiraExportacao;
            }

            Console.WriteLine("proximaExportacaoReal minutos: " + proximaExportacaoReal);

            int diferencaMinutosAgora = proximaExportacaoReal - minutosAtual;
            // Converts minutes to milliseconds for Timer.Interval. Seconds are ignored, so the
            // tick can land up to a minute early within its target minute.
            diferencaMinutosAgora *= 60000;

            return diferencaMinutosAgora;
        }
        /// <summary>
        /// On a permitted day, an export is started unless one is running, and the timer is then
        /// reset to the full period. The next time is counted from this tick, not from the
        /// dataInicio grid. On other days, only the label changes and the timer keeps its current
        /// interval.
        /// </summary>
        private void TimerAgendamento_Tick(object sender, EventArgs e)
        {
            if (checaPossibilidadeAgendamento())
            {
                if (!Exportacao.envioEmAndamento)
                {
                    // Forces AbrirFormInPanel to replace an Exportacao page that is already open
                    // with a fresh one.
                    variavelGlobal.gatilhoAgendamento = true;
                    AbrirFormInPanel(new Exportacao());
                    btnExportacao.BackColor = Color.FromArgb(78, 115, 223);
                }

                timerAgendamento.Stop();
                timerAgendamento.Interval = variavelGlobal.agendamentoAtual.periodicidade * 60000;
                timerAgendamento.Start();
                labelProximaExportacao.Text = "Próxima exportação às \n" + DateTime.Now.AddMilliseconds(timerAgendamento.Interval).ToString("HH:mm") + " .";

            }
            else
                labelProximaExportacao.Text = "Nenhum evento de \nagendamento para hoje.";

        }
        /// <summary>
        /// A schedule whose alias starts with '*' never runs. Otherwise it runs only if today's
        /// weekday flag is set. DayOfWeek.ToString gives the English enum name whatever the
        /// machine's culture, so these comparisons do not depend on locale.
        /// </summary>
        public static bool checaPossibilidadeAgendamento()
        {
            Console.WriteLine("Ativou void procedimentoAtualizcaoAgendamento!");
            if (variavelGlobal.agendamentoAtual.aliasatividade[0] != '*')
            {

                if ((variavelGlobal.agendamentoAtual.segundaFeira > 0 && DateTime.Now.DayOfWeek.ToString() == "Monday") ||
                   (variavelGlobal.agendamentoAtual.tercaFeira > 0 && DateTime.Now.DayOfWeek.ToString() == "Tuesday") ||
                   (variavelGlobal.agendamentoAtual.quartaFeira > 0 && DateTime.Now.DayOfWeek.ToString() == "Wednesday") ||
                   (variavelGlobal.agendamentoAtual.quintaFeira > 0 && DateTime.Now.DayOfWeek.ToString() == "Thursday") ||
                   (variavelGlobal.agendamentoAtual.sextaFeira > 0 && DateTime.Now.DayOfWeek.ToString() == "Friday") ||
                   (variavelGlobal.agendamentoAtual.sabado > 0 && DateTime.Now.DayOfWeek.ToString() == "Saturday") ||
                   (variavelGlobal.agendamentoAtual.domingo > 0 && DateTime.Now.DayOfWeek.ToString() == "Sunday"))
                    return true;
                else
                    return false;
            }
            else
                return false;
        }
    }
}
