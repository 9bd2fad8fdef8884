/*
 * Runs the monthly export from end to end. iniciar resets the ERP rows, sets the central company
 * and builds a Principal. Exportacao.exportar then computes each summary and sends it, and
 * recebido reads back the JSON array stored for each client, procedure and month. The seeded rows
 * give small numbers that the asserts trace: one sale of 2 units at 50 each with cost 20, paid
 * with 100 and given 10 in change. Static flags in variavelGlobal and Exportacao hold the outcome,
 * so each test checks them after the call.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using static TortadorSync.Principal;

namespace TortadorSync.Tests
{
    // The export, as Principal and its screens run it, on ERP rows of March 2025 at store 01; the
    // receiver stand-in holds what was sent.
    public class ExportacaoTests
    {
        /// <summary>
        /// central goes into IdCentralMovDados. With "0001", the company the export is run for,
        /// habilitaBalancete turns on; with "0002" it stays off.
        /// </summary>
        static Principal iniciar(string central)
        {
            Banco.LojaBasica();
            Banco.Executar("update tbParametroSistema set IdCentralMovDados = '" + central + "'");
            Banco.Executar("delete from recebidos");
            // The registry row gives the client id CLI9 that recebido filters on.
            Banco.Executar("delete from master.dbo.tbsystemregistrynew");
            Banco.Executar("insert into master.dbo.tbsystemregistrynew (idCliente, nomeCliente) values ('CLI9', 'Cliente')");
            // The alias has no star, so the schedule is active for the tick test.
            Banco.Executar("SET DATEFORMAT YMD insert into agendamento (aliasatividade, dataInicio, iddestino, DiasInc, SegRec, TerRec, QuaRec, QuiRec, SexRec, SabRec, DomRec) " +
                "values ('OMNISYNC', '2025-01-01 00:00:00', '0001', 60, 1, 1, 1, 1, 1, 1, 1)");
            // One March sale: VLRNFI 90 is VLRTAB 100 less DESCON 10, notven3 holds 100 and 10,
            // and the item is 2 units at price 50 and cost 20. tbCaixaEmpresa flags B1 with 0 and
            // C1 with 1, which the balance test reads as bank and cash available.
            Banco.Executar(@"SET DATEFORMAT YMD
                insert into notven (NUMNFI, CODLOJ, DTANFI, DataMov, STATUS, CUPOM, CANCELADO, TROCA, VLRNFI, VLRTAB, DESCON, Acrescimo, Codven, CodCaixa, Codcai, Horven, qtdite)
                    values (1, '01', '2025-03-10', '2025-03-10', 1, 1, 0, 0, 90, 100, 10, 0, '001', '01', '01', '10:00', 0)
                insert into notven3 values (1, '2025-03-10', '01', '1', 100, 10)
                insert into operac values ('1', 'D')
                insert into tipcrd values ('D', 'DINHEIRO')
                insert into tbFuncionarios values ('001', 'ANA')
                insert into iteven (NUMNFI, DTASAI, CODLOJ, Status, ENTSAI, CODPRD, codlin, qtdped, quanti, prccus, prcven, precototal, DescItem, vlrAcrescimoItem, Codmod)
                    values (1, '2025-03-10', '01', 1, 'S', 'P1', 'L1', 2, 2, 20, 50, 100, 0, 0, 'MD1')
                insert into Linhas values ('L1', 'CAMISA', 'R1', 'UN', 'M1', 'S1', 'G1')
                insert into prodto values ('P1', 'P1', 'L1', 'R1')
                insert into Estoq (Codprd, CODLOJ, atual, PrecoCompra, precovenda2) values ('P1', '01', 5, 20, 45)
                insert into tbInventarioEstoque (Codloj, Data, codprd, Codmod, QTD, precocompra, precovenda) values ('01', '2025-03-31', 'P1', 'MD1', 5, 20, 50)
                insert into tbCaixaEmpresa values ('B1', 0)
                insert into tbCaixaEmpresa values ('C1', 1)
                insert into TBMOVCAIXAEMPRESA values ('B1', 1, '2025-03-20', 1500, 0)
                insert into TBMOVCAIXAEMPRESA values ('C1', 1, '2025-03-25', 300, 0)
                insert into duppag values ('0001', '2025-03-20', 0, 100, 3, 2, 5, 40, 0)");
            // Cleared so that the Principal built next starts from empty shared lists.
            variavelGlobal.listaEmpresas.Clear();
            variavelGlobal.listaAnos.Clear();
            return new Principal();
        }

        static JArray recebido(string procedimento, string mes)
        {
            // The month is matched as MM/yyyy text. NotNull fails here with a clear message when
            // no row was stored, before the parse is reached.
            object dado = Banco.Escalar("select dado from recebidos where idcliente = 'CLI9' and procedimento = '" + procedimento + "' and mes = '" + mes + "'");
            Assert.NotNull(dado);
            return JArray.Parse((string)dado);
        }

        static void exportarMarco()
        {
            // exportar returns a message, and both erroProcessoQuery and envioEmAndamento must be
            // clear once it returns.
            Assert.Equal("Exportação de 03/2025 concluída.", Exportacao.exportar("03", "2025", "0001"));
            Assert.False(variavelGlobal.erroProcessoQuery);
            Assert.False(Exportacao.envioEmAndamento);
        }

        [Fact]
        public void CashSummaryIsAmountPaidLessChange()
        {
            using (iniciar("0002"))
            {
                exportarMarco();
                JObject caixa = (JObject)recebido("ResumoCaixa", "03/2025")[0];
                // 90 is the 100 paid less the 10 in change; diaRanking is the day of the
                // 2025-03-10 sale.
                Assert.Equal(90f, (float)caixa["vlrTotal"]);
                Assert.Equal("DINHEIRO", (string)caixa["tipoPagamento"]);
                Assert.Equal("10", (string)caixa["diaRanking"]);
            }
        }

        [Fact]
        public void SellerRankingGivesNetValueAndAverages()
        {
            using (iniciar("0002"))
            {
                exportarMarco();
                JObject vendedor = (JObject)recebido("RankVendedores", "03/2025")[0];
                Assert.Equal("ANA", (string)vendedor["nomAbv"]);
                // vlrLiquido is the sale's 90, and 45 is 90 over the 2 units. ANA is the only
                // seller, so her share is 100.
                Assert.Equal(90f, (float)vendedor["vlrLiquido"]);
                Assert.Equal(45f, (float)vendedor["medPrc"]);
                Assert.Equal(100f, (float)vendedor["percen"]);
            }
        }

        [Fact]
        public void ProductRankingGivesEachGroupingsSalesAndMargin()
        {
            using (iniciar("0002"))
            {
                exportarMarco();
                JArray produtos = recebido("RankProdutos", "03/2025");
                // tipoAgrupamento 0 with code L1 is the grouping by product line.
                JObject linha = (JObject)produtos.First(p => (string)p["tipoAgrupamento"] == "0" && (string)p["codigoAgrupador"] == "L1");
                // The sale is 2 × 50 = 100, the cost is 2 × 20 = 40 and the margin is 100 − 40 =
                // 60. The only line holds all the volume, so the index is 100.
                Assert.Equal(100.0, (double)linha["vlrVenda"]);
                Assert.Equal(40.0, (double)linha["vlrCompra"]);
                Assert.Equal(60.0, (double)linha["vlrLucroEstimado"]);
                Assert.Equal(2, (int)linha["qtdProduto"]);
                Assert.Equal(100.0, (double)linha["IndiceVolume"]);
            }
        }

        [Fact]
        public void StockSummaryGivesStockCost()
        {
            using (iniciar("0002"))
            {
                exportarMarco();
                JObject estoque = (JObject)recebido("ResumoEstoque", "03/2025").First(p => (string)p["tipoAgrupamento"] == "0");
                Assert.Equal("L1", (string)estoque["codigoAgrupador"]);
                // 5 units in stock at cost 20 give 100, and the inventory row's 5 × (50 − 20)
                // gives the 150.
                Assert.Equal(100f, (float)estoque["custoTotal"]);
                Assert.Equal(150f, (float)estoque["ganho"]);
            }
        }

        [Fact]
        public void BalanceteIsSentForTheCentralStoreOnlyWithItsBalance()
        {
            using (iniciar("0001"))
            {
                // An open receivable due in March 2025: 100 - 5 + 2 + 0 - 30 - 0.
                Banco.Executar("SET DATEFORMAT YMD insert into tbcontas00 values (1) insert into tbcontas01 values (1, '2025-03-10', 0, 100, 5, 2, 0, 30, 0)");
                // Set when the Principal was built with central 0001.
                Assert.True(variavelGlobal.habilitaBalancete);
                exportarMarco();
                JObject balancete = (JObject)recebido("Balancete", "03/2025")[0];
                // B1, flagged 0, gives the bank balance and C1, flagged 1, gives the cash. The
                // total adds up as 1500 + 300 + 67 + 100 − 60 = 1907, where 100 is the stock at
                // cost, 5 × 20.
                Assert.Equal(1500f, (float)balancete["valorBancos"]);
                Assert.Equal(300f, (float)balancete["valorDisponivel"]);
                Assert.Equal(67f, (float)balancete["valorReceber"]);
                Assert.Equal(60f, (float)balancete["valorPagar"]);
                Assert.Equal(1907f, (float)balancete["valorSaldo"]);

                // The current month takes the latest balances and stock up to now, December of last year's too.
                string anoPassado = (DateTime.Now.Year - 1).ToString(), mes = DateTime.Now.ToString("MM");
                Banco.Executar("SET DATEFORMAT YMD insert into TBMOVCAIXAEMPRESA values ('B1', 2, '" + anoPassado + "-12-20', 1600, 0) " +
                    "insert into TBMOVCAIXAEMPRESA values ('C1', 2, '" + anoPassado + "-12-20', 350, 0) " +
                    "insert into tbInventarioEstoque (Codloj, Data, codprd, QTD, precocompra) values ('01', '" + anoPassado + "-12-31', 'P1', 6, 20)");
                Exportacao.exportar(mes, DateTime.Now.Year.ToString(), "0001");
                balancete = (JObject)recebido("Balancete", mes + "/" + DateTime.Now.Year)[0];
                // 1600 and 350 come from the December rows, and 120 is 6 units at cost 20 from the
                // December inventory row.
                Assert.Equal(1600f, (float)balancete["valorBancos"]);
                Assert.Equal(350f, (float)balancete["valorDisponivel"]);
                Assert.Equal(120f, (float)balancete["valorEstoque"]);
            }
            using (iniciar("0002"))
            {
                // Central 0002 differs from the exported company 0001, so no balance sheet row is
                // stored at all.
                Assert.False(variavelGlobal.habilitaBalancete);
                exportarMarco();
                Assert.Null(Banco.Escalar("select dado from recebidos where procedimento = 'Balancete'"));
            }
        }

        [Fact]
        public void PreparationFillsTheGroupingCodesOfTbFiscalEstoque()
        {
            using (iniciar("0002"))
            {
                // The row starts with only codprd, so every grouping code must come from the
                // export's preparation step.
                Banco.Executar("delete from tbFiscalEstoque insert into tbFiscalEstoque (codprd) values ('P1')");
                Banco.Executar("insert into marcas values ('M1', 'MARCA', 'F1') insert into Segmento values ('S1', 'SEG') insert into Grupos values ('G1', 'GRP')");
                exportarMarco();
                // Expected sources are codlin L1 from prodto, codfab F1 from marcas through brand
                // M1, codmar M1, codseg S1 and codgrp G1 from Linhas, and reffab R1.
                Assert.Equal("L1 F1 M1 S1 G1 R1", Banco.Escalar("select codlin + ' ' + codfab + ' ' + codmar + ' ' + codseg + ' ' + codgrp + ' ' + reffab from tbFiscalEstoque"));
            }
        }

        [Fact]
        public void MonthWithoutSalesEndsWithoutError()
        {
            using (iniciar("0002"))
            {
                // January 2024 has no sales: LojaBasica's sale is in May 2024 and iniciar's is in
                // March 2025.
                Assert.Equal("Exportação de 01/2024 concluída.", Exportacao.exportar("01", "2024", "0001"));
                Assert.False(variavelGlobal.erroProcessoQuery);
                // The summary is still stored, as an empty array.
                Assert.Empty(recebido("ResumoCaixa", "01/2024"));
            }
        }

        [Fact]
        public void FailingSendSetsErroProcessoQuery()
        {
            using (iniciar("0002"))
            {
                string receptor = variavelGlobal.conexaoBancoWeb;
                // Points the sender at port 9 on this host so that the send fails.
                variavelGlobal.conexaoBancoWeb = "http://127.0.0.1:9/omnisync/";
                try
                {
                    Assert.StartsWith("Erro na exportação (envio)", Exportacao.exportar("03", "2025", "0001"));
                    Assert.True(variavelGlobal.erroProcessoQuery);
                    Assert.False(Exportacao.envioEmAndamento);
                }
                finally
                {
                    // Restored because the URL is static and later tests send to it.
                    variavelGlobal.conexaoBancoWeb = receptor;
                }
            }
        }

        [Fact]
        public void ScheduledTickExportsTheCurrentMonthWithoutAClick()
        {
            using (Principal principal = iniciar("0002"))
            {
                // Shown as Application.Run shows it; its Load sends it to the tray.
                principal.Show();
                // The tick handler is private, so reflection invokes it with a null sender, as the
                // timer would, without waiting for its interval.
                typeof(Principal).GetMethod("TimerAgendamento_Tick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(principal, new object[] { null, EventArgs.Empty });
                // The trigger flag is already clear right after the tick returns, while the send
                // may still be running.
                Assert.False(variavelGlobal.gatilhoAgendamento);
                // Waits up to 600 × 100 ms, which is 60 s, for the background send, pumping the
                // message loop so that work posted back to the form can run.
                for (int espera = 0; Exportacao.envioEmAndamento && espera < 600; espera++)
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(100);
                }
                Assert.False(variavelGlobal.erroProcessoQuery);
                Assert.NotNull(Banco.Escalar("select dado from recebidos where procedimento = 'RankVendedores' and mes = '" + DateTime.Now.ToString("MM/yyyy") + "'"));
            }
        }
    }
}
