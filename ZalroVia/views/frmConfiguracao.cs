using Newtonsoft.Json.Linq;
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace ZalroVia.views
{
    /// <summary>
    /// Asks for the database server, name and account and writes them to config.json beside the
    /// program, where AppModel.setConfiguracao reads them.
    /// </summary>
    partial class frmConfiguracao : Form
    {
        public frmConfiguracao()
        {
            InitializeComponent();
        }

        public void salvarConfiguracao()
        {
            String arquivo = AppDomain.CurrentDomain.BaseDirectory + "config.json";

            // Other settings already in the file are kept. AppModel doubles every backslash
            // before parsing, so the file is read the same way and values are written raw.
            JObject configuracao = File.Exists(arquivo) ? JObject.Parse(File.ReadAllText(arquivo).Replace("\\", "\\\\")) : new JObject();
            configuracao["servidor"] = txtServidor.Text.Trim();
            configuracao["banco"] = txtBanco.Text.Trim();
            configuracao["usuario"] = txtUsuario.Text.Trim();
            configuracao["senha"] = txtSenha.Text;

            var linhas = configuracao.Properties().Select(p => "  \"" + p.Name + "\": \"" + Convert.ToString(p.Value) + "\"");
            File.WriteAllText(arquivo, "{\n" + String.Join(",\n", linhas) + "\n}\n");
        }

        private void BtnSalvar_Click(object sender, EventArgs e)
        {
            salvarConfiguracao();
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
