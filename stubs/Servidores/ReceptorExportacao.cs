// Stand-in for the web receiver of TortadorSync's exports, on 127.0.0.1:5082: takes the
// PacoteJsonEnvioDados packets, stores their data by client, procedure and month in PostgreSQL
// (table public.recebidos, replacing what that key held) and answers a RespostaWebJsonEnvio
// telling how many records it now holds for that key.
using System.Net;
using System.Text;
using System.Text.Json;
using Npgsql;

static class ReceptorExportacao
{
    public static void Iniciar(string prefixo, string conexaoPg)
    {
        using (NpgsqlConnection pg = new NpgsqlConnection(conexaoPg))
        {
            pg.Open();
            new NpgsqlCommand("create table if not exists public.recebidos (idcliente text, procedimento text, mes text, dado jsonb, " +
                "recebido timestamp default localtimestamp, primary key (idcliente, procedimento, mes))", pg).ExecuteNonQuery();
        }
        HttpListener ouvinte = new HttpListener();
        ouvinte.Prefixes.Add(prefixo);
        ouvinte.Start();
        new Thread(() =>
        {
            while (true)
            {
                HttpListenerContext contexto = ouvinte.GetContext();
                Dictionary<string, string> resposta = new Dictionary<string, string> { ["procedimento"] = "", ["dado"] = "", ["status"] = "erro", ["erro"] = "" };
                try
                {
                    JsonElement pacote = JsonDocument.Parse(new StreamReader(contexto.Request.InputStream).ReadToEnd()).RootElement;
                    string procedimento = pacote.GetProperty("procedimento").GetString();
                    resposta["procedimento"] = procedimento;
                    using (NpgsqlConnection pg = new NpgsqlConnection(conexaoPg))
                    {
                        pg.Open();
                        NpgsqlCommand grava = new NpgsqlCommand("insert into public.recebidos (idcliente, procedimento, mes, dado) values (@c, @p, @m, @d::jsonb) " +
                            "on conflict (idcliente, procedimento, mes) do update set dado = excluded.dado, recebido = localtimestamp " +
                            "returning case when jsonb_typeof(dado) = 'array' then jsonb_array_length(dado) else 1 end", pg);
                        grava.Parameters.AddWithValue("c", pacote.GetProperty("idCliente").GetString());
                        grava.Parameters.AddWithValue("p", procedimento);
                        grava.Parameters.AddWithValue("m", pacote.GetProperty("mes").GetString());
                        grava.Parameters.AddWithValue("d", pacote.GetProperty("dado").GetRawText());
                        resposta["dado"] = Convert.ToString(grava.ExecuteScalar()) + " registros";
                    }
                    resposta["status"] = "ok";
                    Console.WriteLine("Exportação recebida: " + procedimento + " " + resposta["dado"]);
                }
                catch (Exception ex)
                {
                    contexto.Response.StatusCode = 400;
                    resposta["erro"] = ex.Message;
                }
                byte[] corpo = Encoding.UTF8.GetBytes(JsonSerializer.Serialize(resposta));
                contexto.Response.ContentType = "application/json";
                contexto.Response.OutputStream.Write(corpo, 0, corpo.Length);
                contexto.Response.Close();
            }
        }) { IsBackground = true }.Start();
    }
}
