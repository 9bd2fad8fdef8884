using Newtonsoft.Json;
using System;
using System.Data.SqlClient;
using System.Windows.Forms;
using TortadorSync.Classes_Novas;
using ZalroVia.controllers;

namespace TortadorSync
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // Only an active device opens the program.
            string recusa = verificaDispositivo();
            if (recusa != null)
            {
                MessageBox.Show(recusa, "TortadorSync - ERRO", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            Application.Run(new Principal());
        }

        /// <summary>
        /// Registers this machine with the licence server when it has no registration yet, and
        /// returns null when the device is ATIVO, or else the reason it may not run.
        /// </summary>
        internal static string verificaDispositivo()
        {
            DispositivoController dispositivo = new DispositivoController();
            if (dispositivo.getStatusDispositivo() == "NAO CADASTRADO")
            {
                SqlDataReader licenca = new ClienteController().consultarLicenca();
                if (!licenca.Read())
                    return "Nenhuma licença de cliente encontrada nesta base. O TortadorSync será encerrado.";

                try
                {
                    RequisicaoWebController.solicitarLicensa(dispositivo.dadosCadastroDispositivo(Convert.ToString(licenca["idCliente"]),
                        dispositivo.getIdDispositivo(), dispositivo.getNomeDispositivo())).Wait();
                }
                // A licence server that can't be reached ends the start as a refusal does; the reason is
                // the innermost cause ("Connection refused"), below the HttpRequestException.
                catch (AggregateException erro)
                {
                    return "Servidor de licenças inacessível: " + erro.GetBaseException().GetBaseException().Message;
                }
                string dadosCadastro = RequisicaoWebController.response.Content.ReadAsStringAsync().Result;
                RespostaWebJson resposta = JsonConvert.DeserializeObject<RespostaWebJson>(dadosCadastro) ?? new RespostaWebJson();
                // An accepted registration carries the device's token; it is kept locally.
                if (!RequisicaoWebController.response.IsSuccessStatusCode || String.IsNullOrEmpty(resposta.token))
                    return "Cadastro do dispositivo recusado pelo servidor de licenças: " + resposta.mensagem;
                dispositivo.cadastrarDispositivoBaseLocal(dadosCadastro, dispositivo.getIdDispositivo(), dispositivo.getNomeDispositivo());
            }

            string status = dispositivo.getStatusDispositivo();
            return status == "ATIVO" ? null : "Dispositivo " + dispositivo.getNomeDispositivo() + " com status " + status + ". O TortadorSync será encerrado.";
        }
    }
}
