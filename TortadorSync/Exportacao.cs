/*
 * Builds one store's monthly summaries from the SQL Server database and posts each data set as
 * JSON to the address in variavelGlobal.conexaoBancoWeb. A click or a scheduled load calls
 * iniciaExportacao, which runs the static exportar on a pool thread and marshals its result text
 * back to the form. exportar first runs the preparation statements. It then fills the
 * variavelGlobal lists through consulta, with one row mapper per data set, reads the client id
 * from the licence and sends each list through envia. The static envioEmAndamento flag stays
 * raised for the whole run, so a second export cannot start.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows.Forms;
using TortadorSync.Classes_Novas;
using TortadorSync.Querys;
using ZalroVia.controllers;
using static TortadorSync.Principal;

namespace TortadorSync
{
    /// <summary>
    /// Export screen: builds the month's summaries of one store from the ERP and sends each data
    /// set to the web receiver in variavelGlobal.conexaoBancoWeb.
    /// </summary>
    public partial class Exportacao : Form
    {
        /// <summary>
        /// True from the start of an export until its last packet is answered. Principal refuses
        /// to close or switch screens meanwhile.
        /// </summary>
        public static bool envioEmAndamento = false;

        /// <summary>
        /// Preselects the current year, the current month and this machine's store. In March, for
        /// example, comboMes gets index 2, which is "03".
        /// </summary>
        public Exportacao()
        {
            InitializeComponent();
            labelEmpresaMaquina.Text = "Empresa desta máquina: " + variavelGlobal.empresaDaMaquina;
            comboAno.Items.AddRange(variavelGlobal.listaAnos.ToArray());
            // If listaAnos does not contain the current year, no year is selected, and
            // BtnExportar_Click then does nothing.
            comboAno.SelectedItem = DateTime.Now.Year.ToString();
            comboMes.SelectedIndex = DateTime.Now.Month - 1;
            foreach (Empresa empresa in variavelGlobal.listaEmpresas)
                comboLoja.Items.Add(empresa.idempresa + " - " + empresa.apelidoempresa);
            // A machine value such as "0001 Matriz" selects the store whose id is "0001". Without
            // a match the index is -1 and no store is selected.
            comboLoja.SelectedIndex = variavelGlobal.listaEmpresas.FindIndex(e => variavelGlobal.empresaDaMaquina.StartsWith(e.idempresa + " "));
        }

        private void Exportacao_Load(object sender, EventArgs e)
        {
            // A scheduled tick exports the current month of the scheduled store without asking.
            if (variavelGlobal.gatilhoAgendamento)
            {
                // The trigger is cleared before the export starts, so a later load of this form
                // does not export again.
                variavelGlobal.gatilhoAgendamento = false;
                // "MM" yields the same two-digit form as the month combo items.
                iniciaExportacao(DateTime.Now.ToString("MM"), DateTime.Now.Year.ToString(), variavelGlobal.agendamentoAtual.empresaEscolhida);
            }
        }

        private void BtnExportar_Click(object sender, EventArgs e)
        {
            // The click is ignored while an export is running or while no year or store is
            // selected. The month always has a selection from the constructor.
            if (envioEmAndamento || comboAno.SelectedItem == null || comboLoja.SelectedIndex < 0)
                return;
            iniciaExportacao(comboMes.SelectedItem.ToString(), comboAno.SelectedItem.ToString(), variavelGlobal.listaEmpresas[comboLoja.SelectedIndex].idempresa);
        }

        public void iniciaExportacao(string mes, string ano, string empresa)
        {
            // The flag is raised and the button disabled on the UI thread before the worker
            // starts, so a quick second click cannot start a parallel export.
            envioEmAndamento = true;
            btnExportar.Enabled = false;
            labelStatus.Text = "Exportando " + mes + "/" + ano + " da empresa " + empresa + "...";
            Task.Run(() =>
            {
                string resultado = exportar(mes, ano, empresa);
                // Controls may only be changed on the UI thread, so the result goes through
                // BeginInvoke. The check skips this step when the form has no window handle, for
                // example after it was closed.
                if (IsHandleCreated)
                    BeginInvoke((Action)(() =>
                    {
                        labelStatus.Text = resultado;
                        btnExportar.Enabled = true;
                        // The tray message goes to the first open Principal; if none is open, it
                        // is skipped.
                        Application.OpenForms.OfType<Principal>().FirstOrDefault()?.mostraMensagemNotificacaoBandeja(resultado);
                    }));
            });
        }

        /// <summary>
        /// Prepares the ERP's rows, builds every data set of the month for the store and sends
        /// each one. Returns the outcome as shown to the user; a failed query or send sets
        /// erroProcessoQuery.
        /// </summary>
        public static string exportar(string mes, string ano, string empresa)
        {
            // The flag is set here as well because exportar is public and can run without
            // iniciaExportacao. The finally block lowers it whether the run succeeds or fails.
            envioEmAndamento = true;
            variavelGlobal.erroProcessoQuery = false;
            // etapa follows the current step, so the error text names the step that failed.
            string etapa = "preparação do banco";
            try
            {
                // The queries take the store as its two-digit code: company 0001 is store 01.
                string loja = empresa.Substring(Math.Max(0, empresa.Length - 2));
                // There are 48 preparation indices. An empty string means index i has nothing to
                // run; each statement goes through consulta with a mapper that ignores its rows.
                for (int i = 0; i <= 47; i++)
                {
                    string preparo = EscreveQuerys.EscreveUpdatesPreparaBanco(i, ano, ano, mes, mes);
                    if (preparo != "")
                        consulta(preparo, leitor => 0);
                }

                etapa = "resumo de caixa";
                variavelGlobal.listaResumoCaixa = consulta(EscreveQuerys.EscreveQueryResumoCaixa(mes, ano, loja), leResumoCaixa);
                etapa = "ranking de vendedores";
                variavelGlobal.listaRankVendedores = consulta(EscreveQuerys.EscreveQueryRankVendedores(mes, ano, loja), leRankVendedores);
                etapa = "ranking de produtos";
                variavelGlobal.listaRankProdutos = new List<RankProdutos>();
                // Groupings 0 to 4 are queried one by one. Each grouping's volume index is
                // computed within that grouping only, and the results are then added to the
                // combined list.
                for (int agrupamento = 0; agrupamento <= 4; agrupamento++)
                {
                    List<RankProdutos> grupo = consulta(EscreveQuerys.EscreveQueryRankProdutos(mes, ano, loja, agrupamento.ToString()), leRankProdutos);
                    // The volume index is each grouper's share of the quantity sold in its grouping.
                    double volume = grupo.Sum(p => p.qtdProduto);
                    // For quantities of 30 and 70, the volume is 100 and the indices are 30 and
                    // 70. A grouping that sold nothing gets 0 instead of dividing by zero.
                    grupo.ForEach(p => p.IndiceVolume = volume == 0 ? 0 : p.qtdProduto * 100 / volume);
                    variavelGlobal.listaRankProdutos.AddRange(grupo);
                }
                etapa = "resumo de estoque";
                variavelGlobal.listaResumoEstoque = new List<ResumoEstoque>();
                // Groupings 0 to 5 of stock are appended in order to a single list.
                for (int agrupamento = 0; agrupamento <= 5; agrupamento++)
                    variavelGlobal.listaResumoEstoque.AddRange(consulta(EscreveQuerys.EscreveQueryResumoEstoque(mes, ano, loja, agrupamento.ToString()), leResumoEstoque));
                // The list is reset even when the balance sheet is off, so no data from an earlier
                // run stays in it.
                variavelGlobal.listaBalancete = new List<Balancete>();
                if (variavelGlobal.habilitaBalancete)
                {
                    etapa = "balancete";
                    Balancete balancete = new Balancete { ano = ano, mes = mes };
                    // FirstOrDefault turns an empty result into 0. The bank and cash queries read
                    // column 0; the others read column 2.
                    balancete.valorBancos = consulta(EscreveQuerys.EscreveQueryBalanceteBancos(mes, ano), leitor => numero(leitor, 0)).FirstOrDefault();
                    balancete.valorDisponivel = consulta(EscreveQuerys.EscreveQueryBalanceteTesouraria(mes, ano), leitor => numero(leitor, 0)).FirstOrDefault();
                    balancete.valorEstoque = consulta(EscreveQuerys.EscreveQueryBalanceteEstoque(mes, ano), leitor => numero(leitor, 2)).FirstOrDefault();
                    balancete.valorReceber = consulta(EscreveQuerys.EscreveQueryBalanceteReceber(mes, ano), leitor => numero(leitor, 2)).FirstOrDefault();
                    balancete.valorPagar = consulta(EscreveQuerys.EscreveQueryBalancetePagar(mes, ano), leitor => numero(leitor, 2)).FirstOrDefault();
                    // For example, 100 available + 50 in banks + 200 in stock + 30 receivable − 80
                    // payable gives 300.
                    balancete.valorSaldo = balancete.valorDisponivel + balancete.valorBancos + balancete.valorEstoque + balancete.valorReceber - balancete.valorPagar;
                    variavelGlobal.listaBalancete.Add(balancete);
                }

                etapa = "envio";
                string idCliente = "";
                // Only the first licence row is read. With no rows, idCliente stays empty and is
                // still sent.
                SqlDataReader licenca = new ClienteController().consultarLicenca();
                if (licenca.Read())
                    idCliente = Convert.ToString(licenca["idCliente"]);
                licenca.Close();

                // The sends run in a fixed order. The first rejected or failed send throws, so the
                // later ones are skipped.
                envia("ResumoCaixa", variavelGlobal.listaResumoCaixa, idCliente, mes, ano);
                envia("RankVendedores", variavelGlobal.listaRankVendedores, idCliente, mes, ano);
                envia("RankProdutos", variavelGlobal.listaRankProdutos, idCliente, mes, ano);
                envia("ResumoEstoque", variavelGlobal.listaResumoEstoque, idCliente, mes, ano);
                if (variavelGlobal.habilitaBalancete)
                    envia("Balancete", variavelGlobal.listaBalancete, idCliente, mes, ano);
                return "Exportação de " + mes + "/" + ano + " concluída.";
            }
            catch (Exception erro)
            {
                // Any exception from preparation, queries or sending ends here and becomes text;
                // nothing is thrown back to the caller.
                variavelGlobal.erroProcessoQuery = true;
                return "Erro na exportação (" + etapa + "): " + erro.Message;
            }
            finally
            {
                envioEmAndamento = false;
            }
        }

        /// <summary>
        /// Each call opens its own connection with no command timeout (0). monta runs once per row
        /// while the reader is open, so it must not keep the reader.
        /// </summary>
        static List<T> consulta<T>(string sql, Func<SqlDataReader, T> monta)
        {
            List<T> lista = new List<T>();
            using (SqlConnection conexao = new SqlConnection(variavelGlobal.strCon))
            {
                SqlCommand comando = new SqlCommand(sql, conexao);
                comando.CommandTimeout = 0;
                conexao.Open();
                using (SqlDataReader leitor = comando.ExecuteReader())
                {
                    while (leitor.Read())
                        lista.Add(monta(leitor));
                }
            }
            return lista;
        }

        /// <summary>
        /// Sends one data set with the "insere" command and the period as "mes/ano". It blocks on
        /// .Result, which is acceptable here because exportar runs on a pool thread.
        /// </summary>
        static void envia(string procedimento, object dados, string idCliente, string mes, string ano)
        {
            PacoteJsonEnvioDados pacote = new PacoteJsonEnvioDados { dado = dados, comando = "insere", idCliente = idCliente, mes = mes + "/" + ano, procedimento = procedimento };
            using (HttpClient cliente = new HttpClient())
            {
                HttpResponseMessage resposta = cliente.PostAsJsonAsync(variavelGlobal.conexaoBancoWeb, pacote).Result;
                // An empty body deserializes to null. It is replaced by an empty response, which
                // fails the "ok" check and throws.
                RespostaWebJsonEnvio retorno = JsonConvert.DeserializeObject<RespostaWebJsonEnvio>(resposta.Content.ReadAsStringAsync().Result) ?? new RespostaWebJsonEnvio();
                if (!resposta.IsSuccessStatusCode || retorno.status != "ok")
                    throw new Exception(procedimento + " não foi aceito pelo servidor: " + retorno.erro);
            }
        }

        /// <summary>
        /// A NULL column converts to an empty string, so NULL, empty or blank values all return
        /// padrao.
        /// </summary>
        static string texto(SqlDataReader leitor, string coluna, string padrao)
        {
            string valor = Convert.ToString(leitor[coluna]);
            return String.IsNullOrWhiteSpace(valor) ? padrao : valor;
        }

        static float numero(SqlDataReader leitor, string coluna)
        {
            return numero(leitor, leitor.GetOrdinal(coluna));
        }

        /// <summary>
        /// A NULL column counts as 0; any other value is converted to float.
        /// </summary>
        static float numero(SqlDataReader leitor, int coluna)
        {
            return leitor.IsDBNull(coluna) ? 0 : Convert.ToSingle(leitor[coluna]);
        }

        static ResumoCaixa leResumoCaixa(SqlDataReader leitor)
        {
            ResumoCaixa caixa = new ResumoCaixa
            {
                idLoja = texto(leitor, "loja", ""),
                diaRanking = texto(leitor, "dia", ""),
                mesRanking = texto(leitor, "mes", ""),
                anoRanking = texto(leitor, "ano", ""),
                tipoPagamento = texto(leitor, "nomtip", new ResumoCaixa().tipoPagamento),
                qtdNotas = (int)numero(leitor, "qtd_Notas"),
                vlrTotal = numero(leitor, "VALOR")
            };
            // For example, 500 over 4 notes gives 125. Zero notes gives 0 instead of dividing by
            // zero.
            caixa.vlrMedia = caixa.qtdNotas == 0 ? 0 : caixa.vlrTotal / caixa.qtdNotas;
            return caixa;
        }

        static RankVendedores leRankVendedores(SqlDataReader leitor)
        {
            RankVendedores vendedor = new RankVendedores
            {
                idLoja = texto(leitor, "loja", ""),
                mesRanking = texto(leitor, "mes", ""),
                anoRanking = texto(leitor, "ano", ""),
                nomAbv = texto(leitor, "Nomabv", new RankVendedores().nomAbv),
                qtdNotas = (int)numero(leitor, "Notas"),
                qtdItens = numero(leitor, "Itens"),
                vlrBruto = numero(leitor, "Bruto"),
                vlrDesconto = numero(leitor, "Desconto"),
                vlrLiquido = numero(leitor, "Liquido")
            };
            float total = numero(leitor, "Total");
            // percen is the seller's share of the Total column: 250 net out of 1000 gives 25. The
            // averages fall back to 0 when their divisor is 0.
            vendedor.percen = total == 0 ? 0 : vendedor.vlrLiquido * 100 / total;
            vendedor.medItens = vendedor.qtdNotas == 0 ? 0 : vendedor.qtdItens / vendedor.qtdNotas;
            vendedor.medVenda = vendedor.qtdNotas == 0 ? 0 : vendedor.vlrLiquido / vendedor.qtdNotas;
            vendedor.medPrc = vendedor.qtdItens == 0 ? 0 : vendedor.vlrLiquido / vendedor.qtdItens;
            return vendedor;
        }

        static RankProdutos leRankProdutos(SqlDataReader leitor)
        {
            // Returns ('Dev…' columns) are taken off their sales, purchases, discounts and additions.
            RankProdutos produto = new RankProdutos
            {
                idLoja = texto(leitor, "loja", ""),
                mesRanking = texto(leitor, "mes", ""),
                anoRanking = texto(leitor, "ano", ""),
                tipoAgrupamento = texto(leitor, "tipoAgrupamento", ""),
                codigoAgrupador = texto(leitor, "codigoAgrupador", new RankProdutos().codigoAgrupador),
                descProduto = texto(leitor, "descProduto", new RankProdutos().descProduto),
                qtdIni = (int)numero(leitor, "Qtdini"),
                qtdInv = (int)numero(leitor, "Qtdinv"),
                qtdEnt = (int)numero(leitor, "Qtdent"),
                qtdTE = (int)numero(leitor, "QtdTE"),
                qtdET = (int)numero(leitor, "QtdET"),
                qtdTS = (int)numero(leitor, "QtdTS"),
                qtdST = (int)numero(leitor, "QtdST"),
                qtdEst = (int)numero(leitor, "Qtdest"),
                qtdProduto = (int)numero(leitor, "Qtd"),
                vlrCompra = numero(leitor, "Compra") - numero(leitor, "DevCompra"),
                vlrVenda = numero(leitor, "Venda") - numero(leitor, "DevVenda"),
                vlrDesconto = numero(leitor, "Desconto") - numero(leitor, "DevDesconto"),
                vlrAcrescimo = numero(leitor, "Acrescimo") - numero(leitor, "DevAcrescimo")
            };
            // With sales of 1000, discounts of 50, additions of 10 and purchases of 600, the net
            // is 960 and the profits are 400 estimated and 360 actual. The markups are about 1.667
            // and 1.6, or 0 when purchases are 0.
            produto.vlrLiquido = produto.vlrVenda - produto.vlrDesconto + produto.vlrAcrescimo;
            produto.vlrLucroEstimado = produto.vlrVenda - produto.vlrCompra;
            produto.vlrLucroApurado = produto.vlrLiquido - produto.vlrCompra;
            produto.markupEstimado = produto.vlrCompra == 0 ? 0 : produto.vlrVenda / produto.vlrCompra;
            produto.markupApurado = produto.vlrCompra == 0 ? 0 : produto.vlrLiquido / produto.vlrCompra;
            return produto;
        }

        static ResumoEstoque leResumoEstoque(SqlDataReader leitor)
        {
            // Columns are copied straight into the object with no derived values. Only descEstoque
            // falls back to the class's default text when it is blank.
            return new ResumoEstoque
            {
                tipoAgrupamento = texto(leitor, "tipoAgrupamento", ""),
                descEstoque = texto(leitor, "descEstoque", new ResumoEstoque().descEstoque),
                codigoAgrupador = texto(leitor, "codigoAgrupador", ""),
                idLoja = texto(leitor, "idLoja", ""),
                anoRanking = texto(leitor, "anoRanking", ""),
                mesRanking = texto(leitor, "mesRanking", ""),
                numeroDeItens = (int)numero(leitor, "numeroDeItens"),
                qtdEstoquePeriodo = numero(leitor, "qtdEstoquePeriodo"),
                custoTotal = numero(leitor, "custoTotal"),
                vendaTotal = numero(leitor, "vendaTotal"),
                custoMedio = numero(leitor, "custoMedio"),
                vendaMedia = numero(leitor, "vendaMedia"),
                ganho = numero(leitor, "ganho")
            };
        }
    }
}
