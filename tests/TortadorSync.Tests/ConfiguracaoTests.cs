/*
 * Checks how the program finds and reads its settings: config.ini through Procedimentos, and
 * config.json through frmConfiguracao and AppModel. Tests that move or rewrite these files put
 * them back in a finally block, because later tests and the program read the same copies. The
 * assembly attribute turns off parallel runs for the whole test assembly, since every test shares
 * these files, the ERP database and static state.
 */
using System;
using System.Data.SqlClient;
using System.IO;
using TortadorSync;
using Xunit;
using ZalroVia.models;
using ZalroVia.views;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TortadorSync.Tests
{
    // config.ini and config.json are read beside the program, here the tests' own folder.
    public class ConfiguracaoTests
    {
        static readonly string pasta = AppDomain.CurrentDomain.BaseDirectory;

        /// <summary>
        /// Takes the text after the key up to the next line break and trims '=' and spaces from
        /// both ends. For example, "SERVER = PC01\SQLEXPRESS " gives PC01\SQLEXPRESS.
        /// </summary>
        static string leValor(string conteudo, string chave)
        {
            // As Principal.configuraConexao reads SERVER and DATABASE.
            char[] caracteresRemocao = { '=', ' ' };
            return Procedimentos.getBetween(conteudo, chave, Environment.NewLine).Trim(caracteresRemocao);
        }

        [Fact]
        public void ConfigIniBesideTheProgramGivesServerAndDatabase()
        {
            string conteudo = Procedimentos.leConteudoConfig(Procedimentos.achaConfig());
            Assert.Equal("127.0.0.1", leValor(conteudo, "SERVER"));
            Assert.Equal("ERP", leValor(conteudo, "DATABASE"));
        }

        [Fact]
        public void ValueWithEqualsAndSpacesIsTrimmed()
        {
            string conteudo = "SERVER = PC01\\SQLEXPRESS " + Environment.NewLine + "DATABASE=  LOJA" + Environment.NewLine;
            Assert.Equal("PC01\\SQLEXPRESS", leValor(conteudo, "SERVER"));
            Assert.Equal("LOJA", leValor(conteudo, "DATABASE"));
            // A key that is absent from the text gives an empty string, not an exception.
            Assert.Equal("", leValor(conteudo, "LINK"));
        }

        [Fact]
        public void MissingConfigIniGivesEmptyPath()
        {
            string arquivo = pasta + "config.ini";
            // Renamed rather than deleted, so the finally block can restore the file for the other
            // tests.
            File.Move(arquivo, arquivo + ".bak");
            try
            {
                Assert.Equal(string.Empty, Procedimentos.achaConfig());
            }
            finally
            {
                File.Move(arquivo + ".bak", arquivo);
            }
        }

        [Fact]
        public void FrmConfiguracaoWritesConfigJsonThatAppModelReads()
        {
            string arquivo = pasta + "config.json";
            // Kept in memory and written back in the finally block, whatever the assertions do.
            string original = File.ReadAllText(arquivo);
            try
            {
                // Deleted so that the assertions can only pass if salvarConfiguracao creates the
                // file.
                File.Delete(arquivo);
                frmConfiguracao configuracao = new frmConfiguracao();
                configuracao.txtServidor.Text = "PC01\\SQLEXPRESS";
                configuracao.txtBanco.Text = "LOJA";
                configuracao.txtUsuario.Text = "leitor";
                configuracao.txtSenha.Text = "s3nha";
                configuracao.salvarConfiguracao();

                Assert.Contains("\"PC01\\SQLEXPRESS\"", File.ReadAllText(arquivo));
                AppModel modelo = new AppModel();
                Assert.Equal("PC01\\SQLEXPRESS", modelo.servidor);
                Assert.Equal("LOJA", modelo.dataBase);
                // The database account is the one the settings name.
                SqlConnectionStringBuilder conexao = new SqlConnectionStringBuilder(modelo.conectar().ConnectionString);
                Assert.Equal("leitor", conexao.UserID);
                Assert.Equal("s3nha", conexao.Password);
            }
            finally
            {
                File.WriteAllText(arquivo, original);
            }
        }
    }
}
