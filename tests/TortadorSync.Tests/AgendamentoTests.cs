/*
 * Tests the scheduling screen, the arithmetic for the next slot and the weekday check. All of them
 * go through the static variavelGlobal.agendamentoAtual, which Principal's static methods read.
 * Each test overwrites that shared schedule before calling
 * calculaNovaExportacaoAgendamentoMilisegundos or checaPossibilidadeAgendamento, so the tests rely
 * on running one at a time. The first test goes through the database: it saves from the
 * Agendamento form and reads the schedule back with a new Principal. Saving also sets the timer
 * and label that were handed to the form.
 */
using System;
using System.Windows.Forms;
using TortadorSync.Classes_Novas;
using Xunit;
using static TortadorSync.Principal;

namespace TortadorSync.Tests
{
    public class AgendamentoTests
    {
        /// <summary>
        /// Minutes since midnight, from 0 to 1439, on the same scale as the minute offsets that
        /// agendaInicio adds to today.
        /// </summary>
        static int minutosAgora { get { return DateTime.Now.Hour * 60 + DateTime.Now.Minute; } }

        // DateTime.Now moves on between the test and the code: one minute either way is the same slot.
        static void quase(int esperado, int real)
        {
            // Both values are in milliseconds, so 60000 allows one minute on either side.
            Assert.InRange(real, esperado - 60000, esperado + 60000);
        }

        static void agendaInicio(int minutosDoDia, int periodicidade)
        {
            // Replaces the shared schedule with one that sets only a start time today, as
            // yyyy-MM-dd HH:mm:ss text, and a period in minutes.
            variavelGlobal.agendamentoAtual = new ConfiguracaoAgendamento
            {
                dataInicio = DateTime.Today.AddMinutes(minutosDoDia).ToString("yyyy-MM-dd HH:mm:ss"),
                periodicidade = periodicidade
            };
        }

        [Fact]
        public void SavingWritesTheRowThatPrincipalReadsBackAndSetsTheNextSlot()
        {
            Banco.LojaBasica();
            // The star on the alias marks this row as off; the end of this test shows that
            // unchecking the box writes the star back.
            Banco.Executar("SET DATEFORMAT YMD insert into agendamento (aliasatividade, dataInicio, iddestino, DiasInc, SegRec, TerRec, QuaRec, QuiRec, SexRec, SabRec, DomRec) " +
                "values ('*OMNISYNC', '2025-01-01 08:00:00', '0001', 15, 1, 1, 1, 1, 1, 1, 1)");
            // Cleared so that the Principal built next starts from empty shared company and year
            // lists.
            variavelGlobal.listaEmpresas.Clear();
            variavelGlobal.listaAnos.Clear();
            using (Principal principal = new Principal())
            {
                Timer timer = new Timer();
                Label label = new Label();
                Agendamento tela = new Agendamento(timer, label);
                // The saved row's alias starts with a star, and the form opens with its box
                // unchecked.
                Assert.False(tela.chkAtivo.Checked);
                tela.chkAtivo.Checked = true;
                tela.numPeriodicidade.Value = 45;
                tela.horaInicio.Value = DateTime.Today.AddHours(6).AddMinutes(30);
                // Index 1 is the second company LojaBasica inserts, so the read-back below expects
                // 0002.
                tela.comboEmpresa.SelectedIndex = 1;
                foreach (CheckBox dia in new[] { tela.chkSegunda, tela.chkTerca, tela.chkQuarta, tela.chkQuinta, tela.chkSexta, tela.chkSabado, tela.chkDomingo })
                    dia.Checked = true;

                Assert.Equal(1, tela.salvaAgendamento(tela.montaConfiguracao()));

                ConfiguracaoAgendamento lido = principal.verificaConfiguracoesAgendamento(new ConfiguracaoAgendamento());
                Assert.Equal("OMNISYNC", lido.aliasatividade);
                Assert.Equal(45, lido.periodicidade);
                Assert.Equal("0002", lido.empresaEscolhida);
                // The time part may come back without a leading zero; padding it to eight
                // characters turns 6:30:00 into 06:30:00.
                Assert.Equal("06:30:00", lido.dataInicio.Split(' ')[1].PadLeft(8, '0'));
                Assert.Equal(1, lido.domingo);
                // Saving also set the timer handed to the form to the milliseconds left until the
                // next slot.
                quase(calculaNovaExportacaoAgendamentoMilisegundos(), timer.Interval);
                Assert.StartsWith("Próxima exportação às", label.Text);

                // Turned off, the label tells that there is no export today.
                tela.chkAtivo.Checked = false;
                tela.salvaAgendamento(tela.montaConfiguracao());
                Assert.Equal("*OMNISYNC", principal.verificaConfiguracoesAgendamento(new ConfiguracaoAgendamento()).aliasatividade);
                Assert.Equal("Nenhum evento de \nagendamento para hoje.", label.Text);
            }
        }

        [Fact]
        public void NextSlotBeforeStartBetweenStartAndFirstPeriodAndAfterSeveralPeriods()
        {
            // With agora between 80 and 1380, agora − 70 stays at 10 or above and every expected
            // slot stays at or below 1410, inside one day.
            int agora = minutosAgora;
            // The slots are minutes of one day; near midnight they cross into the next day.
            if (agora < 80 || agora > 1380)
                return;
            // A start 30 minutes ahead waits 30 minutes. A start 10 minutes ago with period 30 has
            // its next slot at +20. A start 70 minutes ago has slots at −70, −40 and −10, so the
            // next is again at +20.
            agendaInicio(agora + 30, 30);
            quase(30 * 60000, calculaNovaExportacaoAgendamentoMilisegundos());
            agendaInicio(agora - 10, 30);
            quase(20 * 60000, calculaNovaExportacaoAgendamentoMilisegundos());
            agendaInicio(agora - 70, 30);
            quase(20 * 60000, calculaNovaExportacaoAgendamentoMilisegundos());
        }

        [Fact]
        public void ScheduleIsPossibleOnAChosenWeekdayOnlyWithoutStar()
        {
            // With only the alias set, the check passes for today.
            ConfiguracaoAgendamento agendamento = new ConfiguracaoAgendamento { aliasatividade = "OMNISYNC" };
            variavelGlobal.agendamentoAtual = agendamento;
            Assert.True(checaPossibilidadeAgendamento());

            // Clearing only today's flag makes the same schedule fail; the default branch covers
            // Sunday.
            switch (DateTime.Now.DayOfWeek)
            {
                case DayOfWeek.Monday: agendamento.segundaFeira = 0; break;
                case DayOfWeek.Tuesday: agendamento.tercaFeira = 0; break;
                case DayOfWeek.Wednesday: agendamento.quartaFeira = 0; break;
                case DayOfWeek.Thursday: agendamento.quintaFeira = 0; break;
                case DayOfWeek.Friday: agendamento.sextaFeira = 0; break;
                case DayOfWeek.Saturday: agendamento.sabado = 0; break;
                default: agendamento.domingo = 0; break;
            }
            Assert.False(checaPossibilidadeAgendamento());

            // An alias starting with a star fails even with no weekday cleared.
            variavelGlobal.agendamentoAtual = new ConfiguracaoAgendamento { aliasatividade = "*OMNISYNC" };
            Assert.False(checaPossibilidadeAgendamento());
        }
    }
}
