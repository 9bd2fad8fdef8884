// Stand-in for the licence server, on 127.0.0.1:5081: takes POST /registro/dispositivo and
// always refuses the registration (HTTP 403, no token). It keeps no licence and makes no key.
using System.Net;
using System.Text;
using System.Text.Json;

static class LicencaServidor
{
    public static void Iniciar(string prefixo)
    {
        HttpListener ouvinte = new HttpListener();
        ouvinte.Prefixes.Add(prefixo);
        ouvinte.Start();
        new Thread(() =>
        {
            while (true)
            {
                HttpListenerContext contexto = ouvinte.GetContext();
                string corpo = new StreamReader(contexto.Request.InputStream).ReadToEnd();
                Console.WriteLine("Licença: " + contexto.Request.HttpMethod + " " + contexto.Request.Url.AbsolutePath + " " + corpo);
                string idCliente = "";
                try { idCliente = JsonDocument.Parse(corpo).RootElement.GetProperty("nmCondomino").ToString(); } catch (Exception) { }
                bool rota = contexto.Request.HttpMethod == "POST" && contexto.Request.Url.AbsolutePath == "/registro/dispositivo";
                contexto.Response.StatusCode = rota ? 403 : 404;
                byte[] resposta = Encoding.UTF8.GetBytes(JsonSerializer.Serialize(new Dictionary<string, string>
                {
                    ["status"] = "0",
                    ["mensagem"] = rota ? "Dispositivo não autorizado para este cliente." : "Rota desconhecida.",
                    ["idCliente"] = idCliente,
                    ["token"] = ""
                }));
                contexto.Response.ContentType = "application/json";
                contexto.Response.OutputStream.Write(resposta, 0, resposta.Length);
                contexto.Response.Close();
            }
        }) { IsBackground = true }.Start();
    }
}
