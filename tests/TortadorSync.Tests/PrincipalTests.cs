/*
 * Builds the main form after seeding store data and one schedule row, then checks the global state
 * its construction fills: company list, this machine's company, the year list, the loaded schedule
 * and the end-of-loading flag. It then calls the private schedule button handler to swap the
 * screen in the content panel, and presses on the top bar. The global lists are static, so they
 * are cleared before the form is built.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using TortadorSync.Classes_Novas;
using Xunit;
using static TortadorSync.Principal;

namespace TortadorSync.Tests
{
    public class PrincipalTests
    {
        [Fact]
        public void StartReadsCompaniesMachineCompanyFirstYearAndStoredSchedule()
        {
            // Seeds the store data that the company and year assertions below rely on.
            Banco.LojaBasica();
            // SET DATEFORMAT YMD makes the literals parse year-month-day; DiasInc becomes
            // periodicidade, iddestino becomes empresaEscolhida, and the seven Rec flags become
            // the weekday values.
            Banco.Executar("SET DATEFORMAT YMD insert into agendamento (aliasatividade, dataagd, dataFim, dataInicio, DataIns, iddestino, DiasInc, " +
                "SegRec, TerRec, QuaRec, QuiRec, SexRec, SabRec, DomRec) values ('OMNISYNC', '2024-05-01 07:30:00', '2024-05-01 07:30:00', " +
                "'2024-05-01 07:30:00', '2024-05-01 07:30:00', '0002', 30, 0, 1, 1, 1, 1, 1, 0)");
            // Cleared so entries left by earlier tests are not counted alongside those the
            // constructor adds.
            variavelGlobal.listaEmpresas.Clear();
            variavelGlobal.listaAnos.Clear();

            // Disposing the form at the end also disposes the screens it holds.
            using (Principal principal = new Principal())
            {
                Assert.Equal(new[] { "0001", "0002" }, variavelGlobal.listaEmpresas.ConvertAll(e => e.idempresa));
                Assert.Equal("LOJA DOIS", variavelGlobal.listaEmpresas[1].apelidoempresa);
                Assert.Equal("0001 - LOJA UM", variavelGlobal.empresaDaMaquina);
                Assert.Equal("2024", variavelGlobal.listaAnos[0]);
                // The list runs from the year of the stored data up to the current year.
                Assert.Equal(DateTime.Now.Year.ToString(), variavelGlobal.listaAnos[variavelGlobal.listaAnos.Count - 1]);

                ConfiguracaoAgendamento agendamento = variavelGlobal.agendamentoAtual;
                Assert.Equal("OMNISYNC", agendamento.aliasatividade);
                Assert.Equal("0002", agendamento.empresaEscolhida);
                Assert.Equal(30, agendamento.periodicidade);
                Assert.Equal(new[] { 0, 1, 1, 1, 1, 1, 0 }, new[] { agendamento.segundaFeira, agendamento.tercaFeira, agendamento.quartaFeira,
                    agendamento.quintaFeira, agendamento.sextaFeira, agendamento.sabado, agendamento.domingo });
                // Padding makes a time part such as "7:30:00" compare as "07:30:00".
                Assert.Equal("07:30:00", agendamento.dataInicio.Split(' ')[1].PadLeft(8, '0'));
                Assert.True(variavelGlobal.fimCarregamento);

                // Another screen replaces the one in the panel, which is disposed.
                Control painel = principal.Controls.Find("PainelContedor", true)[0];
                Control exportacao = painel.Controls[0];
                // The handler is private, so reflection calls it with a null sender.
                typeof(Principal).GetMethod("BtnAgendamento_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(principal, new object[] { null, EventArgs.Empty });
                Assert.IsType<Agendamento>(painel.Controls[0]);
                Assert.True(exportacao.IsDisposed);

                // A press on the top bar goes to user32 to drag the window; the program stays up.
                Control barra = principal.Controls.Find("barraPrograma", true)[0];
                // The protected OnMouseDown raises the bar's MouseDown handlers; the test passes
                // as long as no exception escapes.
                typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(barra, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 10, 10, 0) });
            }
        }
    }
}
