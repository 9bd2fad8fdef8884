/*
 * Stores a client license in a SQL Server table in the master database and checks activation keys.
 * A license arrives as JSON and is inserted, later updates overwrite the stored fields, and
 * consultarLicenca reads one row back. Each method builds its own AppModel, sets the command's
 * connection from conectar and calls abriConexao before executing. Keys are checked against the
 * client id using characters from six blocks and a prefix of the id's MD5 hex digest.
 */
using Newtonsoft.Json.Linq;
using ZalroVia.models;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Security.Cryptography;
using System.Text;

namespace ZalroVia.controllers
{
    class ClienteController
    {
        /// <summary>
        /// Returns "cadastro_true" after the insert, or the message of a SqlException; JSON parsing
        /// and number conversion errors are not caught and reach the caller.
        /// </summary>
        public String salvarLicencaBaseLocal(String licenca)
        {
            try
            {
                JObject resultado = JObject.Parse(licenca);
                AppModel inicial = new AppModel();

                SqlCommand comando = new SqlCommand();

                // A tpStatus of 1 is stored as one fixed code and any other number as the other; a
                // non-numeric value throws here.
                if (Convert.ToInt32(resultado["tpStatus"]) == 1)
                {
                    resultado["tpStatus"] = "ISTHRVL";
                }
                else
                {
                    resultado["tpStatus"] = "ORWLJSA";
                }

                comando.CommandText = "insert into master.dbo.tbsystemregistrynew(idCliente, nomeCliente, qtdEstacoes, statusCliente, perfilCliente,  dtValidade) values (@idCliente, @nomeCliente, @qtdEstacoes, @statusCliente, @perfilCliente, @dtValidade)";
                comando.Parameters.AddWithValue("@idCliente", Convert.ToString(resultado["idCliente"]));
                comando.Parameters.AddWithValue("@nomeCliente", Convert.ToString(resultado["nmCliente"]));
                comando.Parameters.AddWithValue("@qtdEstacoes", Convert.ToInt32(resultado["qtdDispositivos"]));
                comando.Parameters.AddWithValue("@statusCliente", Convert.ToString(resultado["tpStatus"]));
                comando.Parameters.AddWithValue("@perfilCliente", Convert.ToString(resultado["tpPerfil"]));
                comando.Parameters.AddWithValue("@dtValidade", Convert.ToString(resultado["dtValidade"]));
                comando.Connection = inicial.conectar();
                inicial.abriConexao();
                comando.ExecuteNonQuery();
                return "cadastro_true";
            }
            catch (SqlException ex)
            {
                return ex.Message;
            }
        }

        public SqlDataReader consultarLicenca()
        {
            AppModel inicial = new AppModel();
            SqlCommand comandoSql = new SqlCommand("select top 1 * from master.dbo.tbsystemregistrynew", inicial.conectar());
            inicial.abriConexao();
            // The connection closes with the reader that the caller closes.
            return comandoSql.ExecuteReader(CommandBehavior.CloseConnection);
        }

        /// <summary>
        /// The update has no WHERE clause, so every row of the table gets these values and the
        /// current time in dtUltimaAtualizacao.
        /// </summary>
        public void atualizarLicenca(String nomeCliente, int qtdDispositivo, String tpStatus, String perfilCliente, String dtValidade)
        {
            AppModel inicial = new AppModel();
            SqlCommand comando = new SqlCommand();

            // Unlike the insert path, the status here is compared as the string "1".
            if (tpStatus == "1")
            {
                tpStatus = "ISTHRVL";
            }
            else
            {
                tpStatus = "ORWLJSA";
            }

            comando.CommandText = "update master.dbo.tbsystemregistrynew set nomeCliente = @nomeCliente, qtdEstacoes = @qtdEstacoes, statusCliente = @statusCliente, perfilCliente = @perfilCliente, dtValidade = @dtValidade, dtUltimaAtualizacao = getdate()";
            comando.Parameters.AddWithValue("@nomeCliente", nomeCliente);
            comando.Parameters.AddWithValue("@qtdEstacoes", qtdDispositivo);
            comando.Parameters.AddWithValue("@statusCliente", tpStatus);
            comando.Parameters.AddWithValue("@perfilCliente", perfilCliente);
            comando.Parameters.AddWithValue("@dtValidade", dtValidade);
            comando.Connection = inicial.conectar();
            inicial.abriConexao();
            comando.ExecuteNonQuery();
        }

        /// <summary>
        /// Changes only the expiry and the update time, again on every row.
        /// </summary>
        public void atualizarLicencaManualmente(String dtValidade)
        {
            AppModel inicial = new AppModel();
            SqlCommand comando = new SqlCommand();

            comando.CommandText = "update master.dbo.tbsystemregistrynew set dtValidade = @dtValidade, dtUltimaAtualizacao = getdate()";
            comando.Parameters.AddWithValue("@dtValidade", dtValidade);
            comando.Connection = inicial.conectar();
            inicial.abriConexao();
            comando.ExecuteNonQuery();
        }

        /// <summary>
        /// Character 4 of blocks one to five plus the first three characters of block six must
        /// spell the lowercased id, so an id must have eight characters. For example, id "ABCDEFGH"
        /// needs a to e at index 4 of the first five blocks and block six starting with "fgh".
        /// Block six must then be those three characters followed by the first two hex digits of
        /// the id's MD5, five characters in all. Blocks that are too short make Substring throw,
        /// and all comparisons are case-sensitive.
        /// </summary>
        public String validarChaveAtivacao(String idCliente, String bloco1, String bloco2, String bloco3, String bloco4, String bloco5, String bloco6)
        {
            if ((bloco1.Substring(4, 1) + bloco2.Substring(4, 1) + bloco3.Substring(4, 1) + bloco4.Substring(4, 1) + bloco5.Substring(4, 1) + bloco6.Substring(0, 3)) == idCliente.ToLower())
            {
                String md5_cliente = GerarMD5(idCliente.ToLower());

                if(bloco6 == (bloco6.Substring(0,3) + md5_cliente.Substring(0, 2)))
                {
                    return "chave_valida";
                }
                return "A chave informada não é válida";
            }
            return "Essa chave não pertence a este cliente";
        }

        /// <summary>
        /// Hashes the bytes from Encoding.Default and returns 32 lowercase hex characters, two per
        /// byte, so the key check expects lowercase digits.
        /// </summary>
        public String GerarMD5(string valor)
        {
            MD5 md5 = MD5.Create();
            byte[] hash = md5.ComputeHash(Encoding.Default.GetBytes(valor));
            StringBuilder stringBuilder = new StringBuilder();


            for (int i = 0; i < hash.Length; i++)
            {
                stringBuilder.Append(hash[i].ToString("x2"));
            }
            return stringBuilder.ToString();
        }
    }
}
