// Part of the SQL Server stand-in: runs the T-SQL that the program sends on PostgreSQL. Control
// flow (DECLARE, SET @var, IF, WHILE, BEGIN/END) and variables are kept here; each statement is
// rewritten into PostgreSQL's dialect with the variables' values in place and run there. A T-SQL
// database is a PostgreSQL schema of the same name, lower-cased; #temp tables are temp tables.
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using Npgsql;

class SessaoTsql : IDisposable
{
    readonly NpgsqlConnection pg;
    string catalogo = "master";
    Dictionary<string, object> variaveis;
    Dictionary<string, string> tiposVariaveis;
    List<Resultado> resultados;

    static readonly HashSet<string> inicioInstrucao = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
    {
        "select", "insert", "update", "delete", "set", "declare", "if", "else", "while", "begin", "end",
        "create", "drop", "alter", "truncate"
    };

    public SessaoTsql(string conexaoPg)
    {
        pg = new NpgsqlConnection(conexaoPg);
        pg.Open();
        Reiniciar();
    }

    public string Catalogo
    {
        get { return catalogo; }
        // Any database name is accepted here and its schema is created if it is missing, unlike
        // SQL Server, which refuses a login to a database that does not exist.
        set
        {
            catalogo = value;
            string esquema = value.ToLowerInvariant();
            ExecutarPg("create schema if not exists \"" + esquema + "\"; set search_path = \"" + esquema + "\", public");
        }
    }

    public void Reiniciar()
    {
        // SQL Server's us_english session reads dates as MDY.
        ExecutarPg("discard temp; set datestyle = 'ISO, MDY'");
    }

    public void Dispose()
    {
        pg.Dispose();
    }

    void ExecutarPg(string sql)
    {
        using (NpgsqlCommand comando = new NpgsqlCommand(sql, pg))
            comando.ExecuteNonQuery();
    }

    public List<Resultado> Executar(string lote, Dictionary<string, object> parametros)
    {
        resultados = new List<Resultado>();
        variaveis = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        tiposVariaveis = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        // Parameters get a value but no entry in tiposVariaveis, so SET @param = … fails with
        // "Must declare the scalar variable". SQL Server lets a batch assign to its sp_executesql
        // parameters.
        if (parametros != null)
            foreach (var p in parametros)
                variaveis[p.Key] = p.Value;
        // The first error ends the whole batch here, returning the results so far plus the error.
        // In SQL Server, many statement-level errors, such as a constraint violation, let the rest
        // of the batch run.
        try
        {
            List<Token> tokens = Token.Separar(lote);
            int i = 0;
            List<Instrucao> instrucoes = new List<Instrucao>();
            while (i < tokens.Count)
            {
                Instrucao instrucao = LerInstrucao(tokens, ref i);
                if (instrucao != null)
                    instrucoes.Add(instrucao);
            }
            // T-SQL knows a variable from its DECLARE onwards in the text, whichever branch runs.
            foreach (Instrucao instrucao in instrucoes)
                Declarar(instrucao);
            foreach (Instrucao instrucao in instrucoes)
                Rodar(instrucao);
        }
        catch (PostgresException ex)
        {
            resultados.Add(Resultado.Erro(ex.MessageText));
        }
        catch (Exception ex)
        {
            resultados.Add(Resultado.Erro(ex.Message));
        }
        return resultados;
    }

    // ---- parsing ----

    class Instrucao
    {
        public string tipo;
        public List<Token> tokens;
        public List<Token> condicao;
        public string variavel;
        public List<Instrucao> corpo = new List<Instrucao>();
        public Instrucao senao;
    }

    Instrucao LerInstrucao(List<Token> t, ref int i)
    {
        while (i < t.Count && t[i].texto == ";")
            i++;
        if (i >= t.Count)
            return null;
        string palavra = t[i].Palavra;
        Instrucao instrucao = new Instrucao { tipo = palavra };
        switch (palavra)
        {
            case "begin":
                i++;
                while (i < t.Count && t[i].Palavra != "end")
                {
                    Instrucao interna = LerInstrucao(t, ref i);
                    if (interna != null)
                        instrucao.corpo.Add(interna);
                    while (i < t.Count && t[i].texto == ";")
                        i++;
                }
                if (i >= t.Count)
                    throw new Exception("Incorrect syntax: BEGIN without END.");
                i++;
                return instrucao;
            case "if":
            case "while":
                i++;
                instrucao.condicao = LerAte(t, ref i, null);
                instrucao.corpo.Add(LerInstrucao(t, ref i));
                while (i < t.Count && t[i].texto == ";")
                    i++;
                if (palavra == "if" && i < t.Count && t[i].Palavra == "else")
                {
                    i++;
                    instrucao.senao = LerInstrucao(t, ref i);
                }
                return instrucao;
            case "declare":
                i++;
                instrucao.tokens = LerAte(t, ref i, null);
                return instrucao;
            case "set":
                i++;
                if (i < t.Count && t[i].variavel)
                {
                    instrucao.tipo = "setvar";
                    instrucao.variavel = t[i].texto;
                    i += 2;
                }
                instrucao.tokens = LerAte(t, ref i, null);
                return instrucao;
            case "select":
            case "insert":
            case "update":
            case "delete":
            case "create":
            case "drop":
            case "alter":
            case "truncate":
                instrucao.tipo = "sql";
                instrucao.tokens = LerAte(t, ref i, palavra);
                return instrucao;
            // Any other leading word, such as EXEC, PRINT, RETURN or GOTO, is a syntax error here,
            // while SQL Server runs those statements.
            default:
                throw new Exception("Incorrect syntax near '" + t[i].texto + "'.");
        }
    }

    /// <summary>
    /// Reads tokens up to the start of the next statement: a statement keyword outside
    /// parentheses and CASE, or a semicolon. An INSERT keeps its SELECT and an UPDATE its SET.
    /// </summary>
    static List<Token> LerAte(List<Token> t, ref int i, string tipo)
    {
        List<Token> lidos = new List<Token>();
        int profundidade = 0, casos = 0;
        bool primeiro = tipo != null, setDoUpdate = false, selectDoInsert = false;
        while (i < t.Count)
        {
            Token k = t[i];
            string p = k.Palavra;
            if (profundidade == 0 && k.texto == ";")
            {
                i++;
                break;
            }
            if (!primeiro && profundidade == 0 && casos == 0 && p != null && inicioInstrucao.Contains(p))
            {
                string anterior = lidos.Count > 0 ? lidos[lidos.Count - 1].Palavra : null;
                bool continua = (p == "set" && tipo == "update" && !setDoUpdate)
                    || (p == "select" && tipo == "insert" && !selectDoInsert)
                    || (p == "select" && (anterior == "union" || anterior == "all" || anterior == "except" || anterior == "intersect"));
                if (!continua)
                    break;
                if (p == "set") setDoUpdate = true;
                if (p == "select") selectDoInsert = true;
            }
            primeiro = false;
            if (k.texto == "(") profundidade++;
            if (k.texto == ")") profundidade--;
            if (p == "case") casos++;
            if (p == "end" && casos > 0) casos--;
            lidos.Add(k);
            i++;
        }
        return lidos;
    }

    // ---- running ----

    void Declarar(Instrucao instrucao)
    {
        if (instrucao == null)
            return;
        // Every DECLARE in the batch is registered before anything runs. A variable used earlier
        // in the text than its DECLARE is therefore accepted here, while SQL Server reports it as
        // undeclared.
        if (instrucao.tipo == "declare")
        {
            foreach (List<Token> parte in Dividir(instrucao.tokens, 0, instrucao.tokens.Count))
            {
                if (parte.Count == 0 || !parte[0].variavel)
                    throw new Exception("Incorrect syntax near DECLARE.");
                // A repeated DECLARE of one name just replaces its type, where SQL Server rejects
                // the batch. An initial value, as in DECLARE @x int = 5, ends up inside the type
                // text and is never assigned, while SQL Server sets it.
                tiposVariaveis[parte[0].texto] = string.Join("", parte.Skip(1).Select(x => x.texto)).ToLowerInvariant();
                if (!variaveis.ContainsKey(parte[0].texto))
                    variaveis[parte[0].texto] = null;
            }
        }
        foreach (Instrucao interna in instrucao.corpo)
            Declarar(interna);
        Declarar(instrucao.senao);
    }

    void Rodar(Instrucao instrucao)
    {
        if (instrucao == null)
            return;
        switch (instrucao.tipo)
        {
            case "begin":
                foreach (Instrucao interna in instrucao.corpo)
                    Rodar(interna);
                break;
            case "if":
                if (Condicao(instrucao.condicao))
                    Rodar(instrucao.corpo[0]);
                else
                    Rodar(instrucao.senao);
                break;
            case "while":
                for (int voltas = 0; Condicao(instrucao.condicao); voltas++)
                {
                    // A WHILE that passes 100000 rounds is stopped with an error; SQL Server sets
                    // no such limit.
                    if (voltas > 100000)
                        throw new Exception("WHILE loop did not end.");
                    Rodar(instrucao.corpo[0]);
                }
                break;
            case "set":
                RodarOpcao(instrucao.tokens);
                break;
            case "setvar":
                AtribuirVariavel(instrucao.variavel, instrucao.tokens);
                break;
            case "sql":
                RodarSql(instrucao.tokens);
                break;
        }
    }

    void RodarOpcao(List<Token> t)
    {
        if (t.Count == 2 && t[0].Palavra == "dateformat")
        {
            string ordem = t[1].texto.Trim('\'').ToUpperInvariant();
            // Only DMY, MDY and YMD are accepted here; SQL Server also accepts YDM, MYD and DYM.
            if (ordem != "DMY" && ordem != "MDY" && ordem != "YMD")
                throw new Exception("'" + ordem + "' is not a recognized SET DATEFORMAT option.");
            ExecutarPg("set datestyle = 'ISO, " + ordem + "'");
        }
        // Other SET options (NOCOUNT, ANSI_*) change nothing that the program reads.
    }

    bool Condicao(List<Token> condicao)
    {
        object valor = Escalar("select case when (" + Traduzir(condicao) + ") then 1 else 0 end");
        return Convert.ToInt32(valor) == 1;
    }

    void AtribuirVariavel(string nome, List<Token> expressao)
    {
        if (!tiposVariaveis.ContainsKey(nome))
            throw new Exception("Must declare the scalar variable \"" + nome + "\".");
        variaveis[nome] = Escalar("select cast((" + Traduzir(expressao) + ") as " + TipoPg(tiposVariaveis[nome], false) + ")");
    }

    object Escalar(string sql)
    {
        using (NpgsqlCommand comando = new NpgsqlCommand(sql, pg))
        {
            object valor = comando.ExecuteScalar();
            return valor is DBNull ? null : valor;
        }
    }

    static readonly Regex numeracao = new Regex(@"^update\s+(#?\w+)\s+set\s+(@\w+)\s*=\s*(\w+)\s*=\s*(@\w+)\s*\+\s*1$", RegexOptions.IgnoreCase);

    void RodarSql(List<Token> t)
    {
        // "update #t set @cod = id = @cod + 1" numbers the rows in their stored order.
        Match m = numeracao.Match(string.Join(" ", t.Select(x => x.texto)));
        if (m.Success && m.Groups[2].Value.Equals(m.Groups[4].Value, StringComparison.OrdinalIgnoreCase))
        {
            string tabela = NomeTabela(m.Groups[1].Value), coluna = m.Groups[3].Value;
            long inicio = Convert.ToInt64(variaveis[m.Groups[2].Value] ?? 0L);
            string sql = "update " + tabela + " set " + coluna + " = s_.n_ + " + inicio + " from (select ctid as c_, row_number() over () as n_ from " + tabela + ") s_ where " + tabela + ".ctid = s_.c_";
            long linhas = RodarPg(sql, 0xC5);
            variaveis[m.Groups[2].Value] = inicio + linhas;
            return;
        }

        string primeira = t[0].Palavra;
        string traduzido = primeira == "update" ? TraduzirUpdate(t) : primeira == "select" ? TraduzirSelect(t) : primeira == "create" ? TraduzirCreate(t) : Traduzir(t);
        RodarPg(traduzido, primeira == "insert" ? 0xC3 : primeira == "update" ? 0xC5 : primeira == "delete" ? 0xC4 : 0);
    }

    long RodarPg(string sql, int comando)
    {
        using (NpgsqlCommand cmd = new NpgsqlCommand(sql, pg))
        using (NpgsqlDataReader leitor = cmd.ExecuteReader())
        {
            if (leitor.FieldCount > 0)
            {
                Resultado r = new Resultado { colunas = new List<string>(), tipos = new List<Type>(), linhas = new List<object[]>() };
                for (int c = 0; c < leitor.FieldCount; c++)
                {
                    r.colunas.Add(leitor.GetName(c) == "?column?" ? "" : leitor.GetName(c));
                    r.tipos.Add(leitor.GetFieldType(c));
                }
                while (leitor.Read())
                {
                    object[] linha = new object[leitor.FieldCount];
                    for (int c = 0; c < linha.Length; c++)
                        linha[c] = leitor.IsDBNull(c) ? null : leitor.GetValue(c);
                    r.linhas.Add(linha);
                }
                resultados.Add(r);
                return r.linhas.Count;
            }
            long afetadas = leitor.RecordsAffected;
            if (comando != 0)
                resultados.Add(new Resultado { comando = comando, linhasAfetadas = afetadas });
            return afetadas;
        }
    }

    // ---- rewriting into PostgreSQL ----

    static string NomeTabela(string nome)
    {
        return nome.StartsWith("#") ? "tt_" + nome.Substring(1).ToLowerInvariant() : nome;
    }

    /// <summary>T-SQL type names as PostgreSQL's; a bit is boolean in a table, 0/1 in a variable.</summary>
    static string TipoPg(string tipo, bool emTabela)
    {
        string t = tipo.ToLowerInvariant().Replace(" ", "");
        string nome = Regex.Match(t, @"^\w+").Value;
        string resto = t.Substring(nome.Length);
        switch (nome)
        {
            case "varchar": case "nvarchar": case "char": case "nchar":
                return resto.StartsWith("(max)") || resto == "" ? "text" : "varchar" + resto;
            case "int": return "integer";
            case "tinyint": return "smallint";
            case "money": case "smallmoney": return "numeric(19,4)";
            case "float": case "real": return "double precision";
            case "datetime": case "smalldatetime": case "datetime2": return "timestamp";
            case "bit": return emTabela ? "boolean" : "integer";
            case "decimal": return "numeric" + resto;
            default: return t;
        }
    }

    string Traduzir(List<Token> t)
    {
        return Juntar(Reescrever(t));
    }

    static string Juntar(List<Token> t)
    {
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < t.Count; i++)
        {
            if (i > 0 && t[i].texto != "." && t[i - 1].texto != ".")
                sb.Append(' ');
            sb.Append(t[i].texto);
        }
        return sb.ToString();
    }

    static Token Bruto(string texto) { return new Token { texto = texto }; }

    Token Literal(object valor)
    {
        switch (valor)
        {
            case null: return Bruto("NULL");
            case string s: return Bruto("'" + s.Replace("'", "''") + "'");
            case bool b: return Bruto(b ? "1" : "0");
            case DateTime d: return Bruto("timestamp '" + d.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture) + "'");
            default:
                string n = Convert.ToString(valor, CultureInfo.InvariantCulture);
                return Bruto(n.StartsWith("-") ? "(" + n + ")" : n);
        }
    }

    /// <summary>
    /// Puts the variables' values in place and rewrites names, functions and TOP.
    /// </summary>
    List<Token> Reescrever(List<Token> entrada)
    {
        List<Token> t = new List<Token>();
        for (int i = 0; i < entrada.Count; i++)
        {
            Token k = entrada[i];
            if (k.variavel)
            {
                if (!variaveis.ContainsKey(k.texto))
                    throw new Exception("Must declare the scalar variable \"" + k.texto + "\".");
                t.Add(Literal(variaveis[k.texto]));
            }
            else if (k.texto.StartsWith("#"))
                t.Add(Bruto(NomeTabela(k.texto)));
            else if (k.Palavra == "dbo" && i + 1 < entrada.Count && entrada[i + 1].texto == ".")
                i++;
            else
                t.Add(k);
        }
        // Function calls, innermost last: the rewrite works on whole argument lists.
        for (int i = t.Count - 2; i >= 0; i--)
        {
            string p = t[i].Palavra;
            if (p == null || t[i + 1].texto != "(" || (i > 0 && t[i - 1].texto == "."))
                continue;
            int fim = Fecha(t, i + 1);
            List<List<Token>> argumentos = Dividir(t, i + 2, fim);
            List<Token> novo = null;
            switch (p)
            {
                case "isnull": novo = Chamada("coalesce", argumentos); break;
                case "getdate": novo = new List<Token> { Bruto("tsql_getdate()") }; break;
                case "len": case "replicate": case "day": case "month": case "year":
                    novo = Chamada("tsql_" + p, argumentos); break;
                case "dateadd":
                case "datediff":
                    argumentos[0] = new List<Token> { Bruto("'" + argumentos[0][0].texto.ToLowerInvariant() + "'") };
                    for (int a = p == "dateadd" ? 2 : 1; a < argumentos.Count; a++)
                        argumentos[a] = Chamada("tsql_ts", new List<List<Token>> { argumentos[a] });
                    novo = Chamada("tsql_" + p, argumentos);
                    break;
                case "convert":
                    novo = new List<Token> { Bruto("cast(") };
                    novo.AddRange(argumentos[1]);
                    novo.Add(Bruto("as " + TipoPg(string.Join("", argumentos[0].Select(x => x.texto)), false) + ")"));
                    break;
            }
            if (novo != null)
            {
                t.RemoveRange(i, fim - i + 1);
                t.InsertRange(i, novo);
            }
        }
        // SELECT TOP n: LIMIT n at the end of that SELECT, right to left so positions hold.
        for (int i = t.Count - 3; i >= 0; i--)
        {
            if (t[i].Palavra != "select" || t[i + 1].Palavra != "top")
                continue;
            int fim = i, profundidade = 0;
            while (fim < t.Count && !(t[fim].texto == ")" && profundidade == 0))
            {
                if (t[fim].texto == "(") profundidade++;
                if (t[fim].texto == ")") profundidade--;
                fim++;
            }
            t.Insert(fim, Bruto("limit " + t[i + 2].texto));
            t.RemoveRange(i + 1, 2);
        }
        return t;
    }

    static List<Token> Chamada(string funcao, List<List<Token>> argumentos)
    {
        List<Token> r = new List<Token> { Bruto(funcao), Bruto("(") };
        for (int a = 0; a < argumentos.Count; a++)
        {
            if (a > 0) r.Add(Bruto(","));
            r.AddRange(argumentos[a]);
        }
        r.Add(Bruto(")"));
        return r;
    }

    static int Fecha(List<Token> t, int abre)
    {
        int profundidade = 0;
        for (int i = abre; i < t.Count; i++)
        {
            if (t[i].texto == "(") profundidade++;
            if (t[i].texto == ")" && --profundidade == 0) return i;
        }
        throw new Exception("Incorrect syntax: missing ')'.");
    }

    static List<List<Token>> Dividir(List<Token> t, int inicio, int fim)
    {
        List<List<Token>> partes = new List<List<Token>> { new List<Token>() };
        int profundidade = 0;
        for (int i = inicio; i < fim; i++)
        {
            if (t[i].texto == "(") profundidade++;
            if (t[i].texto == ")") profundidade--;
            if (t[i].texto == "," && profundidade == 0)
                partes.Add(new List<Token>());
            else
                partes[partes.Count - 1].Add(t[i]);
        }
        if (partes.Count == 1 && partes[0].Count == 0)
            partes.Clear();
        return partes;
    }

    static int Procurar(List<Token> t, string palavra, int inicio)
    {
        int profundidade = 0;
        for (int i = inicio; i < t.Count; i++)
        {
            if (t[i].texto == "(") profundidade++;
            if (t[i].texto == ")") profundidade--;
            if (profundidade == 0 && t[i].Palavra == palavra) return i;
        }
        return -1;
    }

    /// <summary>SELECT … INTO t FROM … becomes CREATE TABLE t AS SELECT … FROM ….</summary>
    string TraduzirSelect(List<Token> entrada)
    {
        List<Token> t = Reescrever(entrada);
        int into = Procurar(t, "into", 0);
        if (into < 0)
            return Juntar(t);
        string tabela = t[into + 1].texto;
        t.RemoveRange(into, 2);
        return "create " + (tabela.StartsWith("tt_") ? "temp " : "") + "table " + tabela + " as " + Juntar(t);
    }

    string TraduzirCreate(List<Token> entrada)
    {
        List<Token> t = Reescrever(entrada);
        if (t.Count < 3 || t[1].Palavra != "table")
            return Juntar(t);
        int abre = t.FindIndex(x => x.texto == "(");
        int fim = Fecha(t, abre);
        List<string> colunas = new List<string>();
        foreach (List<Token> coluna in Dividir(t, abre + 1, fim))
        {
            string definicao = string.Join(" ", coluna.Skip(1).Select(x => x.texto));
            definicao = Regex.Replace(definicao, @"\bidentity\s*\(\s*\d+\s*,\s*\d+\s*\)", "generated by default as identity", RegexOptions.IgnoreCase);
            Match tipo = Regex.Match(definicao, @"^\w+(\s*\(\s*[\w ,]+\s*\))?");
            colunas.Add(coluna[0].texto + " " + TipoPg(tipo.Value, true) + definicao.Substring(tipo.Length));
        }
        string nome = Juntar(t.GetRange(2, abre - 2));
        return "create " + (nome.StartsWith("tt_") ? "temp " : "") + "table " + nome + " (" + string.Join(", ", colunas) + ")";
    }

    /// <summary>
    /// T-SQL's UPDATE target SET … FROM … joins the target into its own FROM; PostgreSQL's
    /// does not. The rows and new values are chosen by a SELECT over the whole FROM and matched
    /// back to the target by ctid.
    /// </summary>
    string TraduzirUpdate(List<Token> entrada)
    {
        List<Token> t = Reescrever(entrada);
        int set = Procurar(t, "set", 0), from = Procurar(t, "from", 0);
        if (from < 0)
            return Juntar(t);
        int where = Procurar(t, "where", from);
        string alvo = t[1].texto;
        List<Token> origem = t.GetRange(from + 1, (where < 0 ? t.Count : where) - from - 1);

        // The FROM item that is the target, by its alias or by its table name.
        string tabela = null, apelido = null;
        for (int i = 0; i < origem.Count; i++)
        {
            bool inicioItem = i == 0 || origem[i - 1].texto == "," || origem[i - 1].Palavra == "join";
            if (!inicioItem || origem[i].Palavra == null)
                continue;
            string nome = origem[i].texto, alias = nome;
            int j = i + 1;
            if (j < origem.Count && origem[j].Palavra == "as") j++;
            if (j < origem.Count && origem[j].Palavra != null && !palavrasJuncao.Contains(origem[j].Palavra))
                alias = origem[j].texto;
            if (alias.Equals(alvo, StringComparison.OrdinalIgnoreCase) || nome.Equals(alvo, StringComparison.OrdinalIgnoreCase))
            {
                tabela = nome;
                apelido = alias;
                break;
            }
        }
        if (tabela == null)
            return Juntar(t);

        List<string> atribuicoes = new List<string>(), valores = new List<string>();
        int n = 0;
        foreach (List<Token> atribuicao in Dividir(t, set + 1, from))
        {
            int igual = atribuicao.FindIndex(x => x.texto == "=");
            string coluna = atribuicao[igual - 1].texto;
            atribuicoes.Add(coluna + " = s_.v" + n);
            valores.Add("(" + Juntar(atribuicao.GetRange(igual + 1, atribuicao.Count - igual - 1)) + ") as v" + n);
            n++;
        }
        string filtro = where < 0 ? "" : " " + Juntar(t.GetRange(where, t.Count - where));
        return "update " + tabela + " as u_ set " + string.Join(", ", atribuicoes) + " from (select " + apelido + ".ctid as c_, " +
            string.Join(", ", valores) + " from " + Juntar(origem) + filtro + ") s_ where u_.ctid = s_.c_";
    }

    static readonly HashSet<string> palavrasJuncao = new HashSet<string>
    {
        "inner", "left", "right", "full", "outer", "cross", "join", "on", "where", "as"
    };
}

/// <summary>A piece of T-SQL text: a word, @variable, #temp name, string, number or symbol.</summary>
class Token
{
    public string texto;
    public bool variavel;
    bool palavra;

    public string Palavra { get { return palavra ? texto.ToLowerInvariant() : null; } }

    public static List<Token> Separar(string sql)
    {
        List<Token> tokens = new List<Token>();
        int i = 0;
        while (i < sql.Length)
        {
            char c = sql[i];
            if (char.IsWhiteSpace(c)) { i++; continue; }
            if (c == '-' && i + 1 < sql.Length && sql[i + 1] == '-')
            {
                while (i < sql.Length && sql[i] != '\n') i++;
                continue;
            }
            int inicio = i;
            if ((c == 'N' || c == 'n') && i + 1 < sql.Length && sql[i + 1] == '\'')
            {
                i++;
                inicio = i;
                c = '\'';
            }
            if (c == '\'')
            {
                i++;
                while (i < sql.Length && !(sql[i] == '\'' && (i + 1 >= sql.Length || sql[i + 1] != '\'')))
                    i += sql[i] == '\'' ? 2 : 1;
                i++;
                tokens.Add(new Token { texto = sql.Substring(inicio, Math.Min(i, sql.Length) - inicio) });
            }
            else if (char.IsLetter(c) || c == '_' || c == '@' || c == '#')
            {
                i++;
                while (i < sql.Length && (char.IsLetterOrDigit(sql[i]) || sql[i] == '_' || sql[i] == '@' || sql[i] == '#' || sql[i] == '$'))
                    i++;
                string texto = sql.Substring(inicio, i - inicio);
                tokens.Add(new Token { texto = texto, variavel = c == '@', palavra = c != '@' && c != '#' });
            }
            else if (char.IsDigit(c) || (c == '.' && i + 1 < sql.Length && char.IsDigit(sql[i + 1])))
            {
                while (i < sql.Length && (char.IsDigit(sql[i]) || sql[i] == '.'))
                    i++;
                tokens.Add(new Token { texto = sql.Substring(inicio, i - inicio) });
            }
            else
            {
                // A [ or ] becomes a symbol token of its own, so a bracketed name is not read as
                // one identifier, as SQL Server would read it.
                string dois = i + 1 < sql.Length ? sql.Substring(i, 2) : "";
                if (dois == "<=" || dois == ">=" || dois == "<>" || dois == "!=")
                    i += 2;
                else
                    i++;
                tokens.Add(new Token { texto = sql.Substring(inicio, i - inicio) });
            }
        }
        return tokens;
    }
}
