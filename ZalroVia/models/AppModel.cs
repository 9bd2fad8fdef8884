using Newtonsoft.Json.Linq;
using ZalroVia.controllers;
using ZalroVia.views;
using System;
using System.Data.SqlClient;
using System.IO;
using System.Windows.Forms;

namespace ZalroVia.models
{
    /// <summary>
    /// Each instance reads config.json when built and holds one connection at a time, which every
    /// conectar call replaces.
    /// </summary>
    class AppModel
    {
        public String servidor;
        public String dataBase;
        public String usuario;
        public String senha;
        private String stringConexao;
        public SqlConnection conexao;
        public AppModel()
        {
            setConfiguracao();
        }

        public void setConfiguracao()
        {
            String currentDir = AppDomain.CurrentDomain.BaseDirectory;

            if (!File.Exists(currentDir + "config.json"))
            {
                frmConfiguracao configuracao = new frmConfiguracao();
                configuracao.ShowDialog();
            }

            // This is not an else, so a file just saved by the dialog is read in the same call.
            if (File.Exists(currentDir + "config.json"))
            {
                // Doubling lets a raw value such as SRV\SQL parse: it becomes SRV\\SQL in the text
                // and SRV\SQL after parsing. A value already written as SRV\\SQL would come back
                // with two backslashes.
                var jsonString = File.ReadAllText(currentDir + "config.json").Replace("\\", "\\\\");
                JObject resultado = JObject.Parse(jsonString);
                servidor = Convert.ToString(resultado["servidor"]);
                dataBase = Convert.ToString(resultado["banco"]);
                // The database account is a setting too, not written into the program.
                usuario = Convert.ToString(resultado["usuario"]);
                senha = Convert.ToString(resultado["senha"]);
                // The licence server's address comes from the settings when they name one.
                if (resultado["servidorLicenca"] != null)
                    RequisicaoWebController.urlWebServiceProducao = Convert.ToString(resultado["servidorLicenca"]);
            }
            else
            {
                // The answer is not checked, and the process ends either way.
                MessageBox.Show("O arquivo 'Config.json' não foi encontrado na pasta onde executável está. ", "Alerta",
                     MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                Application.Exit();
                Environment.Exit(0);
            }
        }
        public SqlConnection conectar()
        {
            stringConexao = "Persist Security Info=False;User ID=" + usuario + ";Password=" + senha + ";Initial Catalog=" + dataBase + ";Data Source=" + servidor + ";Workstation ID=" + servidor + ";";
            conexao = new SqlConnection(stringConexao);
            return conexao;
        }

        /// <summary>
        /// Only SqlException is handled. Either answer ends this process; after reconfiguring, the
        /// restart makes new AppModel instances read the saved file.
        /// </summary>
        public void abriConexao()
        {
            try
            {
                conexao.Open();
            }
            catch (SqlException ex)
            {
                MessageBox.Show("NÃO FOI POSSIVEL ACESSAR O SERVIDOR, VERIFIQUE SUA CONEXÃO DE REDE OU SE O SERVIDOR ESTÁ ACESSÍVEL","Alert",
                      MessageBoxButtons.OK, MessageBoxIcon.Error);

                if (MessageBox.Show("Deseja configurar novamente ?", "Alert",
                     MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                {
                    Application.Exit();
                    Environment.Exit(0);
                }
                else
                {
                    frmConfiguracao configuracao = new frmConfiguracao();
                    configuracao.ShowDialog();
                    Application.Restart();
                    Environment.Exit(0);
                }
            }
        }

        public void fecharConexao()
        {
            // conectar must have run first, or conexao is null.
            conexao.Close();
        }

        /// <summary>
        /// Reads the first 20 hex characters as 10 bytes and XORs each with the key character at
        /// the same position, giving 10 characters. A shorter input throws in Substring. For
        /// example, "41" gives 65, written as 01000001.
        /// </summary>
        public String descriptografar(String mensagem)
        {
            String bit_key = "<CHAVE_10>";
            var bit_msg = new string[10];
            var bit_keys = new string[10];

            int pos = 10;
            string msg = "";
            string bits = "";

            int tam = 8;
            for (int i = 0; i < pos; i++)
            {
                bit_msg[i] = mensagem.Substring(0, 2);
                bit_msg[i] = Convert.ToString(int.Parse(bit_msg[i], System.Globalization.NumberStyles.HexNumber));
                // 0 and 1 skip the conversion because their decimal digit is already their binary
                // form.
                if (Convert.ToInt32(bit_msg[i]) > 1)
                {
                    bit_msg[i] = DecimalParaBinario(Convert.ToInt32(bit_msg[i]));
                }
                bit_msg[i] = bit_msg[i].PadLeft(8, '0');
                mensagem = mensagem.Remove(0, 2);

                bit_keys[i] = bit_key.Substring(i, 1);
                char cd = Convert.ToChar(bit_keys[i]);
                bit_keys[i] = DecimalParaBinario((int)cd);
                bit_keys[i] = bit_keys[i].PadLeft(8, '0');

                bits = "";
                for (int j = 0; j < tam; j++)
                {
                    int b1 = Convert.ToInt32(bit_msg[i].Substring(j, 1));
                    int b2 = Convert.ToInt32(bit_keys[i].Substring(j, 1));

                    if (Convert.ToBoolean(b1) ^ Convert.ToBoolean(b2))
                        bits = bits + 1;
                    else
                        bits = bits + 0;
                }
                // The bit string is parsed as a decimal integer and read back digit by digit:
                // "01000001" becomes 1000001, then 65. Eight digits stay below int's maximum.
                int decimal_X = Convert.ToInt32(BinarioParaDecimal(Convert.ToInt32(bits)));
                msg += (Convert.ToChar(decimal_X)).ToString();
            }
            return msg;
        }

        private string DecimalParaBinario(int n)
        {
            int bin;
            String binario = String.Empty;

            while (n > 0)
            {
                bin = n % 2;
                n = n / 2;
                binario = bin.ToString() + binario;
            }

            return binario.ToString();
        }

        private string BinarioParaDecimal(int n)
        {
            Int32 decimalNumber = 0, digit, baseV = 1;

            while (n > 0)
            {
                digit = n % 10;
                decimalNumber = decimalNumber + (digit * baseV);
                baseV = baseV * 2;
                n = n / 10;
            }
            return decimalNumber.ToString();
        }
    }
}
