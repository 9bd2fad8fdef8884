// Stand-in for SQL Server: listens on 127.0.0.1:1433 and speaks as much TDS 7.4 as Mono's
// System.Data.SqlClient uses (PRELOGIN without encryption, LOGIN7, SQL batches and RPC
// sp_executesql). Each connection gets a SessaoTsql that runs the T-SQL on PostgreSQL.
using System.Net;
using System.Net.Sockets;
using System.Numerics;
using System.Text;

class TdsServidor
{
    const int tamanhoPacote = 4096;
    readonly string conexaoPg;

    public TdsServidor(string conexaoPg)
    {
        this.conexaoPg = conexaoPg;
    }

    public void Iniciar(int porta)
    {
        TcpListener ouvinte = new TcpListener(IPAddress.Loopback, porta);
        ouvinte.Start();
        new Thread(() =>
        {
            while (true)
            {
                TcpClient cliente = ouvinte.AcceptTcpClient();
                new Thread(() => Atender(cliente)) { IsBackground = true }.Start();
            }
        }) { IsBackground = true }.Start();
    }

    void Atender(TcpClient cliente)
    {
        using (cliente)
        using (SessaoTsql sessao = new SessaoTsql(conexaoPg))
        {
            NetworkStream rede = cliente.GetStream();
            try
            {
                while (true)
                {
                    byte tipo, status;
                    byte[] dados = LerMensagem(rede, out tipo, out status);
                    if (dados == null)
                        return;
                    // A pooled connection asks for a reset in the first packet of its next request.
                    if ((status & 0x08) != 0)
                        sessao.Reiniciar();
                    // Other message types, such as an attention (cancel) or a transaction manager
                    // request, get no reply here; SQL Server answers them.
                    switch (tipo)
                    {
                        case 0x12: Enviar(rede, PreLogin()); break;
                        case 0x10: Enviar(rede, Login(sessao, dados)); break;
                        case 0x01:
                            {
                                int inicio = BitConverter.ToInt32(dados, 0);
                                string lote = Encoding.Unicode.GetString(dados, inicio, dados.Length - inicio);
                                Enviar(rede, Resposta(sessao.Executar(lote, null), false));
                                break;
                            }
                        case 0x03: Enviar(rede, Rpc(sessao, dados)); break;
                    }
                }
            }
            catch (IOException) { }
            catch (SocketException) { }
        }
    }

    static byte[] LerMensagem(Stream rede, out byte tipo, out byte status)
    {
        MemoryStream mensagem = new MemoryStream();
        byte[] cabecalho = new byte[8];
        tipo = status = 0;
        do
        {
            if (!LerTudo(rede, cabecalho, 8))
                return null;
            tipo = cabecalho[0];
            status |= (byte)(cabecalho[1] & 0x08);
            int tamanho = (cabecalho[2] << 8 | cabecalho[3]) - 8;
            byte[] corpo = new byte[tamanho];
            if (!LerTudo(rede, corpo, tamanho))
                return null;
            mensagem.Write(corpo, 0, tamanho);
        } while ((cabecalho[1] & 0x01) == 0);
        return mensagem.ToArray();
    }

    static bool LerTudo(Stream rede, byte[] destino, int quantidade)
    {
        int lidos = 0;
        while (lidos < quantidade)
        {
            int n = rede.Read(destino, lidos, quantidade - lidos);
            if (n <= 0)
                return false;
            lidos += n;
        }
        return true;
    }

    static void Enviar(Stream rede, byte[] dados)
    {
        int posicao = 0;
        byte numero = 1;
        do
        {
            int parte = Math.Min(tamanhoPacote - 8, dados.Length - posicao);
            bool ultimo = posicao + parte >= dados.Length;
            byte[] pacote = new byte[parte + 8];
            pacote[0] = 0x04;
            pacote[1] = (byte)(ultimo ? 0x01 : 0x00);
            pacote[2] = (byte)((parte + 8) >> 8);
            pacote[3] = (byte)(parte + 8);
            pacote[6] = numero++;
            Array.Copy(dados, posicao, pacote, 8, parte);
            rede.Write(pacote, 0, pacote.Length);
            posicao += parte;
        } while (posicao < dados.Length);
        rede.Flush();
    }

    static byte[] PreLogin()
    {
        // VERSION, ENCRYPTION (not supported), INSTOPT, THREADID, MARS (off).
        byte[][] valores = { new byte[] { 15, 0, 0x07, 0xD0, 0, 0 }, new byte[] { 0x02 }, new byte[] { 0 }, new byte[4], new byte[] { 0 } };
        Escritor e = new Escritor();
        int deslocamento = valores.Length * 5 + 1;
        for (int i = 0; i < valores.Length; i++)
        {
            e.Byte((byte)i);
            e.UInt16BE(deslocamento);
            e.UInt16BE(valores[i].Length);
            deslocamento += valores[i].Length;
        }
        e.Byte(0xFF);
        foreach (byte[] v in valores)
            e.Bytes(v);
        return e.ToArray();
    }

    static byte[] Login(SessaoTsql sessao, byte[] dados)
    {
        // Only the database name is read from LOGIN7. The user name and password are never
        // checked, where SQL Server refuses a wrong login.
        int deslocamento = BitConverter.ToUInt16(dados, 68), tamanho = BitConverter.ToUInt16(dados, 70);
        string banco = Encoding.Unicode.GetString(dados, deslocamento, tamanho * 2);
        sessao.Catalogo = banco == "" ? "master" : banco;

        Escritor e = new Escritor();
        EnvChange(e, 1, sessao.Catalogo, "master");
        // The packet size is always 4096, whatever the client asked for in LOGIN7, while SQL
        // Server uses the size the client requests.
        EnvChange(e, 4, tamanhoPacote.ToString(), tamanhoPacote.ToString());
        // The default collation, which SqlClient needs to send text parameters.
        e.Byte(0xE3); e.UInt16(8); e.Byte(7); e.Byte(5); e.Bytes(new byte[] { 0x09, 0x04, 0xD0, 0x00, 0x34 }); e.Byte(0);
        Escritor ack = new Escritor();
        ack.Byte(1); ack.Bytes(new byte[] { 0x74, 0x00, 0x00, 0x04 }); ack.BVarChar("Microsoft SQL Server"); ack.Bytes(new byte[] { 15, 0, 0x07, 0xD0 });
        byte[] corpoAck = ack.ToArray();
        e.Byte(0xAD); e.UInt16(corpoAck.Length); e.Bytes(corpoAck);
        Done(e, 0xFD, 0, 0, 0);
        return e.ToArray();
    }

    static void EnvChange(Escritor e, byte tipo, string novo, string antigo)
    {
        e.Byte(0xE3);
        e.UInt16(1 + 1 + novo.Length * 2 + 1 + antigo.Length * 2);
        e.Byte(tipo);
        e.BVarChar(novo);
        e.BVarChar(antigo);
    }

    static byte[] Rpc(SessaoTsql sessao, byte[] dados)
    {
        int p = BitConverter.ToInt32(dados, 0);
        int tamanhoNome = BitConverter.ToUInt16(dados, p); p += 2;
        string procedimento;
        if (tamanhoNome == 0xFFFF)
        {
            procedimento = BitConverter.ToUInt16(dados, p) == 10 ? "sp_executesql" : "?";
            p += 2;
        }
        else
        {
            procedimento = Encoding.Unicode.GetString(dados, p, tamanhoNome * 2);
            p += tamanhoNome * 2;
        }
        p += 2;

        List<KeyValuePair<string, object>> parametros = new List<KeyValuePair<string, object>>();
        while (p < dados.Length)
        {
            int n = dados[p++];
            string nome = Encoding.Unicode.GetString(dados, p, n * 2);
            p += n * 2 + 1;
            parametros.Add(new KeyValuePair<string, object>(nome, LerValor(dados, ref p)));
        }

        List<Resultado> resultados;
        // Only sp_executesql runs, and its parameter declaration list is skipped, so values keep
        // the types they arrived with. SQL Server runs any stored procedure and converts each
        // parameter to its declared type.
        if (procedimento.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase) && parametros.Count > 0)
        {
            Dictionary<string, object> variaveis = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            foreach (var par in parametros.Skip(2))
                variaveis[par.Key] = par.Value;
            resultados = sessao.Executar(Convert.ToString(parametros[0].Value), variaveis);
        }
        else
            resultados = new List<Resultado> { Resultado.Erro("Could not find stored procedure '" + procedimento + "'.") };
        return Resposta(resultados, true);
    }

    static object LerValor(byte[] d, ref int p)
    {
        // Only integer (INTN) and varchar/char/nvarchar/nchar parameters are read, and any other
        // type throws. SQL Server accepts parameters of all its types.
        byte tipo = d[p++];
        switch (tipo)
        {
            case 0x26:
                {
                    p++;
                    int n = d[p++];
                    if (n == 0) return null;
                    int inicio = p;
                    p += n;
                    return n == 1 ? d[inicio] : n == 2 ? BitConverter.ToInt16(d, inicio) : n == 4 ? BitConverter.ToInt32(d, inicio) : (object)BitConverter.ToInt64(d, inicio);
                }
            case 0xE7: case 0xA7: case 0xEF: case 0xAF:
                {
                    int maximo = BitConverter.ToUInt16(d, p);
                    p += 7;
                    byte[] bytes;
                    if (maximo == 0xFFFF)
                    {
                        ulong total = BitConverter.ToUInt64(d, p); p += 8;
                        if (total == ulong.MaxValue) return null;
                        MemoryStream partes = new MemoryStream();
                        while (true)
                        {
                            int parte = BitConverter.ToInt32(d, p); p += 4;
                            if (parte == 0) break;
                            partes.Write(d, p, parte);
                            p += parte;
                        }
                        bytes = partes.ToArray();
                    }
                    else
                    {
                        int n = BitConverter.ToUInt16(d, p); p += 2;
                        if (n == 0xFFFF) return null;
                        bytes = d.Skip(p).Take(n).ToArray();
                        p += n;
                    }
                    return tipo == 0xE7 || tipo == 0xEF ? Encoding.Unicode.GetString(bytes) : Encoding.Latin1.GetString(bytes);
                }
            default:
                throw new NotSupportedException("Tipo de parâmetro TDS não suportado: 0x" + tipo.ToString("X2"));
        }
    }

    static byte[] Resposta(List<Resultado> resultados, bool rpc)
    {
        Escritor e = new Escritor();
        byte tokenDone = (byte)(rpc ? 0xFF : 0xFD);
        bool erro = false;
        foreach (Resultado r in resultados)
        {
            if (r.mensagemErro != null)
            {
                ErroToken(e, r.mensagemErro);
                Done(e, tokenDone, 0x02 | 0x01, 0, 0);
                erro = true;
            }
            else if (r.colunas != null)
            {
                Conjunto(e, r);
                Done(e, tokenDone, 0x10 | 0x01, 0xC1, r.linhas.Count);
            }
            else
                Done(e, tokenDone, 0x10 | 0x01, r.comando, r.linhasAfetadas);
        }
        if (rpc)
        {
            e.Byte(0x79); e.Int32(0);
            Done(e, 0xFE, erro ? 0x02 : 0, 0xE0, 0);
        }
        else
            Done(e, 0xFD, erro ? 0x02 : 0, 0, 0);
        return e.ToArray();
    }

    static void Done(Escritor e, byte token, int status, int comando, long linhas)
    {
        e.Byte(token); e.UInt16(status); e.UInt16(comando); e.Int64(linhas);
    }

    static void ErroToken(Escritor e, string mensagem)
    {
        Escritor corpo = new Escritor();
        corpo.Int32(50000); corpo.Byte(1); corpo.Byte(16);
        corpo.UInt16(mensagem.Length); corpo.Bytes(Encoding.Unicode.GetBytes(mensagem));
        corpo.BVarChar("TORTADOR"); corpo.BVarChar(""); corpo.Int32(1);
        byte[] b = corpo.ToArray();
        e.Byte(0xAA); e.UInt16(b.Length); e.Bytes(b);
    }

    /// <summary>
    /// Sends a result set with the column types SqlClient gives back as SQL Server would: BIT as
    /// Boolean, whole numbers as Int32 (Int64 only past its range), DECIMAL, FLOAT, DATETIME
    /// and NVARCHAR.
    /// </summary>
    static void Conjunto(Escritor e, Resultado r)
    {
        int colunas = r.colunas.Count;
        char[] tipos = new char[colunas];
        int[] escalas = new int[colunas];
        for (int c = 0; c < colunas; c++)
        {
            Type t = r.tipos[c];
            if (t == typeof(bool)) tipos[c] = 'b';
            else if (t == typeof(short) || t == typeof(int) || t == typeof(byte)) tipos[c] = 'i';
            else if (t == typeof(long)) tipos[c] = r.linhas.All(l => l[c] == null || (long)l[c] >= int.MinValue && (long)l[c] <= int.MaxValue) ? 'i' : 'l';
            else if (t == typeof(decimal)) tipos[c] = 'd';
            else if (t == typeof(double) || t == typeof(float)) tipos[c] = 'f';
            else if (t == typeof(DateTime)) tipos[c] = 't';
            else tipos[c] = 's';
            if (tipos[c] == 'd')
                escalas[c] = Math.Min(20, r.linhas.Select(l => l[c] == null ? 0 : (int)((decimal.GetBits((decimal)l[c])[3] >> 16) & 0xFF)).DefaultIfEmpty(0).Max());
        }

        e.Byte(0x81);
        e.UInt16(colunas);
        for (int c = 0; c < colunas; c++)
        {
            e.Int32(0);
            e.UInt16(0x0001);
            switch (tipos[c])
            {
                case 'b': e.Byte(0x68); e.Byte(1); break;
                case 'i': e.Byte(0x26); e.Byte(4); break;
                case 'l': e.Byte(0x26); e.Byte(8); break;
                // DECIMAL columns always go out with precision 38 and the largest scale found in
                // the rows, capped at 20. SQL Server sends the column's declared precision and
                // scale instead.
                case 'd': e.Byte(0x6A); e.Byte(17); e.Byte(38); e.Byte((byte)escalas[c]); break;
                case 'f': e.Byte(0x6D); e.Byte(8); break;
                case 't': e.Byte(0x6F); e.Byte(8); break;
                default: e.Byte(0xE7); e.UInt16(8000); e.Bytes(new byte[] { 0x09, 0x04, 0xD0, 0x00, 0x34 }); break;
            }
            e.BVarChar(r.colunas[c]);
        }

        foreach (object[] linha in r.linhas)
        {
            e.Byte(0xD1);
            for (int c = 0; c < colunas; c++)
            {
                object v = linha[c];
                if (v == null)
                {
                    if (tipos[c] == 's') e.UInt16(0xFFFF); else e.Byte(0);
                    continue;
                }
                switch (tipos[c])
                {
                    case 'b': e.Byte(1); e.Byte((byte)((bool)v ? 1 : 0)); break;
                    case 'i': e.Byte(4); e.Int32(Convert.ToInt32(v)); break;
                    case 'l': e.Byte(8); e.Int64(Convert.ToInt64(v)); break;
                    case 'd':
                        {
                            decimal valor = Math.Round((decimal)v, escalas[c]);
                            BigInteger mantissa = BigInteger.Abs(new BigInteger(valor * (decimal)Math.Pow(10, escalas[c])));
                            byte[] b = mantissa.ToByteArray();
                            e.Byte(17); e.Byte((byte)(valor < 0 ? 0 : 1));
                            e.Bytes(b.Concat(new byte[16]).Take(16).ToArray());
                            break;
                        }
                    case 'f': e.Byte(8); e.Bytes(BitConverter.GetBytes(Convert.ToDouble(v))); break;
                    case 't':
                        {
                            DateTime d = (DateTime)v;
                            TimeSpan desde = d - new DateTime(1900, 1, 1);
                            e.Byte(8); e.Int32((int)Math.Floor(desde.TotalDays));
                            e.Int32((int)Math.Round((d - d.Date).TotalMilliseconds * 0.3));
                            break;
                        }
                    default:
                        {
                            string s = Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture);
                            // Text is cut to 4000 characters. SQL Server sends a longer
                            // NVARCHAR(MAX) value whole.
                            if (s.Length > 4000) s = s.Substring(0, 4000);
                            e.UInt16(s.Length * 2); e.Bytes(Encoding.Unicode.GetBytes(s));
                            break;
                        }
                }
            }
        }
    }

    class Escritor
    {
        readonly MemoryStream m = new MemoryStream();
        public void Byte(byte b) { m.WriteByte(b); }
        public void Bytes(byte[] b) { m.Write(b, 0, b.Length); }
        public void UInt16(int v) { Bytes(BitConverter.GetBytes((ushort)v)); }
        public void UInt16BE(int v) { Byte((byte)(v >> 8)); Byte((byte)v); }
        public void Int32(int v) { Bytes(BitConverter.GetBytes(v)); }
        public void Int64(long v) { Bytes(BitConverter.GetBytes(v)); }
        public void BVarChar(string s) { Byte((byte)s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }
        public byte[] ToArray() { return m.ToArray(); }
    }
}

/// <summary>One answer of a batch: a result set, a count of rows changed, or an error.</summary>
class Resultado
{
    public List<string> colunas;
    public List<Type> tipos;
    public List<object[]> linhas;
    public int comando;
    public long linhasAfetadas;
    public string mensagemErro;

    public static Resultado Erro(string mensagem) { return new Resultado { mensagemErro = mensagem }; }
}
