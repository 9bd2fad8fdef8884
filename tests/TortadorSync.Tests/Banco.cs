/*
 * Runs T-SQL against the ERP database that the tests share with the program, opening a new
 * connection for each call. It also resets that database to a known store before the tests that
 * need one.
 */
using System;
using System.Data.SqlClient;

namespace TortadorSync.Tests
{
    /// <summary>
    /// Puts the tests' rows in the ERP database through the SQL Server stand-in, as the program
    /// connects to it (config.ini: 127.0.0.1, ERP).
    /// </summary>
    static class Banco
    {
        /// <summary>
        /// The server and catalog match what config.ini gives, so rows written here are the ones
        /// the program reads.
        /// </summary>
        public const string conexao = "User ID=gestor;Password=x;Initial Catalog=ERP;Data Source=127.0.0.1";

        /// <summary>
        /// Returns ExecuteNonQuery's count of affected rows; callers pass batches holding several
        /// statements.
        /// </summary>
        public static int Executar(string tsql)
        {
            using (SqlConnection c = new SqlConnection(conexao))
            {
                c.Open();
                return new SqlCommand(tsql, c).ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Returns the first column of the first row, or null when the query gives no row; tests
        /// use that null to show that nothing was sent.
        /// </summary>
        public static object Escalar(string tsql)
        {
            using (SqlConnection c = new SqlConnection(conexao))
            {
                c.Open();
                return new SqlCommand(tsql, c).ExecuteScalar();
            }
        }

        /// <summary>Empties the ERP tables and gives this machine its company and one sale.</summary>
        public static void LojaBasica()
        {
            // recebidos and tbFiscalEstoque are not in this list; the tests that read them empty
            // them themselves.
            foreach (string tabela in new[] { "Empresas", "tbParametroSistema", "agendamento", "notven", "notven3", "iteven", "operac", "tipcrd",
                "tbFuncionarios", "Linhas", "marcas", "fornecedor", "Segmento", "Grupos", "Modelo", "prodto", "Estoq", "tbInventarioEstoque",
                "tbInventario02", "tbCaixaEmpresa", "TBMOVCAIXAEMPRESA", "tbcontas00", "tbcontas01", "duppag", "tbComputador" })
                Executar("delete from " + tabela);
            Executar("insert into Empresas (CODEMP, RAZSOC, Apelido) values ('0001', 'Loja Um Ltda', 'LOJA UM')");
            Executar("insert into Empresas (CODEMP, RAZSOC, Apelido) values ('0002', 'Loja Dois Ltda', 'LOJA DOIS')");
            // The insert has no column list, so the values follow the table's column order; the
            // first value is this machine's name.
            Executar("insert into tbParametroSistema values ('" + Environment.MachineName + "', '01', '0001')");
            Executar("insert into notven (NUMNFI, CODLOJ, DTANFI, DataMov, STATUS, CUPOM, CANCELADO, TROCA) values (7, '01', '2024-05-02', '2024-05-02', 1, 1, 0, 0)");
        }
    }
}
