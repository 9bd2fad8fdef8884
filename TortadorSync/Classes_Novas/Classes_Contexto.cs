/*
 * Plain data holders with public fields and no methods: a company record; cash, seller, product
 * and stock summaries keyed by store, month and year; a monthly balance; request and response
 * packets for JSON exchange; and a scheduling setting. Every field has an initial value, so a new
 * instance starts with empty strings, placeholder text or zeros instead of nulls, except the
 * untyped payload of the send packet. Nothing here computes, checks or links the values; whatever
 * fills them must keep them consistent.
 */
using System;

namespace TortadorSync.Classes_Novas
{
    public class Empresa
    {
        /// <summary>
        /// All company fields are strings, including the ids, state, city and street number, so
        /// numeric values arrive as text and start empty.
        /// </summary>
        public string idempresa = "";
        public string razaosocialempresa = "";
        public string cnpjempresa = "";
        public string enderecoempresa = "";
        public string bairroempresa = "";
        public string nmfantasiaempresa = "";
        public string telefone1empresa = "";
        public string telefone2empresa = "";
        public string complementoempresa = "";
        public string emailempresa = "";
        public string numeroempresa = "";
        public string idestadoempresa = "";
        public string idcidadeempresa = "";
        public string apelidoempresa = "";
        public string ruaempresa = "";
        public string celular1empresa = "";
        public string celular2empresa = "";
        public string whatsappempresa = "";
    }
    
    public class ResumoCaixa
    {
        public string idLoja = "";
        public string diaRanking = "";
        public string mesRanking = "";
        public string anoRanking = "";
        /// <summary>
        /// A record whose payment type is never set keeps this readable placeholder instead of an
        /// empty label.
        /// </summary>
        public string tipoPagamento = "PAGAMENTO SEM DESCRICAO";
        public int qtdNotas = 0;
        /// <summary>
        /// The total and the average are separate stored fields; nothing here derives the average
        /// from the total and the note count.
        /// </summary>
        public float vlrTotal = 0;
        public float vlrMedia = 0;

    }

    public class RankVendedores
    {
        public string idLoja = "";
        public string mesRanking = "";
        public string anoRanking = "";
        /// <summary>
        /// Like the other ranking classes, an unset name falls back to placeholder text.
        /// </summary>
        public string nomAbv = "VENDEDOR SEM APELIDO";
        public int qtdNotas = 0;
        public float qtdItens =0;
        public float vlrBruto =0;
        public float vlrDesconto = 0;
        public float vlrLiquido = 0;
        public float percen = 0;
        public float medItens = 0;
        public float medVenda = 0;
        public float medPrc = 0;
    }
    
    public class RankProdutos
    {
        public string idLoja  = "";
        public string mesRanking = "";
        public string anoRanking = "";
        public string descProduto = "ITEM SEM DESCRICAO";
        public int qtdIni = 0;
        public int qtdInv = 0;
        public int qtdEnt = 0;
        public int qtdTE = 0;
        public int qtdET = 0;
        public int qtdTS = 0;
        public int qtdST = 0;
        public int qtdEst = 0;
        public int qtdProduto = 0;
        /// <summary>
        /// Quantities are whole numbers, but the index and money values use double here, while the
        /// other summaries use float.
        /// </summary>
        public double IndiceVolume = 0;
        public double vlrCompra = 0;
        public double vlrVenda = 0;
        public double vlrDesconto = 0;
        public double vlrAcrescimo = 0;
        public double vlrLiquido = 0;
        public double vlrLucroEstimado = 0;
        public double vlrLucroApurado = 0;
        public double markupEstimado = 0;
        public double markupApurado = 0;
        public string tipoAgrupamento = "";
        /// <summary>
        /// The grouping code defaults to placeholder text, while the grouping type defaults to
        /// empty.
        /// </summary>
        public string codigoAgrupador = "ITEM SEM CODIGO DE AGRUPAMENTO";
    }

    public class ResumoEstoque
    {
        public string descEstoque = "ITEM SEM DESCRICAO";
        /// <summary>
        /// Unlike in the product ranking, both grouping fields here start empty.
        /// </summary>
        public string codigoAgrupador = "";
        public string tipoAgrupamento = "";
        public string idLoja = "";
        public string anoRanking = "";
        public string mesRanking = "";
        public int numeroDeItens = 0;
        public float qtdEstoquePeriodo = 0;
        public float custoTotal = 0;
        public float vendaTotal = 0;
        public float custoMedio = 0;
        public float vendaMedia = 0;
        public float ganho = 0;
    }
    public class Balancete
    {
        public string ano = "";
        public string mes = "";
        /// <summary>
        /// Each amount in the balance starts at zero; the balance holds no relation between the
        /// balance value and the other amounts.
        /// </summary>
        public float valorDisponivel = 0;
        public float valorBancos = 0;
        public float valorEstoque = 0;
        public float valorReceber = 0;
        public float valorPagar = 0;
        public float valorSaldo = 0;
    }

    
    public class PacoteJsonEnvioDados{
        /// <summary>
        /// The payload is typed as object and starts null, so any value can be placed in it; it is
        /// the only field in these classes without a non-null default.
        /// </summary>
        public object dado;
        public string comando = "";
        public string idCliente = "";
        public string mes = "";
        public string procedimento = "";

    }
    public class PacoteJsonLogin{
        public string modo = "";
        public string login = "";
        public string senha = "";
        public string uuid = "";
    }
    public class PacoteJsonCadastroDispositivo{
        public string modo = "";
        public string idDispositivo = "";
        public string nmDispositivo = "";
        public string tpDispositivo = "";
        public string idCliente = "";
        public string soDispositivo = "";
        public string cpuDispositivo = "";
        public string ramDispositivo = "";
        public string placaMae = "";
        public string bios = "";
        public string nmUsuario = "";
    }
    public class RespostaWebJson{
        public string status = "";
        public string mensagem = "";
        public string idCliente = "";
        public string token = "";
    }
    public class RespostaWebJsonEnvio{
        public string procedimento = "";
        /// <summary>
        /// In the response the payload is a string, not an object as in the send packet.
        /// </summary>
        public string dado = "";
        public string status = "";
        public string erro = "";
    }
    public class ConfiguracaoAgendamento{
        /// <summary>
        /// Each weekday is an int flag and all seven start at 1.
        /// </summary>
        public int segundaFeira = 1;
        public int tercaFeira = 1;
        public int quartaFeira = 1;
        public int quintaFeira = 1;
        public int sextaFeira = 1;
        public int sabado = 1;
        public int domingo = 1;

        /// <summary>
        /// Each date string is built from the local clock when the instance is created, as
        /// yyyy-MM-dd HH:mm:ss with a literal .000 appended for milliseconds. Each initializer
        /// reads the clock on its own, so an object created across midnight can have different days
        /// in these fields.
        /// </summary>
        public string dataInsercaoUpdate = $"{DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")}.000";
        /// <summary>
        /// Start and end both default to 08:00 on the same day, so they are equal until one is
        /// changed.
        /// </summary>
        public string dataInicio = $"{DateTime.Now.ToString("yyyy-MM-dd")} 08:00:00.000";
        public string dataFim = $"{DateTime.Now.ToString("yyyy-MM-dd")} 08:00:00.000";

        /// <summary>
        /// Defaults to 15; the unit is not given here.
        /// </summary>
        public int periodicidade = 15;
        public string aliasatividade = "*OMNISYNC";
        public string empresaEscolhida = "00XX";
    }
}
