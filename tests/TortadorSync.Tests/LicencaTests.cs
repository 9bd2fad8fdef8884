/*
 * Exercises the licence and device module against the database through the Banco helper. Each test
 * starts from emptied device and licence tables, seeds a licence or device rows through the
 * controllers, then calls the controllers or Program.verificaDispositivo and reads the stored rows
 * back. The start needs a licence row first and then a device row for this machine:
 * verificaDispositivo returns a message when either is missing, refused or blocked, and null when
 * the device is active. One test rewrites config.json and restores it, and another counts the
 * host's TCP connections in /proc/net/tcp.
 */
using System;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Xunit;
using ZalroVia.controllers;

namespace TortadorSync.Tests
{
    // The licence and device module, called as the program's start calls it.
    public class LicencaTests
    {
        /// <summary>
        /// Device name used for this machine's registration; getDispositivoSincronizador is
        /// expected to return it for the row flagged as synchronizer.
        /// </summary>
        static readonly string maquina = Environment.MachineName;

        /// <summary>
        /// xUnit builds a new instance for every Fact, so each test starts with no device and no
        /// licence rows.
        /// </summary>
        public LicencaTests()
        {
            Banco.Executar("delete from master.dbo.tbsystemregistrydispositivos");
            Banco.Executar("delete from master.dbo.tbsystemregistrynew");
        }

        static void licencaCliente()
        {
            // The answer carries qtdDispositivos 3 and tpStatus 1, which consultarLicenca later
            // reads back as qtdEstacoes 3 and a coded statusCliente.
            string resultado = new ClienteController().salvarLicencaBaseLocal(
                "{\"idCliente\":\"ABCDEFGH\",\"nmCliente\":\"Cliente Teste\",\"qtdDispositivos\":3,\"tpStatus\":1,\"tpPerfil\":\"LOJA\",\"dtValidade\":\"2027-01-31\"}");
            Assert.Equal("cadastro_true", resultado);
        }

        [Fact]
        public void StartWithoutLicenceRowSaysSoAndEnds()
        {
            // With both tables empty the start stops at the licence check, before any device row
            // is written.
            Assert.Contains("Nenhuma licença", Program.verificaDispositivo());
            Assert.Equal(0L, Convert.ToInt64(Banco.Escalar("select count(*) from master.dbo.tbsystemregistrydispositivos")));
        }

        [Fact]
        public void StartSendsRegistrationAndEndsOnServerRefusal()
        {
            licencaCliente();
            // With a licence present, the configured licence server answers with a refusal, and
            // the device stays unregistered.
            string recusa = Program.verificaDispositivo();
            Assert.Contains("recusado pelo servidor de licenças", recusa);
            Assert.Equal("NAO CADASTRADO", new DispositivoController().getStatusDispositivo());
        }

        [Fact]
        public void StartEndsWithTheReasonWhenTheLicenceServerIsUnreachable()
        {
            licencaCliente();
            // servidorLicenca names a port of this machine where nothing listens.
            TcpListener porta = new TcpListener(IPAddress.Loopback, 0);
            porta.Start();
            string config = AppDomain.CurrentDomain.BaseDirectory + "config.json", original = File.ReadAllText(config);
            // Only the configured address text is swapped, so the rest of config.json stays as it
            // was.
            File.WriteAllText(config, original.Replace("127.0.0.1:5081", "127.0.0.1:" + ((IPEndPoint)porta.LocalEndpoint).Port));
            porta.Stop();
            try
            {
                Assert.Contains("Servidor de licenças inacessível", Program.verificaDispositivo());
            }
            finally
            {
                // Restored in finally so later tests see the original server address even when the
                // assertion fails.
                File.WriteAllText(config, original);
            }
            // An unreachable server must leave no device row behind.
            Assert.Equal(0L, Convert.ToInt64(Banco.Escalar("select count(*) from master.dbo.tbsystemregistrydispositivos")));
        }

        [Fact]
        public void RegistrationAnswerIsStoredWithStatusCodeAndSynchronizerFlag()
        {
            DispositivoController dispositivo = new DispositivoController();
            // Status "1" and "0" are stored as different coded strings, not as the digits; the
            // name decides the synchronizer flag.
            Assert.True(dispositivo.cadastrarDispositivoBaseLocal("{\"token\":\"TK1\",\"statusDispositivo\":\"1\"}", "D1", maquina));
            Assert.True(dispositivo.cadastrarDispositivoBaseLocal("{\"token\":\"TK2\",\"statusDispositivo\":\"0\"}", "D2", "OUTRA-MAQUINA"));

            Assert.Equal("ISTHRVL", Banco.Escalar("select statusDispositivo from master.dbo.tbsystemregistrydispositivos where token = 'TK1'"));
            Assert.Equal("ORWLJSA", Banco.Escalar("select statusDispositivo from master.dbo.tbsystemregistrydispositivos where token = 'TK2'"));
            // sincronizar is true only for the row whose name equals this machine's name.
            Assert.Equal(true, Banco.Escalar("select sincronizar from master.dbo.tbsystemregistrydispositivos where token = 'TK1'"));
            Assert.Equal(false, Banco.Escalar("select sincronizar from master.dbo.tbsystemregistrydispositivos where token = 'TK2'"));
            Assert.True(dispositivo.dispositivoSincronizador());
            Assert.Equal(maquina, dispositivo.getDispositivoSincronizador());
            // A fresh controller looks up this machine's row on construction, so it reads D1 and
            // not D2.
            Assert.Equal("D1", new DispositivoController().getIdDispositivo());
        }

        [Fact]
        public void NoSynchronizerWhenThisMachineIsNotRegistered()
        {
            DispositivoController dispositivo = new DispositivoController();
            // With no row for this machine there is no synchronizer, and its name comes back as an
            // empty string.
            Assert.False(dispositivo.dispositivoSincronizador());
            Assert.Equal("", dispositivo.getDispositivoSincronizador());
            // An answer that is not JSON is rejected with false and stores nothing.
            Assert.False(dispositivo.cadastrarDispositivoBaseLocal("resposta sem json", "D1", maquina));
        }

        [Fact]
        public void StatusIsAtivoBloqueadoOrNaoCadastradoAndActiveDeviceOpensTheProgram()
        {
            DispositivoController dispositivo = new DispositivoController();
            // Status follows the stored code: no row gives NAO CADASTRADO, "1" gives ATIVO and "2"
            // gives BLOQUEADO.
            Assert.Equal("NAO CADASTRADO", dispositivo.getStatusDispositivo());

            dispositivo.cadastrarDispositivoBaseLocal("{\"token\":\"TK1\",\"statusDispositivo\":\"1\"}", "D1", maquina);
            Assert.Equal("ATIVO", dispositivo.getStatusDispositivo());
            // Null from verificaDispositivo means the start goes on to open the program.
            Assert.Null(Program.verificaDispositivo());

            dispositivo.atualizarStatusDispositivoBancoLocal("TK1", "2");
            Assert.Equal("BLOQUEADO", dispositivo.getStatusDispositivo());
            Assert.Contains("BLOQUEADO", Program.verificaDispositivo());

            // Setting the code back to "1" makes the device active again, so blocking can be
            // undone.
            dispositivo.atualizarStatusDispositivoBancoLocal("TK1", "1");
            Assert.Equal("ATIVO", dispositivo.getStatusDispositivo());
        }

        [Fact]
        public void LicenceIsSavedReadUpdatedAndUpdatedByHand()
        {
            licencaCliente();
            ClienteController cliente = new ClienteController();
            SqlDataReader licenca = cliente.consultarLicenca();
            Assert.True(licenca.Read());
            Assert.Equal("ABCDEFGH", licenca["idCliente"]);
            Assert.Equal(3, licenca["qtdEstacoes"]);
            Assert.Equal("ISTHRVL", licenca["statusCliente"]);

            // The arguments are name, device count, status code, profile and validity; the update
            // also stamps dtUltimaAtualizacao.
            cliente.atualizarLicenca("Cliente Novo", 5, "0", "REDE", "2027-06-30");
            licenca = cliente.consultarLicenca();
            licenca.Read();
            Assert.Equal("Cliente Novo", licenca["nomeCliente"]);
            Assert.Equal(5, licenca["qtdEstacoes"]);
            Assert.Equal("ORWLJSA", licenca["statusCliente"]);
            Assert.IsType<DateTime>(licenca["dtUltimaAtualizacao"]);

            // The manual update changes only the validity; the profile set before is kept.
            cliente.atualizarLicencaManualmente("2028-12-31");
            licenca = cliente.consultarLicenca();
            licenca.Read();
            Assert.Equal("2028-12-31", licenca["dtValidade"]);
            Assert.Equal("REDE", licenca["perfilCliente"]);
        }

        [Fact]
        public void ActivationKeyOfAnotherClientOrWithWrongCheckPartIsRefused()
        {
            ClienteController cliente = new ClienteController();
            // The blocks carry the client id "abcdefgh" in their fifth characters and block six.
            Assert.Equal("Essa chave não pertence a este cliente", cliente.validarChaveAtivacao("ZZZZZZZZ", "1111a", "2222b", "3333c", "4444d", "5555e", "fghzz"));
            // The check part is the first two characters of the MD5 of the client id; errada
            // always differs from it, e.g. "00" becomes "11", and anything else becomes "00".
            string verificacao = cliente.GerarMD5("abcdefgh").Substring(0, 2);
            string errada = verificacao == "00" ? "11" : "00";
            Assert.Equal("A chave informada não é válida", cliente.validarChaveAtivacao("ABCDEFGH", "1111a", "2222b", "3333c", "4444d", "5555e", "fgh" + errada));
        }

        [Fact]
        public void DeviceListsFollowTheRegistryAndThe180DayRule()
        {
            Banco.Executar("delete from tbComputador");
            // Rows 10, 200 and 1 days old. CAIXA02 falls outside the 180-day window, and CAIXA03
            // is registered just below, so only CAIXA01 is expected among unregistered devices.
            Banco.Executar("SET DATEFORMAT YMD insert into tbComputador values ('CAIXA01', 'AA:BB', getdate() - 10)");
            Banco.Executar("SET DATEFORMAT YMD insert into tbComputador values ('CAIXA02', 'CC:DD', getdate() - 200)");
            Banco.Executar("SET DATEFORMAT YMD insert into tbComputador values ('CAIXA03', 'EE:FF', getdate() - 1)");
            DispositivoController dispositivo = new DispositivoController();
            dispositivo.cadastrarDispositivoBaseLocal("{\"token\":\"TK3\",\"statusDispositivo\":\"1\"}", "D3", "CAIXA03");

            SqlDataReader naoCadastrados = dispositivo.consultaDispositivosNaoCadastradados();
            Assert.True(naoCadastrados.Read());
            Assert.Equal("CAIXA01", naoCadastrados["computador"]);
            Assert.Equal(1, naoCadastrados["quanti"]);
            Assert.False(naoCadastrados.Read());

            SqlDataReader cadastrados = dispositivo.consultarDispositivosCadastrados();
            Assert.True(cadastrados.Read());
            Assert.Equal("CAIXA03", cadastrados["nomeDispositivo"]);
            Assert.False(cadastrados.Read());
        }

        // This machine's open TCP connections to the SQL Server stand-in's port (1433 is 0599 in /proc/net/tcp).
        static int conexoesAbertas()
        {
            // Skips the header line; in each row, column 2 is the remote address and column 3 the
            // state, where "01" means established.
            return File.ReadAllLines("/proc/net/tcp").Skip(1).Select(l => l.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
                .Count(c => c[2].EndsWith(":0599") && c[3] == "01");
        }

        [Fact]
        public void EachControllerGivesItsConnectionBack()
        {
            // Every construction looks up this machine's id; the pool, emptied first, reuses the
            // connection only once that lookup has given it back.
            SqlConnection.ClearAllPools();
            // The first construction fills the pool, so the baseline already counts the pooled
            // connection.
            new DispositivoController();
            int antes = conexoesAbertas();
            for (int i = 0; i < 20; i++)
                new DispositivoController();
            // If each construction kept its connection, 20 constructions would add about 20
            // connections; fewer than 5 shows they are given back.
            Assert.True(conexoesAbertas() - antes < 5);
        }

        [Fact]
        public void ErrorIsLogged()
        {
            Banco.Executar("delete from TBLOGERROR");
            new DispositivoController().setLogError("Falha de teste");
            // The System column is filled with a fixed label, not the message text.
            Assert.Equal("OMNIPANEL", Banco.Escalar("select System from TBLOGERROR where Message = 'Falha de teste'"));
        }
    }
}
