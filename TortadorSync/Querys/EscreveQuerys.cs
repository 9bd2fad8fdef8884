/*
 * Builds T-SQL script text for monthly reports, for a scheduling record and for a numbered series
 * of data-preparation updates; nothing here opens a connection or runs a script, so the caller
 * executes each returned string and reads its result sets. Caller values placed inside quoted SQL
 * literals first pass through EscapaAspas. Month and year arrive as text, and each script turns
 * them into date bounds itself. The methods share no state and can be called in any order, but
 * some statements in EscreveUpdatesPreparaBanco expect lower indices to have run first, as noted
 * at their cases.
 */
using System;
using TortadorSync.Classes_Novas;

namespace TortadorSync.Querys
{
    /// <summary>
    /// Has no fields; each public method returns a new script string, and the only member they
    /// share is the private quote-doubling helper.
    /// </summary>
    public static class EscreveQuerys
    {
        /// <summary>
        /// Lets a value sit between single quotes in T-SQL by doubling each quote, so d'agua
        /// becomes d''agua and the literal still ends where the builder expects. It takes object so
        /// that non-string configuration fields can pass through ToString. Null comes back as null,
        /// which C# concatenation renders as nothing, so a null argument produces the empty literal
        /// ''. Only single quotes are changed, and values concatenated without surrounding quotes
        /// never pass through here.
        /// </summary>
        private static string EscapaAspas(object valor)
        {
            // The null test comes first because calling ToString on null would throw
            // NullReferenceException.
            return valor == null ? null : valor.ToString().Replace("'", "''");
        }

        public static string EscreveQueryResumoCaixa(string mes, string ano, string loja)
        {
            // DMY must be set before the '15-mm-yyyy' strings are cast. Day 15 is only an anchor
            // inside the month: DATEDIFF(mm, 0, ...) counts whole months since 1900-01-01, and
            // DATEADD of that count back onto 0 gives the first day; one more month minus a day
            // gives the last. For '02' and '2024' this yields 1 and 29, so @di is 1-02-2024 and
            // @df is 29-02-2024, both at midnight. The WHERE tests on n columns drop payment rows
            // with no notven match. count(n.numnfi) counts payment rows, so two rows of one type
            // on a note count twice.
            string query = "SET DATEFORMAT DMY;\n" +
"\n" +
"declare @di datetime, @df datetime, @primeiroDiaDoMes varchar(5), @ultimoDiaDoMes varchar(5), @mes varchar(2), @ano varchar(4), @loja varchar(2); \n" +
"set @ano = '" + EscapaAspas(ano) + "';set @mes = '" + EscapaAspas(mes) + "';set @loja = '" + EscapaAspas(loja) + "'; \n" +
"set @primeiroDiaDoMes = (SELECT DAY(DATEADD(mm, DATEDIFF(mm, 0, '15-' + @mes + '-' + @ano), 0)) as primeiroDia); \n" +
"set @ultimoDiaDoMes = (SELECT DAY(DATEADD(dd, -1, DATEADD(mm, DATEDIFF(mm, 0, '15-' + @mes + '-' + @ano) + 1, 0))) as ultimoDia); \n" +
"set @di = @primeiroDiaDoMes + '-' + @mes + '-' + @ano; \n" +
"set @df = @ultimoDiaDoMes + '-' + @mes + '-' + @ano; \n" +
"\n" +
"select @loja as loja, replicate('0',2-len(CONVERT(VARCHAR(2),DAY(n.DTANFI))))+CONVERT(VARCHAR(2),DAY(n.DTANFI)) as dia, @mes as mes, @ano as ano," +
"t.CODTIP as codtip, t.NOMTIP as nomtip, count(n.numnfi) as qtd_Notas, \n" +
"sum(vlrpag - troco) as VALOR \n" +
"from notven3 p \n" +
"left outer join notven n on(n.numnfi = p.numnfi and n.dtanfi = p.dtanfi and n.codloj = p.codloj) \n" +
"left outer join operac o on(p.codope= o.codope) \n" +
"left outer join tipcrd t on(t.codtip= o.codtip) \n" +
"where n.dtanfi between @di and @df and n.cupom= 1 and n.cancelado = 0 and n.status = 1\n" +
"and n.codloj in (@loja) \n" +
"group by DAY(n.DTANFI),t.NOMTIP,t.CODTIP order by DAY(n.DTANFI); ";
            // The result set has the columns loja, dia, mes, ano, codtip, nomtip, qtd_Notas and
            // VALOR. dia is always two characters, because replicate pads day 5 to '05', and rows
            // come out by day.
            return query;
        }

        /// <summary>
        /// Ranks salespeople for one store and month by net value. Each row gives the note count,
        /// gross, discount, surcharge, net, item quantity and the store's month total. The store
        /// code is matched with LIKE against a varchar(4) variable, so a value holding a LIKE
        /// wildcard widens the match beyond a single store.
        /// </summary>
        public static string EscreveQueryRankVendedores(string mes, string ano, string loja)
        {
            // This script sets YMD and builds its dates as yyyy-mm-dd, unlike the DMY scripts
            // around it, so the format line and the date strings must change together. @Caixa and
            // @Operador hold '%%', which LIKE treats as any text, so every register and operator
            // counts; rows whose column is NULL still fail LIKE and drop out. @HI and @HF span the
            // whole day for Horven. @Total starts at 1 and is then replaced by the month's summed
            // Vlrnfi. With no matching notes, SUM gives NULL, so Total comes back NULL.
            string query = "set dateformat ymd " +
            "\n" +
"\n" +
"declare \n" +
"@Caixa Varchar(5), \n" +
"@Operador Varchar(5), \n" +
"@DI Datetime, \n" +
"@Df Datetime, \n" +
"@HI Varchar(5), \n" +
"@HF Varchar(5), \n" +
"@Loja Varchar(4), \n" +
"@Total Money, \n" +
"@primeiroDiaDoMes varchar(5),  \n" +
"@ultimoDiaDoMes varchar(5),  \n" +
"@mes varchar(2),  \n" +
"@ano varchar(4); \n" +
"set @Loja = '" + EscapaAspas(loja) + "'; \n" +
"set @mes = '" + EscapaAspas(mes) + "'; \n" +
"set @ano = '" + EscapaAspas(ano) + "'; \n" +
"set @primeiroDiaDoMes = (SELECT DAY(DATEADD(mm, DATEDIFF(mm, 0, @ano + '-' + @mes + '-15'), 0)) as primeiroDia); \n" +
"set @ultimoDiaDoMes = (SELECT DAY(DATEADD(dd, -1, DATEADD(mm, DATEDIFF(mm, 0, @ano + '-' + @mes + '-15') + 1, 0))) as ultimoDia); \n" +
"set @Caixa = '%%'; \n" +
"set @Operador = '%%'; \n" +
"set @DI = @ano + '-' + @mes + '-' + @primeiroDiaDoMes; \n" +
"set @Df = @ano + '-' + @mes + '-' + @ultimoDiaDoMes; \n" +
"set @HI = '00:00'; \n" +
"set @HF = '23:59'; \n" +
"set @Total = 1; \n" +
"Set @Total = (Select Sum(Vlrnfi) from Notven N Where \n" +
"N.CodCaixa Like @Caixa And N.Codcai Like @Operador and \n" +
"N.Dtanfi Between  @DI And  @DF and N.Cancelado = 0 and N.Vlrnfi >= 0 and N.Status = 1 and \n" +
"N.Horven Between @HI and @HF and N.Codloj Like @Loja and N.Cupom = 1) \n" +
"\n" +
"SELECT @Loja as loja,@mes as mes,@ano as ano, isnull(F.Nomabv, '') Nomabv,Count(N.NUMNFI) as Notas, @Total as Total \n" +
",Sum(case when(N.DESCON - ite.trocatotal) >= 0 then N.VLRTAB - ite.trocatotal else N.VLRTAB end ) as Bruto \n" +
",Sum(case when(N.DESCON - ite.trocatotal) >= 0 then N.DESCON - ite.trocatotal else 0 end ) as Desconto \n" +
",Sum(N.Acrescimo) as Acrescimo \n" +
",Sum(N.VLRNFI) as Liquido \n" +
",(select sum(quanti) from iteven i inner Join Notven M on(M.Numnfi= I.Numnfi and M.Codloj= I.Codloj and M.Dtanfi= I.Dtasai and M.Status= I.Status) \n" +
"Where M.CodCaixa Like @Caixa And M.Codcai Like @Operador and \n" +
"m.Dtanfi Between  @DI And  @DF and \n" +
"M.Cancelado = 0 and M.Vlrnfi >= 0 and M.Status = 1 and \n" +
"M.Horven Between @HI and @HF and M.Codloj Like @Loja and M.Cupom = 1 and M.Codven = F.Codfun) as Itens \n" +
"FROM Notven N \n" +
"Left Outer Join tbFuncionarios F on F.codfun = N.Codven \n" +
"Left outer JOIN(select sum(case when entsai = 'E' then i.precototal else 0 end) as trocatotal,i.numnfi,i.dtasai,i.codloj from iteven i where status = 1 group by i.numnfi,i.dtasai,i.codloj) ite ON(N.NUMNFI = ite.NUMNFI and N.Dtanfi= ite.Dtasai and N.Codloj= ite.Codloj) \n" +
"Where N.CodCaixa Like @Caixa And N.Codcai Like @Operador and \n" +
"N.Dtanfi Between  @DI And  @DF and \n" +
"N.Cancelado = 0 and N.Vlrnfi >= 0 and N.Status = 1 and \n" +
"N.Horven Between @HI and @HF and N.Codloj Like @Loja and N.Cupom = 1 \n" +
"Group by F.NOMABV,F.Codfun order by Liquido DESC";

            // The ite derived table sums, per note, the precototal of entry ('E') items as
            // trocatotal. When DESCON covers that value, Bruto and Desconto both subtract it:
            // VLRTAB 200, DESCON 30 and trocatotal 20 give Bruto 180 and Desconto 10, while DESCON
            // 10 keeps 200 and 0. A note with no status 1 items has no ite row, so the subtraction
            // is NULL and the CASE falls to VLRTAB and 0. A seller missing from tbFuncionarios
            // gets Nomabv '' and a NULL Itens. Rows come out by Liquido, highest first.
            return query;
        }

        public static string EscreveQueryRankProdutos(string mes, string ano, string loja, string tipoAgrupamento)
        {
            // The script builds day-month-year text, so DMY is required for the date strings to
            // parse. @Agrupar is an Int, so tipoAgrupamento must be numeric text or the SET fails.
            // Branches '0' to '4' group by line, supplier, brand, segment and group, in that
            // order. Any other value produces no result set.
            string query = "SET DATEFORMAT DMY " +
"\n" +
"\n" +
"Declare @Codlin Varchar(6), @CodFis Varchar(10), @Nomlin Varchar(250), @Entsai Varchar(1), @Quanti Money, @Status varchar(20),  \n" +
"@Compra Money, @Venda Money, @Desconto Money, @TotalVolume Money, @TotalValor Money, @TotalLBruto Money, @Origem Varchar(4),  \n" +
"@Destin Varchar(4),@Empresa varchar(4),@DI Datetime, @DF Datetime,@Loja Varchar(2), @Tipo Int, @Linha Varchar(30),@Fabric Varchar(30), \n" +
"@Cor Varchar(30),@Material Varchar(30),@Tamanho Varchar(30), @Marca Varchar(30),@Segmento Varchar(30),@Setor Varchar(30), \n" +
"@Agrupar Int, @PERIODO Money,@MIN INT, @MAX INT, @MarkupDecimal Bit, @TipoVenda Varchar(50), @primeiroDiaDoMes varchar(5),  \n" +
"@ultimoDiaDoMes varchar(5) , @mes varchar(2), @ano varchar(4); \n" +
"SET @Loja = '" + EscapaAspas(loja) + "'; \n" +
"SET @mes = '" + EscapaAspas(mes) + "'; \n" +
"SET @ano = '" + EscapaAspas(ano) + "'; \n" +
"SET @Agrupar = '" + EscapaAspas(tipoAgrupamento) + "'; \n" +
"set @primeiroDiaDoMes = (SELECT DAY(DATEADD(mm, DATEDIFF(mm, 0, '15-' + @mes + '-' + @ano), 0)) as primeiroDia); \n" +
"set @ultimoDiaDoMes = (SELECT DAY(DATEADD(dd, -1, DATEADD(mm, DATEDIFF(mm, 0, '15-' + @mes + '-' + @ano) + 1, 0))) as ultimoDia); \n" +
"set @DI = @primeiroDiaDoMes + '-' + @mes + '-' + @ano; \n" +
"set @DF = @ultimoDiaDoMes + '-' + @mes + '-' + @ano; \n" +
"SET @Tipo = 6 \n" +
"SET @Linha = '%%' \n" +
"SET @Fabric = '%%' \n" +
"SET @Cor = '%%' \n" +
"SET @Material = '%%' \n" +
"SET @Tamanho = '%%' \n" +
"SET @Marca = '%%' \n" +
"SET @Segmento = '%%' \n" +
"SET @Setor = '%%' \n" +
"SET @PERIODO = 30.00 \n" +
"SET @MIN = 30 \n" +
"SET @MAX = 180 \n" +
"SET @MarkupDecimal = 0 \n" +
"SET @TipoVenda = '%%' \n" +
"set @DF = @DF + 1 \n" +
"SET @Empresa = '%%' \n" +
"IF @Loja<>'%%' SET @Empresa = '00' + @Loja \n" +
"\n" +
" If @Agrupar = '0'" +
" Begin    \n" +
" select @Loja as loja, @mes as mes, @ano as ano, @Agrupar as tipoAgrupamento, l.codlin as codigoAgrupador, nomlin + ' ' + l.Reffab as descProduto, Und ,    \n" +
" (select(Case when SUM(QTD) is null Then 0 else SUM(QTD) End ) AS qtd from tbInventarioEstoque i where i.Codloj Like @Loja and i.Data = @DI and i.codlin = l.codlin) as Qtdini,    \n" +
" (select(Case when SUM(qtd - qtd_sis) is null then 0 else SUM(qtd - qtd_sis) End) from tbInventario02 i where i.CODEMP Like @Empresa and i.DTAINV Between @DI and @DF and i.codlin = l.codlin and i.STATUS = 1) as Qtdinv,    \n" +
" (select(Case when SUM(qtdped) is null then 0 else SUM(qtdped) End) from iteven i inner join notven n on (i.CODLOJ = n.CODLOJ and i.DTASAI = n.DTANFI and i.NUMNFI = n.NUMNFI and i.Status = n.STATUS) where i.CODLOJ Like @Loja and n.DataMov Between @DI and @DF and i.codlin = l.codlin and i.STATUS = 3 and n.CUPOM = 1 and n.CANCELADO = 0 and i.tipoVenda like @tipoVenda) as Qtdent,    \n" +
" (select(Case when SUM(qtdped) is null then 0 else SUM(qtdped) End) from iteven i inner join notven n on (i.CODLOJ = n.CODLOJ and i.DTASAI = n.DTANFI and i.NUMNFI = n.NUMNFI and i.Status = n.STATUS) where i.CODCLI Like @Loja and n.DataMov Between @DI and @DF and i.codlin = l.codlin and i.STATUS = 2 and n.CUPOM = 1 and n.CANCELADO = 0 and i.tipoVenda like @tipoVenda) as QtdTE,    \n" +
" (select(Case when SUM(qtdped) is null then 0 else SUM(qtdped) End) from iteven i inner join notven n on (i.CODLOJ = n.CODLOJ and i.DTASAI = n.DTANFI and i.NUMNFI = n.NUMNFI and i.Status = n.STATUS) where i.CODLOJ Like @Loja and n.DataMov Between @DI and @DF and i.codlin = l.codlin and i.STATUS = 1 and n.CUPOM = 1 and n.CANCELADO = 0 and i.ENTSAI = 'E' and n.TROCA = 1 and i.tipoVenda like @tipoVenda) as QtdET,    \n" +
" (select(Case when SUM(qtdped) is null then 0 else SUM(qtdped) End) from iteven i inner join notven n on (i.CODLOJ = n.CODLOJ and i.DTASAI = n.DTANFI and i.NUMNFI = n.NUMNFI and i.Status = n.STATUS) where i.CODLOJ Like @Loja and n.DataMov Between @DI and @DF and i.codlin = l.codlin and i.STATUS = 1 and n.CUPOM = 1 and n.CANCELADO = 0 and i.ENTSAI = 'S' and n.TROCA = 0 and i.tipoVenda like @tipoVenda) as Qtd,    \n" +
" (select(Case when SUM(qtdped) is null then 0 else SUM(qtdped) End) from iteven i inner join notven n on (i.CODLOJ = n.CODLOJ and i.DTASAI = n.DTANFI and i.NUMNFI = n.NUMNFI and i.Status = n.STATUS) where i.CODLOJ Like @Loja and n.DataMov Between @DI and @DF and i.codlin = l.codlin and i.STATUS = 2 and n.CUPOM = 1 and n.CANCELADO = 0 and i.tipoVenda like @tipoVenda) as QtdTS,    \n" +
" (select(Case when SUM(qtdped) is null then 0 else SUM(qtdped) End) from iteven i inner join notven n on (i.CODLOJ = n.CODLOJ and i.DTASAI = n.DTANFI and i.NUMNFI = n.NUMNFI and i.Status = n.STATUS) where i.CODLOJ Like @Loja and n.DataMov Between @DI and @DF and i.codlin = l.codlin and i.STATUS = 1 and n.CUPOM = 1 and n.CANCELADO = 0 and i.ENTSAI = 'S' and n.TROCA = 1 and i.tipoVenda like @tipoVenda) as QtdST,    \n" +
" (select(Case when SUM(atual) is null then 0 else SUM(atual) End) from Estoq i where i.CODLOJ like @Loja and i.codlin = l.codlin) as Qtdest,    \n" +
" (select(Case when SUM(prccus * qtdped) is null then 0 else SUM(prccus * qtdped) End) from iteven i inner join notven n on (i.CODLOJ = n.CODLOJ and i.DTASAI = n.DTANFI and i.NUMNFI = n.NUMNFI and i.Status = n.STATUS) where i.CODLOJ Like @Loja and n.DataMov Between @DI and @DF and i.codlin = l.codlin and i.STATUS = 1 and n.CUPOM = 1 and n.CANCELADO = 0 and i.ENTSAI = 'S' and i.tipoVenda like @tipoVenda) as Compra,    \n" +
" (select(Case when SUM(prccus * qtdped) is null then 0 else SUM(prccus * qtdped) End) from iteven i inner join notven n on (i.CODLOJ = n.CODLOJ and i.DTASAI = n.DTANFI and i.NUMNFI = n.NUMNFI and i.Status = n.STATUS) where i.CODLOJ Like @Loja and n.DataMov Between @DI and @DF and i.codlin = l.codlin and i.STATUS = 1 and n.CUPOM = 1 and n.CANCELADO = 0 and i.ENTSAI = 'E' and i.tipoVenda like @tipoVenda) as DevCompra,    \n" +
" (select(Case when SUM(prcven * qtdped) is null then 0 else SUM(prcven * qtdped) End) from iteven i inner join notven n on (i.CODLOJ = n.CODLOJ and i.DTASAI = n.DTANFI and i.NUMNFI = n.NUMNFI and i.Status = n.STATUS) where i.CODLOJ Like @Loja and n.DataMov Between @DI and @DF and i.codlin = l.codlin and i.STATUS = 1 and n.CUPOM = 1 and n.CANCELADO = 0 and i.ENTSAI = 'S' and i.tipoVenda like @tipoVenda) as Venda,    \n" +
" (select(Case when SUM(prcven * qtdped) is null then 0 else SUM(prcven * qtdped) End) from iteven i inner join notven n on (i.CODLOJ = n.CODLOJ and i.DTASAI = n.DTANFI and i.NUMNFI = n.NUMNFI and i.Status = n.STATUS) where i.CODLOJ Like @Loja and n.DataMov Between @DI and @DF and i.codlin = l.codlin and i.STATUS = 1 and n.CUPOM = 1 and n.CANCELADO = 0 and i.ENTSAI = 'E' and i.tipoVenda like @tipoVenda) as DevVenda,    \n" +
" (select(Case when SUM(round(descitem, 2)) is null then 0 else SUM(round(descitem, 2)) End)  from iteven i inner join notven n on (i.CODLOJ = n.CODLOJ and i.DTASAI = n.DTANFI and i.NUMNFI = n.NUMNFI and i.Status = n.STATUS) where i.CODLOJ Like @Loja and n.DataMov Between @DI and @DF and i.codlin = l.codlin and i.STATUS = 1 and n.CUPOM = 1 and n.CANCELADO = 0 and i.ENTSAI = 'S' and i.tipoVenda like @tipoVenda) as Desconto,    \n" +
" (select(Case when SUM(round(descitem, 2)) is null then 0 else SUM(round(descitem, 2)) End) from iteven i inner join notven n on (i.CODLOJ = n.CODLOJ and i.DTASAI = n.DTANFI and i.NUMNFI = n.NUMNFI and i.Status = n.STATUS) where i.CODLOJ Like @Loja and n.DataMov Between @DI and @DF and i.codlin = l.codlin and i.STATUS = 1 and n.CUPOM = 1 and n.CANCELADO = 0 and i.ENTSAI = 'E' and i.tipoVenda like @tipoVenda) as DevDesconto,    \n" +
" (select(Case when SUM(round(vlrAcrescimoItem, 2)) is null then 0 else SUM(round(vlrAcrescimoItem, 2)) End) from iteven i inner join notven n on (i.CODLOJ=n.CODLOJ and i.DTASAI=n.DTANFI and i.NUMNFI=n.NUMNFI and i.Status=n.STATUS) where i.CODLOJ Like @Loja and n.DataMov Between @DI and @DF and i.codlin=l.codlin and i.STATUS=1 and n.CUPOM=1 and n.CANCELADO=0 and i.ENTSAI='S' and i.tipoVenda like @tipoVenda) as Acrescimo,    \n" +
" (select(Case when SUM(round(vlrAcrescimoItem, 2)) is null then 0 else SUM(round(vlrAcrescimoItem, 2)) End) from iteven i inner join notven n on (i.CODLOJ=n.CODLOJ and i.DTASAI=n.DTANFI and i.NUMNFI=n.NUMNFI and i.Status=n.STATUS) where i.CODLOJ Like @Loja and n.DataMov Between @DI and @DF and i.codlin=l.codlin and i.STATUS=1 and n.CUPOM=1 and n.CANCELADO=0 and i.ENTSAI='E' and i.tipoVenda like @tipoVenda) as DevAcrescimo    \n" +
" into #tmplinha from Linhas l WHERE Nomlin NOT LIKE '*%'    \n" +
" ORDER BY (select(Case when SUM(prcven * qtdped) is null then 0 else SUM(prcven * qtdped) End) from iteven i inner join notven n on (i.CODLOJ = n.CODLOJ and i.DTASAI = n.DTANFI and i.NUMNFI = n.NUMNFI and i.Status = n.STATUS) where i.CODLOJ Like @Loja and n.DataMov Between @DI and @DF and i.codlin = l.codlin and i.STATUS = 1 and n.CUPOM = 1 and n.CANCELADO = 0 and i.ENTSAI = 'S' and i.tipoVenda like @tipoVenda) DESC     \n" +
" alter table #tmplinha add id int   \n" +
" declare @cod int   \n" +
" set @cod = 0;   \n" +
" update #tmplinha set @cod = id = @cod + 1;    \n" +
" select top 99 * into #tmptop100 from  #tmplinha order by Venda desc ;     \n" +
" insert into #tmptop100(loja,mes,ano,tipoAgrupamento,codigoAgrupador,descProduto,Und,Qtdini,Qtdinv,Qtdent,QtdTE,QtdET,Qtd,QtdTS,QtdST,Qtdest,Compra,DevCompra,Venda,DevVenda,Desconto,DevDesconto,Acrescimo,DevAcrescimo)   \n" +
" select loja, mes, ano, tipoAgrupamento, '9999' codigoAgrupador,'outros'descProduto,'GRP' Und,sum(Qtdini),sum(Qtdinv),sum(Qtdent),sum(QtdTE),sum(QtdET),sum(Qtd),sum(QtdTS),sum(QtdST),sum(Qtdest),sum(Compra),sum(DevCompra),sum(Venda),sum(DevVenda),sum(Desconto),sum(DevDesconto),sum(Acrescimo),sum(DevAcrescimo)    \n" +
" from #tmplinha where id not in (select id from #tmptop100) group by loja,mes,ano,tipoAgrupamento   \n" +
" select * from #tmptop100 order by codigoAgrupador  \n" +
" End    \n" +
"\n" +
"If @Agrupar = '1'" +
" Begin    \n" +
"select  @Loja as loja, @mes as mes, @ano as ano, @Agrupar as tipoAgrupamento, f.Codforn as codigoAgrupador, f.Nomfan as descProduto,'Und' as Und ,    \n" +
"(select(Case when SUM(QTD) is null Then 0 else SUM(QTD) End )AS qtd from tbInventarioEstoque i where i.Codloj Like @Loja and i.Data = @DI and i.codfab = f.Codforn) as Qtdini,    \n" +
"(select(Case when SUM(qtd - qtd_sis) is null then 0 else SUM(qtd - qtd_sis) End) from tbInventario02 i where i.CODEMP Like @Empresa and i.DTAINV Between @DI and @DF and i.codfab = f.Codforn and i.STATUS = 1) as Qtdinv,    \n" +
"(select(Case when SUM(qtdped) is null then 0 else SUM(qtdped) End) from iteven i inner join notven n on (i.CODLOJ = n.CODLOJ and i.DTASAI = n.DTANFI and i.NUMNFI = n.NUMNFI and i.Status = n.STATUS) where i.CODLOJ Like @Loja and n.DataMov Between @DI and @DF and i.codfab = f.Codforn and i.STATUS = 3 and n.CUPOM = 1 and n.CANCELADO = 0 and i.ENTSAI = 'E' and n.TROCA = 0 and i.tipoVenda like @tipoVenda) as Qtdent,    \n" +
"(select(Case when SUM(qtdped) is null then 0 else SUM(qtdped) End) from iteven i inner join notven n on (i.CODLOJ = n.CODLOJ and i.DTASAI = n.DTANFI and i.NUMNFI = n.NUMNFI and i.Status = n.STATUS) where i.CODLOJ Like @Loja and n.DataMov Between @DI and @DF and i.codfab = f.Codforn and i.STATUS = 2 and n.CUPOM = 1 and n.CANCELADO = 0 and i.ENTSAI = 'E' and n.TROCA = 0 and i.tipoVenda like @tipoVenda) as QtdTE,    \n" +
"(select(Case when SUM(qtdped) is null then 0 else SUM(qtdped) End) from iteven i inner join notven n on (i.CODLOJ = n.CODLOJ and i.DTASAI = n.DTANFI and i.NUMNFI = n.NUMNFI and i.Status = n.STATUS) where i.CODLOJ Like @Loja and n.DataMov Between @DI and @DF and i.codfab = f.Codforn and i.STATUS = 1 and n.CUPOM = 1 and n.CANCELADO = 0 and i.ENTSAI = 'E' and n.TROCA = 1 and i.tipoVenda like @tipoVenda) as QtdET,    \n" +
"(select(Case when SUM(qtdped) is null then 0 else SUM(qtdped) End) from iteven i inner join notven n on (i.CODLOJ = n.CODLOJ and i.DTASAI = n.DTANFI and i.NUMNFI = n.NUMNFI and i.Status = n.STATUS) where i.CODLOJ Like @Loja and n.DataMov Between @DI and @DF and i.codfab = f.Codforn and i.STATUS = 1 and n.CUPOM = 1 and n.CANCELADO = 0 and i.ENTSAI = 'S' and n.TROCA = 0 and i.tipoVenda like @tipoVenda) as Qtd,    \n" +
"(select(Case when SUM(qtdped) is null then 0 else SUM(qtdped) End) from iteven i inner join notven n on (i.CODLOJ = n.CODLOJ and i.DTASAI = n.DTANFI and i.NUMNFI = n.NUMNFI and i.Status = n.STATUS) where i.CODLOJ Like @Loja and n.DataMov Between @DI and @DF and i.codfab = f.Codforn and i.STATUS = 2 and n.CUPOM = 1 and n.CANCELADO = 0 and i.ENTSAI = 'S' and n.TROCA = 0 and i.tipoVenda like @tipoVenda) as QtdTS,    \n" +
"(select(Case when SUM(qtdped) is null then 0 else SUM(qtdped) End) from iteven i inner join notven n on (i.CODLOJ = n.CODLOJ and i.DTASAI = n.DTANFI and i.NUMNFI = n.NUMNFI and i.Status = n.STATUS) where i.CODLOJ Like @Loja and n.DataMov Between @DI and @DF and i.codfab = f.Codforn and i.STATUS = 1 and n.CUPOM = 1 and n.CANCELADO = 0 and i.ENTSAI = 'S' and n.TROCA = 1 and i.tipoVenda like @tipoVenda) as QtdST,    \n" +
"(select(Case when SUM(atual) is null then 0 else SUM(atual) End) from Estoq i where i.CODLOJ like @Loja and i.codfab = f.Codforn) as Qtdest,    \n" +
"(select(Case when SUM(prccus * qtdped) is null then 0 else SUM(prccus * qtdped) End) from iteven i inner join notven n on (i.CODLOJ = n.CODLOJ and i.DTASAI = n.DTANFI and i.NUMNFI = n.NUMNFI and i.Status = n.STATUS) where i.CODLOJ Like @Loja and n.DataMov Between @DI and @DF and i.codfab = f.Codforn and i.STATUS = 1 and n.CUPOM = 1 and n.CANCELADO = 0 and i.ENTSAI = 'S' and i.tipoVenda like @tipoVenda) as Compra,    \n" +
"(select(Case when SUM(prccus * qtdped) is null then 0 else SUM(prccus * qtdped) End) from iteven i inner join notven n on (i.CODLOJ = n.CODLOJ and i.DTASAI = n.DTANFI and i.NUMNFI = n.NUMNFI and i.Status = n.STATUS) where i.CODLOJ Like @Loja and n.DataMov Between @DI and @DF and i.codfab = f.Codforn and i.STATUS = 1 and n.CUPOM = 1 and n.CANCELADO = 0 and i.ENTSAI = 'E' and i.tipoVenda like @tipoVenda) as DevCompra,    \n" +
"(select(Case when SUM(prcven * qtdped) is null then 0 else SUM(prcven * qtdped) End) from iteven i inner join notven n on (i.CODLOJ = n.CODLOJ and i.DTASAI = n.DTANFI and i.NUMNFI = n.NUMNFI and i.Status = n.STATUS) where i.CODLOJ Like @Loja and n.DataMov Between @DI and @DF and i.codfab = f.Codforn and i.STATUS = 1 and n.CUPOM = 1 and n.CANCELADO = 0 and i.ENTSAI = 'S' and i.tipoVenda like @tipoVenda) as Venda,    \n" +
"(select(Case when SUM(prcven * qtdped) is null then 0 else SUM(prcven * qtdped) End) from iteven i inner join notven n on (i.CODLOJ = n.CODLOJ and i.DTASAI = n.DTANFI and i.NUMNFI = n.NUMNFI and i.Status = n.STATUS) where i.CODLOJ Like @Loja and n.DataMov Between @DI and @DF and i.codfab = f.Codforn and i.STATUS = 1 and n.CUPOM = 1 and n.CANCELADO = 0 and i.ENTSAI = 'E' and i.tipoVenda like @tipoVenda) as DevVenda,    \n" +
"(select(Case when SUM(round(descitem, 2)) is null then 0 else SUM(round(descitem, 2)) End)  from iteven i inner join notven n on (i.CODLOJ = n.CODLOJ and i.DTASAI = n.DTANFI and i.NUMNFI = n.NUMNFI and i.Status = n.STATUS) where i.CODLOJ Like @Loja and n.DataMov Between @DI and @DF and i.codfab = f.Codforn and i.STATUS = 1 and n.CUPOM = 1 and n.CANCELADO = 0 and i.ENTSAI = 'S' and i.tipoVenda like @tipoVenda) as Desconto,    \n" +
"(select(Case when SUM(round(descitem, 2)) is null then 0 else SUM(round(descitem, 2)) End)  from iteven i inner join notven n on (i.CODLOJ = n.CODLOJ and i.DTASAI = n.DTANFI and i.NUMNFI = n.NUMNFI and i.Status = n.STATUS) where i.CODLOJ Like @Loja and n.DataMov Between @DI and @DF and i.codfab = f.Codforn and i.STATUS = 1 and n.CUPOM = 1 and n.CANCELADO = 0 and i.ENTSAI = 'E' and i.tipoVenda like @tipoVenda) as DevDesconto,    \n" +
"(select(Case when SUM(round(vlrAcrescimoItem, 2)) is null then 0 else SUM(round(vlrAcrescimoItem, 2)) End) from iteven i inner join notven n on (i.CODLOJ=n.CODLOJ and i.DTASAI=n.DTANFI and i.NUMNFI=n.NUMNFI and i.Status=n.STATUS) where i.CODLOJ Like @Loja and n.DataMov Between @DI and @DF and i.codfab=f.Codforn and i.STATUS=1 and n.CUPOM=1 and n.CANCELADO=0 and i.ENTSAI='S' and i.tipoVenda like @tipoVenda) as Acrescimo,    \n" +
"(select(Case when SUM(round(vlrAcrescimoItem, 2)) is null then 0 else SUM(round(vlrAcrescimoItem, 2)) End) from iteven i inner join notven n on (i.CODLOJ=n.CODLOJ and i.DTASAI=n.DTANFI and i.NUMNFI=n.NUMNFI and i.Status=n.STATUS) where i.CODLOJ Like @Loja and n.DataMov Between @DI and @DF and i.codfab=f.Codforn and i.STATUS=1 and n.CUPOM=1 and n.CANCELADO=0 and i.ENTSAI='E' and i.tipoVenda like @tipoVenda) as DevAcrescimo    \n" +
" into #tmplinha1 from fornecedor f     \n" +
" ORDER BY (select(Case when SUM(prcven * qtdped) is null then 0 else SUM(prcven * qtdped) End) from iteven i inner join notven n on (i.CODLOJ = n.CODLOJ and i.DTASAI = n.DTANFI and i.NUMNFI = n.NUMNFI and i.Status = n.STATUS) where i.CODLOJ Like @Loja and n.DataMov Between @DI and @DF and i.codfab = f.Codforn and i.STATUS = 1 and n.CUPOM = 1 and n.CANCELADO = 0 and i.ENTSAI = 'S' and i.tipoVenda like @tipoVenda) DESC    \n" +
" alter table #tmplinha1 add id int   \n" +
" set @cod = 0;   \n" +
" update #tmplinha1 set @cod = id = @cod + 1;    \n" +
" select top 99 * into #tmp1top100 from  #tmplinha1 order by Venda desc ;     \n" +
" insert into #tmp1top100(loja,mes,ano,tipoAgrupamento,codigoAgrupador,descProduto,Und,Qtdini,Qtdinv,Qtdent,QtdTE,QtdET,Qtd,QtdTS,QtdST,Qtdest,Compra,DevCompra,Venda,DevVenda,Desconto,DevDesconto,Acrescimo,DevAcrescimo)   \n" +
" select loja, mes, ano, tipoAgrupamento, '9999' codigoAgrupador,'outros'descProduto,'GRP' Und,sum(Qtdini),sum(Qtdinv),sum(Qtdent),sum(QtdTE),sum(QtdET),sum(Qtd),sum(QtdTS),sum(QtdST),sum(Qtdest),sum(Compra),sum(DevCompra),sum(Venda),sum(DevVenda),sum(Desconto),sum(DevDesconto),sum(Acrescimo),sum(DevAcrescimo)    \n" +
" from #tmplinha1 where id not in (select id from #tmp1top100) group by loja,mes,ano,tipoAgrupamento   \n" +
" select * from #tmp1top100 order by codigoAgrupador;    \n" +
" drop table #tmp1top100;    \n" +
" drop table #tmplinha1;    \n" +
" End  \n" +
"\n" +
"If @Agrupar = '2'" +
" Begin    \n" +
"select  @Loja as loja, @mes as mes, @ano as ano, @Agrupar as tipoAgrupamento, f.Codmar as codigoAgrupador, f.descri as descProduto,'Und' as Und,    \n" +
"(select(Case when SUM(QTD) is null Then 0 else SUM(QTD) End ) AS qtd from tbInventarioEstoque i where i.Codloj Like @Loja and i.Data = @DI and i.codmar = f.Codmar)  as Qtdini,    \n" +
"(select(Case when SUM(qtd - qtd_sis) is null then 0 else SUM(qtd - qtd_sis) End) from tbInventario02 i where i.CODEMP Like @Empresa and i.DTAINV Between @DI and @DF and i.codmar = f.Codmar and i.STATUS = 1) as Qtdinv,    \n" +
"(select(Case when SUM(qtdped) is null then 0 else SUM(qtdped) End) from iteven i inner join notven n on (i.CODLOJ = n.CODLOJ and i.DTASAI = n.DTANFI and i.NUMNFI = n.NUMNFI and i.Status = n.STATUS) where i.CODLOJ LIke @Loja and n.DataMov Between @DI and @DF and i.codmar = f.Codmar and i.STATUS = 3 and n.CUPOM = 1 and n.CANCELADO = 0 and i.ENTSAI = 'E' and n.TROCA = 0 and i.tipoVenda like @tipoVenda) as Qtdent,    \n" +
"(select(Case when SUM(qtdped) is null then 0 else SUM(qtdped) End) from iteven i inner join notven n on (i.CODLOJ = n.CODLOJ and i.DTASAI = n.DTANFI and i.NUMNFI = n.NUMNFI and i.Status = n.STATUS) where i.CODLOJ LIke @Loja and n.DataMov Between @DI and @DF and i.codmar = f.Codmar and i.STATUS = 2 and n.CUPOM = 1 and n.CANCELADO = 0 and i.ENTSAI = 'E' and n.TROCA = 0 and i.tipoVenda like @tipoVenda) as QtdTE,    \n" +
"(select(Case when SUM(qtdped) is null then 0 else SUM(qtdped) End) from iteven i inner join notven n on (i.CODLOJ = n.CODLOJ and i.DTASAI = n.DTANFI and i.NUMNFI = n.NUMNFI and i.Status = n.STATUS) where i.CODLOJ LIke @Loja and n.DataMov Between @DI and @DF and i.codmar = f.Codmar and i.STATUS = 1 and n.CUPOM = 1 and n.CANCELADO = 0 and i.ENTSAI = 'E' and n.TROCA = 1 and i.tipoVenda like @tipoVenda) as QtdET,    \n" +
"(select(Case when SUM(qtdped) is null then 0 else SUM(qtdped) End) from iteven i inner join notven n on (i.CODLOJ = n.CODLOJ and i.DTASAI = n.DTANFI and i.NUMNFI = n.NUMNFI and i.Status = n.STATUS) where i.CODLOJ LIke @Loja and n.DataMov Between @DI and @DF and i.codmar = f.Codmar and i.STATUS = 1 and n.CUPOM = 1 and n.CANCELADO = 0 and i.ENTSAI = 'S' and n.TROCA = 0 and i.tipoVenda like @tipoVenda) as Qtd,    \n" +
"(select(Case when SUM(qtdped) is null then 0 else SUM(qtdped) End) from iteven i inner join notven n on (i.CODLOJ = n.CODLOJ and i.DTASAI = n.DTANFI and i.NUMNFI = n.NUMNFI and i.Status = n.STATUS) where i.CODLOJ LIke @Loja and n.DataMov Between @DI and @DF and i.codmar = f.Codmar and i.STATUS = 2 and n.CUPOM = 1 and n.CANCELADO = 0 and i.ENTSAI = 'S' and n.TROCA = 0 and i.tipoVenda like @tipoVenda) as QtdTS,    \n" +
"(select(Case when SUM(qtdped) is null then 0 else SUM(qtdped) End) from iteven i inner join notven n on (i.CODLOJ = n.CODLOJ and i.DTASAI = n.DTANFI and i.NUMNFI = n.NUMNFI and i.Status = n.STATUS) where i.CODLOJ LIke @Loja and n.DataMov Between @DI and @DF and i.codmar = f.Codmar and i.STATUS = 1 and n.CUPOM = 1 and n.CANCELADO = 0 and i.ENTSAI = 'S' and n.TROCA = 1 and i.tipoVenda like @tipoVenda) as QtdST,    \n" +
"(select(Case when SUM(atual) is null then 0 else SUM(atual) End) from Estoq i where i.CODLOJ like @Loja and i.codmar = f.Codmar) as Qtdest,    \n" +
"(select(Case when SUM(prccus * qtdped) is null then 0 else SUM(prccus * qtdped) End) from iteven i inner join notven n on (i.CODLOJ = n.CODLOJ and i.DTASAI = n.DTANFI and i.NUMNFI = n.NUMNFI and i.Status = n.STATUS) where i.CODLOJ LIke @Loja and n.DataMov Between @DI and @DF and i.codmar = f.Codmar and i.STATUS = 1 and n.CUPOM = 1 and n.CANCELADO = 0 and i.ENTSAI = 'S' and i.tipoVenda like @tipoVenda) as Compra,    \n" +
"(select(Case when SUM(prccus * qtdped) is null then 0 else SUM(prccus * qtdped) End) from iteven i inner join notven n on (i.CODLOJ = n.CODLOJ and i.DTASAI = n.DTANFI and i.NUMNFI = n.NUMNFI and i.Status = n.STATUS) where i.CODLOJ LIke @Loja and n.DataMov Between @DI and @DF and i.codmar = f.Codmar and i.STATUS = 1 and n.CUPOM = 1 and n.CANCELADO = 0 and i.ENTSAI = 'E' and i.tipoVenda like @tipoVenda) as DevCompra,    \n" +
"(select(Case when SUM(prcven * qtdped) is null then 0 else SUM(prcven * qtdped) End) from iteven i inner join notven n on (i.CODLOJ = n.CODLOJ and i.DTASAI = n.DTANFI and i.NUMNFI = n.NUMNFI and i.Status = n.STATUS) where i.CODLOJ LIke @Loja and n.DataMov Between @DI and @DF and i.codmar = f.Codmar and i.STATUS = 1 and n.CUPOM = 1 and n.CANCELADO = 0 and i.ENTSAI = 'S' and i.tipoVenda like @tipoVenda) as Venda,    \n" +
"(select(Case when SUM(prcven * qtdped) is null then 0 else SUM(prcven * qtdped) End) from iteven i inner join notven n on (i.CODLOJ = n.CODLOJ and i.DTASAI = n.DTANFI and i.NUMNFI = n.NUMNFI and i.Status = n.STATUS) where i.CODLOJ LIke @Loja and n.DataMov Between @DI and @DF and i.codmar = f.Codmar and i.STATUS = 1 and n.CUPOM = 1 and n.CANCELADO = 0 and i.ENTSAI = 'E' and i.tipoVenda like @tipoVenda) as DevVenda,    \n" +
"(select(Case when SUM(round(descitem, 2)) is null then 0 else SUM(round(descitem, 2)) End) from iteven i inner join notven n on (i.CODLOJ = n.CODLOJ and i.DTASAI = n.DTANFI and i.NUMNFI = n.NUMNFI and i.Status = n.STATUS) where i.CODLOJ LIke @Loja and n.DataMov Between @DI and @DF and i.codmar = f.Codmar and i.STATUS = 1 and n.CUPOM = 1 and n.CANCELADO = 0 and i.ENTSAI = 'S' and i.tipoVenda like @tipoVenda) as Desconto,    \n" +
"(select(Case when SUM(round(descitem, 2)) is null then 0 else SUM(round(descitem, 2)) End) from iteven i inner join notven n on (i.CODLOJ = n.CODLOJ and i.DTASAI = n.DTANFI and i.NUMNFI = n.NUMNFI and i.Status = n.STATUS) where i.CODLOJ LIke @Loja and n.DataMov Between @DI and @DF and i.codmar = f.Codmar and i.STATUS = 1 and n.CUPOM = 1 and n.CANCELADO = 0 and i.ENTSAI = 'E' and i.tipoVenda like @tipoVenda) as DevDesconto,    \n" +
"(select(Case when SUM(round(vlrAcrescimoItem, 2)) is null then 0 else SUM(round(vlrAcrescimoItem, 2)) End) from iteven i inner join notven n on (i.CODLOJ=n.CODLOJ and i.DTASAI=n.DTANFI and i.NUMNFI=n.NUMNFI and i.Status=n.STATUS) where i.CODLOJ LIke @Loja and n.DataMov Between @DI and @DF and i.codmar=f.Codmar and i.STATUS=1 and n.CUPOM=1 and n.CANCELADO=0 and i.ENTSAI='S' and i.tipoVenda like @tipoVenda) as Acrescimo,    \n" +
"(select(Case when SUM(round(vlrAcrescimoItem, 2)) is null then 0 else SUM(round(vlrAcrescimoItem, 2)) End) from iteven i inner join notven n on (i.CODLOJ=n.CODLOJ and i.DTASAI=n.DTANFI and i.NUMNFI=n.NUMNFI and i.Status=n.STATUS) where i.CODLOJ LIke @Loja and n.DataMov Between @DI and @DF and i.codmar=f.Codmar and i.STATUS=1 and n.CUPOM=1 and n.CANCELADO=0 and i.ENTSAI='E' and i.tipoVenda like @tipoVenda) as DevAcrescimo    \n" +
" into #tmplinha2 from marcas f   \n" +
" ORDER BY (select(Case when SUM(prcven * qtdped) is null then 0 else SUM(prcven * qtdped) End) from iteven i inner join notven n on (i.CODLOJ = n.CODLOJ and i.DTASAI = n.DTANFI and i.NUMNFI = n.NUMNFI and i.Status = n.STATUS) where i.CODLOJ LIke @Loja and n.DataMov Between @DI and @DF and i.codmar = f.Codmar and i.STATUS = 1 and n.CUPOM = 1 and n.CANCELADO = 0 and i.ENTSAI = 'S' and i.tipoVenda like @tipoVenda)  DESC   \n" +
" alter table #tmplinha2 add id int   \n" +
" set @cod = 0;   \n" +
" update #tmplinha2 set @cod = id = @cod + 1;   \n" +
" select top 99 * into #tmp2top100 from  #tmplinha2 order by Venda desc ;   \n" +
" insert into #tmp2top100(loja,mes,ano,tipoAgrupamento,codigoAgrupador,descProduto,Und,Qtdini,Qtdinv,Qtdent,QtdTE,QtdET,Qtd,QtdTS,QtdST,Qtdest,Compra,DevCompra,Venda,DevVenda,Desconto,DevDesconto,Acrescimo,DevAcrescimo)   \n" +
" select loja, mes, ano, tipoAgrupamento, '9999' codigoAgrupador,'outros'descProduto,'GRP' Und,sum(Qtdini),sum(Qtdinv),sum(Qtdent),sum(QtdTE),sum(QtdET),sum(Qtd),sum(QtdTS),sum(QtdST),sum(Qtdest),sum(Compra),sum(DevCompra),sum(Venda),sum(DevVenda),sum(Desconto),sum(DevDesconto),sum(Acrescimo),sum(DevAcrescimo)    \n" +
" from #tmplinha2 where id not in (select id from #tmp2top100) group by loja,mes,ano,tipoAgrupamento   \n" +
" select * from #tmp2top100 order by codigoAgrupador;    \n" +
" drop table #tmp2top100;    \n" +
" drop table #tmplinha2;    \n" +
"End  \n" +
"  \n" +
" If @Agrupar = '3'" +
" Begin      \n" +
" select  @Loja as loja, @mes as mes, @ano as ano, @Agrupar as tipoAgrupamento, f.Codseg as codigoAgrupador, f.Nomseg as descProduto,'Und' as Und,      \n" +
" (select(Case when SUM(QTD) is null Then 0 else SUM(QTD) End ) AS qtd from tbInventarioEstoque i where i.Codloj Like @Loja and i.Data = @DI and i.codseg = f.Codseg)  as Qtdini,      \n" +
" (select(Case when SUM(qtd - qtd_sis) is null then 0 else SUM(qtd - qtd_sis) End) from tbInventario02 i where i.CODEMP Like @Empresa and i.DTAINV Between @DI and @DF and i.codseg = f.Codseg and i.STATUS = 1) as Qtdinv,      \n" +
" (select(Case when SUM(qtdped) is null then 0 else SUM(qtdped) End) from iteven i inner join notven n on (i.CODLOJ = n.CODLOJ and i.DTASAI = n.DTANFI and i.NUMNFI = n.NUMNFI and i.Status = n.STATUS) where i.CODLOJ Like @Loja and n.DataMov Between @DI and @DF and i.codseg = f.Codseg and i.STATUS = 3 and n.CUPOM = 1 and n.CANCELADO = 0 and i.ENTSAI = 'E' and n.TROCA = 0 and i.tipoVenda like @tipoVenda) as Qtdent,      \n" +
" (select(Case when SUM(qtdped) is null then 0 else SUM(qtdped) End) from iteven i inner join notven n on (i.CODLOJ = n.CODLOJ and i.DTASAI = n.DTANFI and i.NUMNFI = n.NUMNFI and i.Status = n.STATUS) where i.CODLOJ Like @Loja and n.DataMov Between @DI and @DF and i.codseg = f.Codseg and i.STATUS = 2 and n.CUPOM = 1 and n.CANCELADO = 0 and i.ENTSAI = 'E' and n.TROCA = 0 and i.tipoVenda like @tipoVenda) as QtdTE,      \n" +
" (select(Case when SUM(qtdped) is null then 0 else SUM(qtdped) End) from iteven i inner join notven n on (i.CODLOJ = n.CODLOJ and i.DTASAI = n.DTANFI and i.NUMNFI = n.NUMNFI and i.Status = n.STATUS) where i.CODLOJ Like @Loja and n.DataMov Between @DI and @DF and i.codseg = f.Codseg and i.STATUS = 1 and n.CUPOM = 1 and n.CANCELADO = 0 and i.ENTSAI = 'E' and n.TROCA = 1 and i.tipoVenda like @tipoVenda) as QtdET,      \n" +
" (select(Case when SUM(qtdped) is null then 0 else SUM(qtdped) End) from iteven i inner join notven n on (i.CODLOJ = n.CODLOJ and i.DTASAI = n.DTANFI and i.NUMNFI = n.NUMNFI and i.Status = n.STATUS) where i.CODLOJ Like @Loja and n.DataMov Between @DI and @DF and i.codseg = f.Codseg and i.STATUS = 1 and n.CUPOM = 1 and n.CANCELADO = 0 and i.ENTSAI = 'S' and n.TROCA = 0 and i.tipoVenda like @tipoVenda) as Qtd,      \n" +
" (select(Case when SUM(qtdped) is null then 0 else SUM(qtdped) End) from iteven i inner join notven n on (i.CODLOJ = n.CODLOJ and i.DTASAI = n.DTANFI and i.NUMNFI = n.NUMNFI and i.Status = n.STATUS) where i.CODLOJ Like @Loja and n.DataMov Between @DI and @DF and i.codseg = f.Codseg and i.STATUS = 2 and n.CUPOM = 1 and n.CANCELADO = 0 and i.ENTSAI = 'S' and n.TROCA = 0 and i.tipoVenda like @tipoVenda) as QtdTS,      \n" +
" (select(Case when SUM(qtdped) is null then 0 else SUM(qtdped) End) from iteven i inner join notven n on (i.CODLOJ = n.CODLOJ and i.DTASAI = n.DTANFI and i.NUMNFI = n.NUMNFI and i.Status = n.STATUS) where i.CODLOJ Like @Loja and n.DataMov Between @DI and @DF and i.codseg = f.Codseg and i.STATUS = 1 and n.CUPOM = 1 and n.CANCELADO = 0 and i.ENTSAI = 'S' and n.TROCA = 1) as QtdST,      \n" +
" (select(Case when SUM(atual) is null then 0 else SUM(atual) End) from Estoq i where i.CODLOJ like @Loja and i.codseg = f.Codseg) as Qtdest,      \n" +
" (select(Case when SUM(prccus * qtdped) is null then 0 else SUM(prccus * qtdped) End) from iteven i inner join notven n on (i.CODLOJ = n.CODLOJ and i.DTASAI = n.DTANFI and i.NUMNFI = n.NUMNFI and i.Status = n.STATUS) where i.CODLOJ Like @Loja and n.DataMov Between @DI and @DF and i.codseg = f.Codseg and i.STATUS = 1 and n.CUPOM = 1 and n.CANCELADO = 0 and i.ENTSAI = 'S' and i.tipoVenda like @tipoVenda) as Compra,      \n" +
" (select(Case when SUM(prccus * qtdped) is null then 0 else SUM(prccus * qtdped) End) from iteven i inner join notven n on (i.CODLOJ = n.CODLOJ and i.DTASAI = n.DTANFI and i.NUMNFI = n.NUMNFI and i.Status = n.STATUS) where i.CODLOJ Like @Loja and n.DataMov Between @DI and @DF and i.codseg = f.Codseg and i.STATUS = 1 and n.CUPOM = 1 and n.CANCELADO = 0 and i.ENTSAI = 'E' and i.tipoVenda like @tipoVenda) as DevCompra,      \n" +
" (select(Case when SUM(prcven * qtdped) is null then 0 else SUM(prcven * qtdped) End) from iteven i inner join notven n on (i.CODLOJ = n.CODLOJ and i.DTASAI = n.DTANFI and i.NUMNFI = n.NUMNFI and i.Status = n.STATUS) where i.CODLOJ Like @Loja and n.DataMov Between @DI and @DF and i.codseg = f.Codseg and i.STATUS = 1 and n.CUPOM = 1 and n.CANCELADO = 0 and i.ENTSAI = 'S' and i.tipoVenda like @tipoVenda) as Venda,      \n" +
" (select(Case when SUM(prcven * qtdped) is null then 0 else SUM(prcven * qtdped) End) from iteven i inner join notven n on (i.CODLOJ = n.CODLOJ and i.DTASAI = n.DTANFI and i.NUMNFI = n.NUMNFI and i.Status = n.STATUS) where i.CODLOJ Like @Loja and n.DataMov Between @DI and @DF and i.codseg = f.Codseg and i.STATUS = 1 and n.CUPOM = 1 and n.CANCELADO = 0 and i.ENTSAI = 'E' and i.tipoVenda like @tipoVenda) as DevVenda,      \n" +
" (select(Case when SUM(round(descitem, 2)) is null then 0 else SUM(round(descitem, 2)) End) from iteven i inner join notven n on (i.CODLOJ = n.CODLOJ and i.DTASAI = n.DTANFI and i.NUMNFI = n.NUMNFI and i.Status = n.STATUS) where i.CODLOJ Like @Loja and n.DataMov Between @DI and @DF and i.codseg = f.Codseg and i.STATUS = 1 and n.CUPOM = 1 and n.CANCELADO = 0 and i.ENTSAI = 'S' and i.tipoVenda like @tipoVenda) as Desconto,      \n" +
" (select(Case when SUM(round(descitem, 2)) is null then 0 else SUM(round(descitem, 2)) End) from iteven i inner join notven n on (i.CODLOJ = n.CODLOJ and i.DTASAI = n.DTANFI and i.NUMNFI = n.NUMNFI and i.Status = n.STATUS) where i.CODLOJ Like @Loja and n.DataMov Between @DI and @DF and i.codseg = f.Codseg and i.STATUS = 1 and n.CUPOM = 1 and n.CANCELADO = 0 and i.ENTSAI = 'E' and i.tipoVenda like @tipoVenda) as DevDesconto,      \n" +
" (select(Case when SUM(round(vlrAcrescimoItem, 2)) is null then 0 else SUM(round(vlrAcrescimoItem, 2)) End) from iteven i inner join notven n on (i.CODLOJ=n.CODLOJ and i.DTASAI=n.DTANFI and i.NUMNFI=n.NUMNFI and i.Status=n.STATUS) where i.CODLOJ Like @Loja and n.DataMov Between @DI and @DF and i.codseg=f.Codseg and i.STATUS=1 and n.CUPOM=1 and n.CANCELADO=0 and i.ENTSAI='S' and i.tipoVenda like @tipoVenda) as Acrescimo,      \n" +
" (select(Case when SUM(round(vlrAcrescimoItem, 2)) is null then 0 else SUM(round(vlrAcrescimoItem, 2)) End) from iteven i inner join notven n on (i.CODLOJ=n.CODLOJ and i.DTASAI=n.DTANFI and i.NUMNFI=n.NUMNFI and i.Status=n.STATUS) where i.CODLOJ Like @Loja and n.DataMov Between @DI and @DF and i.codseg=f.Codseg and i.STATUS=1 and n.CUPOM=1 and n.CANCELADO=0 and i.ENTSAI='E' and i.tipoVenda like @tipoVenda) as DevAcrescimo      \n" +
" into #tmplinha3 from Segmento f      \n" +
" ORDER BY (select(Case when SUM(prcven * qtdped) is null then 0 else SUM(prcven * qtdped) End) from iteven i inner join notven n on (i.CODLOJ = n.CODLOJ and i.DTASAI = n.DTANFI and i.NUMNFI = n.NUMNFI and i.Status = n.STATUS) where i.CODLOJ Like @Loja and n.DataMov Between @DI and @DF and i.codseg = f.Codseg and i.STATUS = 1 and n.CUPOM = 1 and n.CANCELADO = 0 and i.ENTSAI = 'S' and i.tipoVenda like @tipoVenda) DESC      \n" +
" alter table #tmplinha3 add id int     \n" +
" set @cod = 0;     \n" +
" update #tmplinha3 set @cod = id = @cod + 1;      \n" +
" select top 99 * into #tmp3top100 from  #tmplinha3 order by Venda desc ;       \n" +
" insert into #tmp3top100(loja,mes,ano,tipoAgrupamento,codigoAgrupador,descProduto,Und,Qtdini,Qtdinv,Qtdent,QtdTE,QtdET,Qtd,QtdTS,QtdST,Qtdest,Compra,DevCompra,Venda,DevVenda,Desconto,DevDesconto,Acrescimo,DevAcrescimo)     \n" +
" select loja, mes, ano, tipoAgrupamento, '9999' codigoAgrupador,'outros'descProduto,'GRP' Und,sum(Qtdini),sum(Qtdinv),sum(Qtdent),sum(QtdTE),sum(QtdET),sum(Qtd),sum(QtdTS),sum(QtdST),sum(Qtdest),sum(Compra),sum(DevCompra),sum(Venda),sum(DevVenda),sum(Desconto),sum(DevDesconto),sum(Acrescimo),sum(DevAcrescimo)      \n" +
" from #tmplinha3 where id not in (select id from #tmp3top100) group by loja,mes,ano,tipoAgrupamento     \n" +
" select * from #tmp3top100 order by codigoAgrupador;      \n" +
" drop table #tmp3top100;      \n" +
" drop table #tmplinha3;      \n" +
" End  \n" +
"\n" +
"If @Agrupar = '4'" +
" Begin      \n" +
"select  @Loja as loja, @mes as mes, @ano as ano, @Agrupar as tipoAgrupamento, f.Codgrp as codigoAgrupador,f.desgrp as descProduto,'Und' as Und,      \n" +
"(select(Case when SUM(QTD) is null Then 0 else SUM(QTD) End ) AS qtd from tbInventarioEstoque i where i.Codloj Like @Loja and i.Data = @DI and i.codgrp = f.Codgrp) as Qtdini,      \n" +
"(select(Case when SUM(qtd - qtd_sis) is null then 0 else SUM(qtd - qtd_sis) End) from tbInventario02 i where i.CODEMP Like @Empresa and i.DTAINV Between @DI and @DF and i.codgrp = f.Codgrp and i.STATUS = 1) as Qtdinv,      \n" +
"(select(Case when SUM(qtdped) is null then 0 else SUM(qtdped) End) from iteven i inner join notven n on (i.CODLOJ = n.CODLOJ and i.DTASAI = n.DTANFI and i.NUMNFI = n.NUMNFI and i.Status = n.STATUS) where i.CODLOJ Like @Loja and n.DataMov Between @DI and @DF and i.codgrp = f.Codgrp and i.STATUS = 3 and n.CUPOM = 1 and n.CANCELADO = 0 and i.ENTSAI = 'E' and n.TROCA = 0 and i.tipoVenda like @tipoVenda) as Qtdent,      \n" +
"(select(Case when SUM(qtdped) is null then 0 else SUM(qtdped) End) from iteven i inner join notven n on (i.CODLOJ = n.CODLOJ and i.DTASAI = n.DTANFI and i.NUMNFI = n.NUMNFI and i.Status = n.STATUS) where i.CODLOJ Like @Loja and n.DataMov Between @DI and @DF and i.codgrp = f.Codgrp and i.STATUS = 2 and n.CUPOM = 1 and n.CANCELADO = 0 and i.ENTSAI = 'E' and n.TROCA = 0 and i.tipoVenda like @tipoVenda) as QtdTE,      \n" +
"(select(Case when SUM(qtdped) is null then 0 else SUM(qtdped) End) from iteven i inner join notven n on (i.CODLOJ = n.CODLOJ and i.DTASAI = n.DTANFI and i.NUMNFI = n.NUMNFI and i.Status = n.STATUS) where i.CODLOJ Like @Loja and n.DataMov Between @DI and @DF and i.codgrp = f.Codgrp and i.STATUS = 1 and n.CUPOM = 1 and n.CANCELADO = 0 and i.ENTSAI = 'E' and n.TROCA = 1 and i.tipoVenda like @tipoVenda) as QtdET,      \n" +
"(select(Case when SUM(qtdped) is null then 0 else SUM(qtdped) End) from iteven i inner join notven n on (i.CODLOJ = n.CODLOJ and i.DTASAI = n.DTANFI and i.NUMNFI = n.NUMNFI and i.Status = n.STATUS) where i.CODLOJ Like @Loja and n.DataMov Between @DI and @DF and i.codgrp = f.Codgrp and i.STATUS = 1 and n.CUPOM = 1 and n.CANCELADO = 0 and i.ENTSAI = 'S' and n.TROCA = 0 and i.tipoVenda like @tipoVenda) as Qtd,      \n" +
"(select(Case when SUM(qtdped) is null then 0 else SUM(qtdped) End) from iteven i inner join notven n on (i.CODLOJ = n.CODLOJ and i.DTASAI = n.DTANFI and i.NUMNFI = n.NUMNFI and i.Status = n.STATUS) where i.CODLOJ Like @Loja and n.DataMov Between @DI and @DF and i.codgrp = f.Codgrp and i.STATUS = 2 and n.CUPOM = 1 and n.CANCELADO = 0 and i.ENTSAI = 'S' and n.TROCA = 0 and i.tipoVenda like @tipoVenda) as QtdTS,      \n" +
"(select(Case when SUM(qtdped) is null then 0 else SUM(qtdped) End) from iteven i inner join notven n on (i.CODLOJ = n.CODLOJ and i.DTASAI = n.DTANFI and i.NUMNFI = n.NUMNFI and i.Status = n.STATUS) where i.CODLOJ Like @Loja and n.DataMov Between @DI and @DF and i.codgrp = f.Codgrp and i.STATUS = 1 and n.CUPOM = 1 and n.CANCELADO = 0 and i.ENTSAI = 'S' and n.TROCA = 1 and i.tipoVenda like @tipoVenda) as QtdST,      \n" +
"(select(Case when SUM(atual) is null then 0 else SUM(atual) End) from Estoq i where i.CODLOJ like @Loja and i.codgrp = f.Codgrp) as Qtdest,      \n" +
"(select(Case when SUM(prccus * qtdped) is null then 0 else SUM(prccus * qtdped) End) from iteven i inner join notven n on (i.CODLOJ = n.CODLOJ and i.DTASAI = n.DTANFI and i.NUMNFI = n.NUMNFI and i.Status = n.STATUS) where i.CODLOJ Like @Loja and n.DataMov Between @DI and @DF and i.codgrp = f.Codgrp and i.STATUS = 1 and n.CUPOM = 1 and n.CANCELADO = 0 and i.ENTSAI = 'S' and i.tipoVenda like @tipoVenda) as Compra,      \n" +
"(select(Case when SUM(prccus * qtdped) is null then 0 else SUM(prccus * qtdped) End) from iteven i inner join notven n on (i.CODLOJ = n.CODLOJ and i.DTASAI = n.DTANFI and i.NUMNFI = n.NUMNFI and i.Status = n.STATUS) where i.CODLOJ Like @Loja and n.DataMov Between @DI and @DF and i.codgrp = f.Codgrp and i.STATUS = 1 and n.CUPOM = 1 and n.CANCELADO = 0 and i.ENTSAI = 'E' and i.tipoVenda like @tipoVenda) as DevCompra,      \n" +
"(select(Case when SUM(prcven * qtdped) is null then 0 else SUM(prcven * qtdped) End) from iteven i inner join notven n on (i.CODLOJ = n.CODLOJ and i.DTASAI = n.DTANFI and i.NUMNFI = n.NUMNFI and i.Status = n.STATUS) where i.CODLOJ Like @Loja and n.DataMov Between @DI and @DF and i.codgrp = f.Codgrp and i.STATUS = 1 and n.CUPOM = 1 and n.CANCELADO = 0 and i.ENTSAI = 'S' and i.tipoVenda like @tipoVenda) as Venda,      \n" +
"(select(Case when SUM(prcven * qtdped) is null then 0 else SUM(prcven * qtdped) End) from iteven i inner join notven n on (i.CODLOJ = n.CODLOJ and i.DTASAI = n.DTANFI and i.NUMNFI = n.NUMNFI and i.Status = n.STATUS) where i.CODLOJ Like @Loja and n.DataMov Between @DI and @DF and i.codgrp = f.Codgrp and i.STATUS = 1 and n.CUPOM = 1 and n.CANCELADO = 0 and i.ENTSAI = 'E' and i.tipoVenda like @tipoVenda) as DevVenda,      \n" +
"(select(Case when SUM(round(descitem, 2)) is null then 0 else SUM(round(descitem, 2)) End) from iteven i inner join notven n on i.CODLOJ = n.CODLOJ and i.DTASAI = n.DTANFI and(i.NUMNFI = n.NUMNFI and i.Status = n.STATUS) where i.CODLOJ LIke @Loja and n.DataMov Between @DI and @DF and i.codgrp = f.Codgrp and i.STATUS = 1 and n.CUPOM = 1 and n.CANCELADO = 0 and i.ENTSAI = 'S' and i.tipoVenda like @tipoVenda) as Desconto,      \n" +
"(select(Case when SUM(round(descitem, 2)) is null then 0 else SUM(round(descitem, 2)) End) from iteven i inner join notven n on i.CODLOJ = n.CODLOJ and i.DTASAI = n.DTANFI and(i.NUMNFI = n.NUMNFI and i.Status = n.STATUS) where i.CODLOJ LIke @Loja and n.DataMov Between @DI and @DF and i.codgrp = f.Codgrp and i.STATUS = 1 and n.CUPOM = 1 and n.CANCELADO = 0 and i.ENTSAI = 'E' and i.tipoVenda like @tipoVenda) as DevDesconto,      \n" +
"(select(Case when SUM(round(vlrAcrescimoItem, 2)) is null then 0 else SUM(round(vlrAcrescimoItem, 2)) End) from iteven i inner join notven n on i.CODLOJ=n.CODLOJ and i.DTASAI=n.DTANFI and (i.NUMNFI=n.NUMNFI and i.Status=n.STATUS) where i.CODLOJ LIke @Loja and n.DataMov Between @DI and @DF and i.codgrp=f.Codgrp and i.STATUS=1 and n.CUPOM=1 and n.CANCELADO=0 and i.ENTSAI='S' and i.tipoVenda like @tipoVenda) as Acrescimo,      \n" +
"(select(Case when SUM(round(vlrAcrescimoItem, 2)) is null then 0 else SUM(round(vlrAcrescimoItem, 2)) End) from iteven i inner join notven n on i.CODLOJ=n.CODLOJ and i.DTASAI=n.DTANFI and (i.NUMNFI=n.NUMNFI and i.Status=n.STATUS) where i.CODLOJ LIke @Loja and n.DataMov Between @DI and @DF and i.codgrp=f.Codgrp and i.STATUS=1 and n.CUPOM=1 and n.CANCELADO=0 and i.ENTSAI='E' and i.tipoVenda like @tipoVenda) as DevAcrescimo      \n" +
" into #tmplinha4 from Grupos f      \n" +
" ORDER BY (select(Case when SUM(prcven * qtdped) is null then 0 else SUM(prcven * qtdped) End) from iteven i inner join notven n on (i.CODLOJ = n.CODLOJ and i.DTASAI = n.DTANFI and i.NUMNFI = n.NUMNFI and i.Status = n.STATUS) where i.CODLOJ Like @Loja and n.DataMov Between @DI and @DF and i.codgrp = f.Codgrp and i.STATUS = 1 and n.CUPOM = 1 and n.CANCELADO = 0 and i.ENTSAI = 'S' and i.tipoVenda like @tipoVenda)  DESC      \n" +
" alter table #tmplinha4 add id int     \n" +
" set @cod = 0;     \n" +
" update #tmplinha4 set @cod = id = @cod + 1;      \n" +
" select top 99 * into #tmp4top100 from  #tmplinha4 order by Venda desc ;       \n" +
" insert into #tmp4top100(loja,mes,ano,tipoAgrupamento,codigoAgrupador,descProduto,Und,Qtdini,Qtdinv,Qtdent,QtdTE,QtdET,Qtd,QtdTS,QtdST,Qtdest,Compra,DevCompra,Venda,DevVenda,Desconto,DevDesconto,Acrescimo,DevAcrescimo)     \n" +
" select loja, mes, ano, tipoAgrupamento, '9999' codigoAgrupador,'outros'descProduto,'GRP' Und,sum(Qtdini),sum(Qtdinv),sum(Qtdent),sum(QtdTE),sum(QtdET),sum(Qtd),sum(QtdTS),sum(QtdST),sum(Qtdest),sum(Compra),sum(DevCompra),sum(Venda),sum(DevVenda),sum(Desconto),sum(DevDesconto),sum(Acrescimo),sum(DevAcrescimo)      \n" +
" from #tmplinha4 where id not in (select id from #tmp4top100) group by loja,mes,ano,tipoAgrupamento     \n" +
" select * from #tmp4top100 order by codigoAgrupador;      \n" +
" drop table #tmp4top100;      \n" +
" drop table #tmplinha4;  \n" +
"End ";
            // Each branch stores its rows in a temporary table, adds an id column and fills it
            // with the running assignment set @cod = id = @cod + 1, giving every row a distinct
            // number. The 99 rows with the highest Venda are copied, and all other ids are summed
            // into one row coded '9999', so at most 100 rows return, ordered by codigoAgrupador.
            // With 99 or fewer entities that grouped insert finds nothing and adds no row. @cod is
            // declared only inside branch 0, but T-SQL variables are scoped to the batch, so
            // branches 1 to 4 can still set it. Branch 0 skips lines whose Nomlin starts with '*'.
            return query;
        }

        public static string EscreveQueryResumoEstoque(string mes, string ano, string loja, string tipoAgrupamento)
        {
            // The IN list takes the latest date of each year-month over the whole table, not per
            // store, so a store whose own last snapshot of the month is earlier than that date
            // contributes no rows. custoMedio and vendaMedia are quantity-weighted averages. ganho
            // is the markup over cost in percent: cost 200 and sale value 300 give (300 - 200) *
            // 100 / 200 = 50, and each CASE returns 0 when its divisor sums to 0. Branch 0
            // inner-joins linhas and drops stock with an unknown line. Branches 1 to 4 left-join
            // and keep such rows with a NULL description. Rows come out by total quantity,
            // smallest first.
            string query = "Declare @tipoAgrupamento int, @codloj varchar (2), @ano varchar (4), @mes varchar (2); \n" +
            "\n" +
            "set @tipoAgrupamento = '" + EscapaAspas(tipoAgrupamento) + "'; \n" +
            "set @codloj = '" + EscapaAspas(loja) + "'; \n" +
            "set @ano = '" + EscapaAspas(ano) + "'; \n" +
            "set @mes = '" + EscapaAspas(mes) + "'; \n" +
            "\n" +
            "if (@tipoAgrupamento = 0) Begin  \n" +
            "select @tipoAgrupamento as tipoAgrupamento, li.Nomlin as descEstoque,i.codlin as codigoAgrupador, i.codloj as idLoja, year(i.data) as anoRanking, Month(i.data) as mesRanking, \n" +
            "count(*) as numeroDeItens, \n" +
            "sum(i.qtd) as qtdEstoquePeriodo,  \n" +
            "sum(i.qtd * i.precocompra) as custoTotal,  \n" +
            "sum(i.qtd * i.precovenda) as vendaTotal,  \n" +
            "(CASE WHEN sum(i.qtd) = 0 then 0 else (sum( i.precocompra * i.qtd )/sum(i.qtd)) END) as custoMedio,   \n" +
            "(CASE WHEN sum(i.qtd) = 0 then 0 else (sum( i.precovenda * i.qtd )/sum(i.qtd)) END) as vendaMedia,  \n" +
            "(CASE WHEN sum(i.qtd * i.precocompra) = 0 then 0 else ((sum(i.qtd * i.precovenda) - sum(i.qtd * i.precocompra))*100/sum(i.qtd * i.precocompra)) END) as ganho  \n" +
            "from tbInventarioEstoque i inner  \n" +
            "join linhas li on (i.codlin = li.Codlin)    \n" +
            "where    \n" +
            " codloj = @codloj and    \n" +
            "MONTH(data) = @mes and    \n" +
            "YEAR(data) = @ano and    \n" +
            "--pega-se o último dia do mês para se saber com quanto começarei o próximo mês e quanto terminei o último mês   \n" +
            "i.DATA IN(select max(data) from tbInventarioEstoque group by YEAR(DATA), MONTH(data) )    \n" +
            "GROUP BY i.CODLOJ,i.DATA ,li.Nomlin,i.codlin    \n" +
            "order by    \n" +
            " sum(i.qtd)    \n" +
            "END  \n" +
            "\n" +
            "if (@tipoAgrupamento = 1) Begin  \n" +
            "select @tipoAgrupamento as tipoAgrupamento, fa.Nomfan as descEstoque,i.codfab as codigoAgrupador, i.codloj as idLoja, year(i.data) as anoRanking, Month(i.data) as mesRanking, \n" +
            "count(*) as numeroDeItens, \n" +
            "sum(i.qtd) as qtdEstoquePeriodo,  \n" +
            "sum(i.qtd * i.precocompra) as custoTotal,  \n" +
            "sum(i.qtd * i.precovenda) as vendaTotal,  \n" +
            "(CASE WHEN sum(i.qtd) = 0 then 0 else (sum( i.precocompra * i.qtd )/sum(i.qtd)) END) as custoMedio,   \n" +
            "(CASE WHEN sum(i.qtd) = 0 then 0 else (sum( i.precovenda * i.qtd )/sum(i.qtd)) END) as vendaMedia,  \n" +
            "(CASE WHEN sum(i.qtd * i.precocompra) = 0 then 0 else ((sum(i.qtd * i.precovenda) - sum(i.qtd * i.precocompra))*100/sum(i.qtd * i.precocompra)) END) as ganho  \n" +
            "from tbInventarioEstoque i  \n" +
            "left outer join fornecedor fa on (i.Codfab = fa.Codforn)  \n" +
            "where  \n" +
            "codloj = @codloj and  \n" +
            "MONTH(data) = @mes and  \n" +
            "YEAR(data) = @ano and  \n" +
            "--pega-se o último dia do mês para se saber com quanto começarei o próximo mês e quanto terminei o último mês \n" +
            "i.DATA IN(select max(data) from tbInventarioEstoque group by YEAR(DATA), MONTH(data) )  \n" +
            "GROUP BY i.CODLOJ,i.DATA ,fa.Nomfan,i.Codfab  \n" +
            "order by  \n" +
            " sum(i.qtd)  \n" +
            "END  \n" +
            "\n" +
            "if (@tipoAgrupamento = 2) Begin  \n" +
            "select @tipoAgrupamento as tipoAgrupamento, ma.Descri as descEstoque,i.Codmar as codigoAgrupador, i.codloj as idLoja, year(i.data) as anoRanking, Month(i.data) as mesRanking, \n" +
            "count(*) as numeroDeItens, \n" +
            "sum(i.qtd) as qtdEstoquePeriodo,  \n" +
            "sum(i.qtd * i.precocompra) as custoTotal,  \n" +
            "sum(i.qtd * i.precovenda) as vendaTotal,  \n" +
            "(CASE WHEN sum(i.qtd) = 0 then 0 else (sum( i.precocompra * i.qtd )/sum(i.qtd)) END) as custoMedio,   \n" +
            "(CASE WHEN sum(i.qtd) = 0 then 0 else (sum( i.precovenda * i.qtd )/sum(i.qtd)) END) as vendaMedia,  \n" +
            "(CASE WHEN sum(i.qtd * i.precocompra) = 0 then 0 else ((sum(i.qtd * i.precovenda) - sum(i.qtd * i.precocompra))*100/sum(i.qtd * i.precocompra)) END) as ganho  \n" +
            "from tbInventarioEstoque i  \n" +
            "left outer join  Marcas ma on (i.Codmar = ma.Codmar)  \n" +
            "where  \n" +
            "codloj = @codloj and  \n" +
            "MONTH(data) = @mes and  \n" +
            "YEAR(data) = @ano and    \n" +
            "--pega-se o último dia do mês para se saber com quanto começarei o próximo mês e quanto terminei o último mês   \n" +
            "i.DATA IN(select max(data) from tbInventarioEstoque group by YEAR(DATA), MONTH(data) )    \n" +
            "GROUP BY i.CODLOJ,i.DATA ,ma.Descri,i.Codmar    \n" +
            "order by    \n" +
            " sum(i.qtd)    \n" +
            "END  \n" +
            "\n" +
            "if (@tipoAgrupamento = 3) Begin  \n" +
            "select @tipoAgrupamento as tipoAgrupamento, se.Nomseg as descEstoque,i.Codseg as codigoAgrupador, i.codloj as idLoja, year(i.data) as anoRanking, Month(i.data) as mesRanking, \n" +
            "count(*) as numeroDeItens, \n" +
            "sum(i.qtd) as qtdEstoquePeriodo,  \n" +
            "sum(i.qtd * i.precocompra) as custoTotal,  \n" +
            "sum(i.qtd * i.precovenda) as vendaTotal,  \n" +
            "(CASE WHEN sum(i.qtd) = 0 then 0 else (sum( i.precocompra * i.qtd )/sum(i.qtd)) END) as custoMedio,   \n" +
            "(CASE WHEN sum(i.qtd) = 0 then 0 else (sum( i.precovenda * i.qtd )/sum(i.qtd)) END) as vendaMedia,  \n" +
            "(CASE WHEN sum(i.qtd * i.precocompra) = 0 then 0 else ((sum(i.qtd * i.precovenda) - sum(i.qtd * i.precocompra))*100/sum(i.qtd * i.precocompra)) END) as ganho  \n" +
            "from tbInventarioEstoque i  \n" +
            "left outer join Segmento se on (i.Codseg = se.Codseg)    \n" +
            "where     \n" +
            "codloj = @codloj and     \n" +
            "MONTH(data) = @mes and     \n" +
            "YEAR(data) = @ano and    \n" +
            "--pega-se o último dia do mês para se saber com quanto começarei o próximo mês e quanto terminei o último mês   \n" +
            "i.DATA IN(select max(data) from tbInventarioEstoque group by YEAR(DATA), MONTH(data) )    \n" +
            "GROUP BY i.CODLOJ,i.DATA ,se.Nomseg,i.Codseg    \n" +
            "order by    \n" +
            " sum(i.qtd)    \n" +
            "END  \n" +
            "\n" +
            "if (@tipoAgrupamento = 4) Begin  \n" +
            "select @tipoAgrupamento as tipoAgrupamento, gr.DESGRP as descEstoque,i.CODGRP as codigoAgrupador, i.codloj as idLoja, year(i.data) as anoRanking, Month(i.data) as mesRanking, \n" +
            "count(*) as numeroDeItens, \n" +
            "sum(i.qtd) as qtdEstoquePeriodo,  \n" +
            "sum(i.qtd * i.precocompra) as custoTotal,  \n" +
            "sum(i.qtd * i.precovenda) as vendaTotal,  \n" +
            "(CASE WHEN sum(i.qtd) = 0 then 0 else (sum( i.precocompra * i.qtd )/sum(i.qtd)) END) as custoMedio,   \n" +
            "(CASE WHEN sum(i.qtd) = 0 then 0 else (sum( i.precovenda * i.qtd )/sum(i.qtd)) END) as vendaMedia,  \n" +
            "(CASE WHEN sum(i.qtd * i.precocompra) = 0 then 0 else ((sum(i.qtd * i.precovenda) - sum(i.qtd * i.precocompra))*100/sum(i.qtd * i.precocompra)) END) as ganho    \n" +
            "from tbInventarioEstoque i    \n" +
            "left outer join Grupos gr on (i.Codgrp = gr.CODGRP)    \n" +
            "where     \n" +
            "codloj = @codloj and     \n" +
            "MONTH(data) = @mes and     \n" +
            "YEAR(data) = @ano and    \n" +
            "--pega-se o último dia do mês para se saber com quanto começarei o próximo mês e quanto terminei o último mês   \n" +
            "i.DATA IN(select max(data) from tbInventarioEstoque group by YEAR(DATA), MONTH(data) )    \n" +
            "GROUP BY i.CODLOJ,i.DATA ,gr.DESGRP,i.CODGRP    \n" +
            "order by    \n" +
            " sum(i.qtd)    \n" +
            "END  \n" +
            "\n" +
            "if (@tipoAgrupamento = 5) Begin  \n" +
            " select @tipoAgrupamento as tipoAgrupamento, li.Nomlin + ' '+ i.Reffab as descEstoque,i.codlin+'-'+i.Reffab as codigoAgrupador, i.codloj as idLoja, year(i.data) as anoRanking, Month(i.data) as mesRanking, \n" +
            "count(*) as numeroDeItens, \n" +
            "sum(i.qtd) as qtdEstoquePeriodo,  \n" +
            "sum(i.qtd * i.precocompra) as custoTotal,  \n" +
            "sum(i.qtd * i.precovenda) as vendaTotal,  \n" +
            "(CASE WHEN sum(i.qtd) = 0 then 0 else (sum( i.precocompra * i.qtd )/sum(i.qtd)) END) as custoMedio,   \n" +
            "(CASE WHEN sum(i.qtd) = 0 then 0 else (sum( i.precovenda * i.qtd )/sum(i.qtd)) END) as vendaMedia,  \n" +
            "(CASE WHEN sum(i.qtd * i.precocompra) = 0 then 0 else ((sum(i.qtd * i.precovenda) - sum(i.qtd * i.precocompra))*100/sum(i.qtd * i.precocompra)) END) as ganho    \n" +
            "from tbInventarioEstoque i    \n" +
            "inner    \n" +
            "join Modelo mo on (mo.reffab = i.reffab)  \n" +
            "inner    \n" +
            "join linhas li on (li.codlin = mo.codlin)    \n" +
            "where     \n" +
            "codloj = @codloj and     \n" +
            "MONTH(data) = @mes and     \n" +
            "YEAR(data) = @ano and    \n" +
            "--pega-se o último dia do mês para se saber com quanto começarei o próximo mês e quanto terminei o último mês   \n" +
            "i.DATA IN(select max(data) from tbInventarioEstoque group by YEAR(DATA), MONTH(data) )    \n" +
            "GROUP BY i.CODLOJ,i.DATA ,li.Nomlin,i.Reffab,i.codlin     \n" +
            "order by    \n" +
            " sum(i.qtd)    \n" +
            "END      ";
            // In branch 5, codigoAgrupador is the line code, a hyphen and the reference, grouped
            // through Modelo and linhas; in the other branches it is the plain code column.
            // anoRanking and mesRanking come from the snapshot date, not from the inputs.
            return query;
        }

        /// <summary>
        /// Returns the closing balance of the bank accounts (CaixaDinheiro 0) as two result sets:
        /// first their sum, named Tesouraria, then one value per account. When the month and the
        /// year are both at or after today's, each account takes its latest movement up to the
        /// current month; otherwise it takes its latest movement inside the requested month. An
        /// account with no such movement contributes 0.
        /// </summary>
        public static string EscreveQueryBalanceteBancos(string mes, string ano)
        {
            // #tmpCaixa starts with id 1 on every row, and the running update numbers the rows 1
            // to n so the WHILE loop can visit one account per pass. If no account qualifies,
            // max(id) is NULL, the loop test is unknown and never runs, the sum comes back NULL
            // and the second set is empty. @data comes from the same Dtadoc column, so the later
            // equality finds that day's rows exactly, and TOP 1 by NUMLAN DESC picks the day's
            // last non-reversed entry. When @data is NULL the equality matches nothing and ISNULL
            // supplies 0.
            string query = "set dateformat DMY \n" +
 " Declare @ano varchar(4), @mes varchar(2), @data datetime,@caixaDinheiro bit ; \n" +
 " set @ano = '" + EscapaAspas(ano) + "'; \n" +
 " set @mes = '" + EscapaAspas(mes) + "'; \n" +
 " -- 0:->banco   1:->dinheiro \n" +
 " set @caixaDinheiro=0 \n" +
 " -- tmp de caixa \n" +
 " SELECT CODCAIXA,1 id into #tmpCaixa  FROM tbCaixaEmpresa WHERE CaixaDinheiro=@caixaDinheiro \n" +
 " --sequencia #tmpCaixa \n" +
 " declare @cod int,@qtd int,@cont int \n" +
 " set @cod=0 \n" +
 " update  #tmpCaixa set @cod=id=@cod+1 \n" +
 " set @qtd=(select max(id) from #tmpCaixa) \n" +
 " set @cont=1 \n" +
 " -- criando a #tmpTesouraria \n" +
 " create table #tmpTesouraria(valor money); \n" +
 " --acumulando valores \n" +
 " while(@cont<=@qtd)begin \n" +
 " if (@mes>=month(getdate()) and @ano >= year(getdate())) \n" +
 " set @data=(select top 1 Dtadoc from TBMOVCAIXAEMPRESA WHERE (year(Dtadoc) < year(getdate()) or (year(Dtadoc) = year(getdate()) and month(Dtadoc) <=month(getdate())))  and \n" +
 " CODCAIXA in(SELECT CODCAIXA FROM #tmpCaixa WHERE id=@cont) order by Dtadoc desc) \n" +
 " else \n" +
 " set @data=(select top 1 Dtadoc from TBMOVCAIXAEMPRESA WHERE CODCAIXA in(SELECT CODCAIXA FROM #tmpCaixa WHERE id=@cont)  and  MONTH(Dtadoc) = @mes and YEAR(Dtadoc) = @ano order by Dtadoc desc) \n" +
 " insert INTO #tmpTesouraria(valor) \n" +
 " SELECT ISNULL((SELECT TOP 1 VLRSALDOATUAL FROM TBMOVCAIXAEMPRESA WHERE CODCAIXA=C.CODCAIXA AND Dtadoc= @data \n" +
 " and Estornado = 0 ORDER BY Dtadoc DESC,NUMLAN DESC),0) valor \n" +
 " FROM tbCaixaEmpresa C \n" +
 " WHERE CODCAIXA in(SELECT CODCAIXA FROM #tmpCaixa WHERE id=@cont) and  C.CaixaDinheiro=@caixaDinheiro; \n" +
 " set @cont=@cont+1; \n" +
 " end \n" +
 " select sum(valor) Tesouraria from #tmpTesouraria; \n" +
 " select valor  from #tmpTesouraria; \n" +
 " drop table #tmpTesouraria; \n" +
 " drop table #tmpCaixa; ";

            // Both temporary tables are dropped as the batch's last statements, after the two
            // result sets have been selected.
            return query;
        }

        public static string EscreveQueryBalanceteTesouraria(string mes, string ano)
        {
            // For a past month such as mes '03' and ano '2023', each account takes its last Dtadoc
            // inside March 2023. For the current or a later month, it takes the latest Dtadoc
            // whose year and month are not after today's, so movements dated beyond the current
            // month are never read.
            string query = "set dateformat DMY \n" +
            " Declare @ano varchar(4), @mes varchar(2), @data datetime,@caixaDinheiro bit ; \n" +
 " set @ano = '" + EscapaAspas(ano) + "'; \n" +
 " set @mes = '" + EscapaAspas(mes) + "'; \n" +
 " -- 0:->banco   1:->dinheiro \n" +
 " set @caixaDinheiro=1 \n" +
 " -- tmp de caixa \n" +
 " SELECT CODCAIXA,1 id into #tmpCaixa  FROM tbCaixaEmpresa WHERE CaixaDinheiro=@caixaDinheiro \n" +
 " --sequencia #tmpCaixa \n" +
 " declare @cod int,@qtd int,@cont int \n" +
 " set @cod=0 \n" +
 " update  #tmpCaixa set @cod=id=@cod+1 \n" +
 " set @qtd=(select max(id) from #tmpCaixa) \n" +
 " set @cont=1 \n" +
 " -- criando a #tmpTesouraria \n" +
 " create table #tmpTesouraria(valor money); \n" +
 " --acumulando valores \n" +
 " while(@cont<=@qtd)begin \n" +
 " if (@mes>=month(getdate()) and @ano >= year(getdate())) \n" +
 " set @data=(select top 1 Dtadoc from TBMOVCAIXAEMPRESA WHERE (year(Dtadoc) < year(getdate()) or (year(Dtadoc) = year(getdate()) and month(Dtadoc) <=month(getdate())))  and \n" +
 " CODCAIXA in(SELECT CODCAIXA FROM #tmpCaixa WHERE id=@cont) order by Dtadoc desc) \n" +
 " else \n" +
 " set @data=(select top 1 Dtadoc from TBMOVCAIXAEMPRESA WHERE CODCAIXA in(SELECT CODCAIXA FROM #tmpCaixa WHERE id=@cont)  and  MONTH(Dtadoc) = @mes and YEAR(Dtadoc) = @ano order by Dtadoc desc) \n" +
 " insert INTO #tmpTesouraria(valor) \n" +
 " SELECT ISNULL((SELECT TOP 1 VLRSALDOATUAL FROM TBMOVCAIXAEMPRESA WHERE CODCAIXA=C.CODCAIXA AND Dtadoc= @data \n" +
 " and Estornado = 0 ORDER BY Dtadoc DESC,NUMLAN DESC),0) valor \n" +
 " FROM tbCaixaEmpresa C \n" +
 " WHERE CODCAIXA in(SELECT CODCAIXA FROM #tmpCaixa WHERE id=@cont) and  C.CaixaDinheiro=@caixaDinheiro; \n" +
 " set @cont=@cont+1; \n" +
 " end \n" +
 " select sum(valor) Tesouraria from #tmpTesouraria; \n" +
 " select valor  from #tmpTesouraria; \n" +
 " drop table #tmpTesouraria; \n" +
 " drop table #tmpCaixa; ";

            // The caller gets the total first and the per-account values second, in the order the
            // two selects run.
            return query;
        }


        /// <summary>
        /// Returns one row with a stock value at a single inventory snapshot date, summed over
        /// every store. The date is the latest snapshot up to the current month when mes and ano
        /// are both at or after today's; otherwise it is the latest snapshot inside the requested
        /// month. The column named vendaTotal holds the sum of qtd times precocompra.
        /// </summary>
        public static string EscreveQueryBalanceteEstoque(string mes, string ano)
        {
            // When no snapshot exists for the month, @data is NULL, DATA = NULL matches no row,
            // and the CASE turns the empty SUM into 0. No DATEFORMAT is set because only MONTH,
            // YEAR and getdate comparisons are made. anoRanking and mesRanking echo the inputs as
            // text.
            string query = "Declare @ano varchar(4), @mes varchar(2), @loja varchar(2), @df datetime, @ultimoDiaDoMes varchar(5), @data datetime \n" +
 " set @ano = '" + EscapaAspas(ano) + "'; \n" +
 " set @mes = '" + EscapaAspas(mes) + "'; \n" +
 "  if (@mes>=month(getdate()) and @ano >= year(getdate())) \n" +
 "  set @data=(select top 1 data from tbInventarioEstoque  WHERE (year(data) < year(getdate()) or (year(data) = year(getdate()) and month(data) <=month(getdate()))) order by data desc) \n" +
 " else \n" +
 "   set @data=(select top 1 data from tbInventarioEstoque where  MONTH(data) = @mes and YEAR(data) = @ano order by data desc) \n" +
 " select @ano as anoRanking, \n" +
 "  @mes as mesRanking, \n" +
 "  (CASE WHEN sum(qtd*precocompra) is null then 0 else sum(qtd * precocompra) END) as vendaTotal \n" +
 "  from tbInventarioEstoque \n" +
 "  where DATA = @data ";

            return query;
        }

        public static string EscreveQueryBalanceteReceber(string mes, string ano)
        {
            // Only instalments with Status 0 and due on or before month end, in any year, are
            // counted. saldo = Valor - Desconto + TotJuros + Protesto - vlrpag -
            // Vlrpag2. For example, 100 - 5 + 2 + 0 - 30 - 0 gives 67. With no rows, ISNULL
            // returns 0.
            string query = "set dateformat dmy\n" +
            " declare @mes varchar(2), @ano varchar(4), @loja varchar(2), @df datetime, @ultimoDiaDoMes varchar(5);\n" +
 "set @ano = '" + EscapaAspas(ano) + "'; \n" +
 "set @mes = '" + EscapaAspas(mes) + "'; \n" +
 " set @ultimoDiaDoMes = (SELECT DAY(DATEADD(dd, -1, DATEADD(mm, DATEDIFF(mm, 0, '15-' + @mes + '-' + @ano) + 1, 0))) as ultimoDia) \n" +
 " set @df = @ultimoDiaDoMes + '-' + @mes + '-' + @ano;\n" +
 " select @ano as anoRanking,\n" +
 " @mes as mesRanking,\n" +
 " round (isnull(sum(cf.Valor-cf.Desconto+(cf.TotJuros+cf.Protesto)-(cf.vlrpag+cf.Vlrpag2)),0),2)  as saldo\n" +
 " from tbcontas00 cp\n" +
 " Left Outer join tbcontas01 cf on(cp.idxcr0 = cf.idxcr0)  where cf.Venc <= @df  and(cf.Status = 0)";

            return query;
        }

        /// <summary>
        /// Returns one row with anoRanking, mesRanking and Saldo, the open balance of payable bills
        /// with Status 0 due on or before the month's last day. Saldo sums (Vlrtit + Vlrjur +
        /// Vlrcar) - (Vlrdes + Vlrpag + Vlrpag2): for example, 500 + 10 + 5 - (20 + 100 + 0) gives
        /// 395. No matching rows gives NULL, which the CASE turns into 0. A row with a NULL in any
        /// of those columns yields NULL, and SUM skips it.
        /// </summary>
        public static string EscreveQueryBalancetePagar(string mes, string ano)
        {
            // Each line starting with -- is a T-SQL comment that runs to the next newline, so it
            // must keep its \n; without it, the statement that follows would be commented out too.
            // The final -- line is the last text in the string, so nothing after it is hidden. The
            // month end uses the same day-15 anchor as the other DMY scripts.
            string query = "set dateformat DMY \n" +
"Declare @ano varchar(4), @mes varchar(2), @loja varchar(2), @df datetime, @ultimoDiaDoMes varchar(5); \n" +
"             set @ano = '" + EscapaAspas(ano) + "'; \n" +
"             set @mes = '" + EscapaAspas(mes) + "'; \n" +
"            --set @loja = '01'; \n" +
"            set @ultimoDiaDoMes = (SELECT DAY(DATEADD(dd, -1, DATEADD(mm, DATEDIFF(mm, 0, '15-' + @mes + '-' + @ano) + 1, 0))) as ultimoDia); \n" +
"            set @df = @ultimoDiaDoMes + '-' + @mes + '-' + @ano; \n" +
"    select @ano as anoRanking,  \n" +
"    @mes as mesRanking, \n" +
"    --@loja as lojaRanking, \n" +
"    (case when sum((Vlrtit+Vlrjur + Vlrcar)-(Vlrdes + Vlrpag + Vlrpag2)) is null then 0 else sum((Vlrtit + Vlrjur + Vlrcar) - (Vlrdes + Vlrpag + Vlrpag2)) END) as Saldo \n" +
"from duppag \n" +
"Where dtaVct <= @df \n" +
"       and Status = 0 \n" +
"       --and Codemp Like '00' + @loja";

            return query;
        }

        /// <summary>
        /// Lists every row of Empresas with columns renamed to lowercase aliases. ruaempresa,
        /// celular1empresa, celular2empresa and whatsappempresa are constant empty strings, so the
        /// result always carries those columns whatever Empresas holds.
        /// </summary>
        public static string EscreveQueryEmpresas()
        {
            string query = "SELECT CODEMP as idempresa,RAZSOC as razaosocialempresa,CODCGC as cnpjempresa ,ENDCOM as enderecoempresa, \n" +
 "BAIRRO as bairroempresa ,NOMFAN as nmfantasiaempresa,FONE01 as telefone1empresa,FONE02 as telefone2empresa, \n" +
 "COMPLEMENTO as complementoempresa,EMAIL as emailempresa ,NUMERO as numeroempresa ,idEstado as idestadoempresa, \n" +
 "idCidade as idcidadeempresa ,Apelido as apelidoempresa,'' as ruaempresa, '' as celular1empresa, \n" +
 "'' as celular2empresa, '' as whatsappempresa   FROM Empresas";

            return query;
        }

        /// <summary>
        /// Inserts a scheduling row when no aliasatividade ends in OMNISYNC; otherwise it updates
        /// every row that LIKE '%OMNISYNC' matches. YMD is set, so date fields must render as
        /// year-month-day text. idorigem, UsuarioIns and tbVendas are fixed literals on both paths.
        /// A null field reaches the SQL as the empty literal '', because EscapaAspas returns null
        /// and concatenation adds nothing.
        /// </summary>
        public static string EscreveUpdateInsertAgendamento(ConfiguracaoAgendamento novaConfig)
        {
            // dataagd and ProximaAtividade both receive dataFim. periodicidade is pasted without
            // quotes or escaping, so it must render as a number. On insert and on update,
            // iddestino takes empresaEscolhida.
            string query = "SET DATEFORMAT YMD " +
            "\nIF NOT EXISTS(SELECT * FROM agendamento WHERE aliasatividade like '%OMNISYNC') \n" +
            "    INSERT INTO Agendamento(aliasatividade, dataagd, dataFim, dataInicio, DataIns, idorigem, iddestino, UsuarioIns, tbVendas,\n" +
            "    DiasInc, ProximaAtividade, SegRec, TerRec, QuaRec, QuiRec, SexRec, SabRec, DomRec) \n" +
            "    VALUES('" + EscapaAspas(novaConfig.aliasatividade) + "','" + EscapaAspas(novaConfig.dataFim) + "','" + EscapaAspas(novaConfig.dataFim) + "',\n" +
            "    '" + EscapaAspas(novaConfig.dataInicio) + "','" + EscapaAspas(novaConfig.dataInsercaoUpdate) + "', 'XXXX', '" + EscapaAspas(novaConfig.empresaEscolhida) + "', 'RenveTia', '1'," + novaConfig.periodicidade + ",\n" +
            "    '" + EscapaAspas(novaConfig.dataFim) + "','" + EscapaAspas(novaConfig.segundaFeira) + "','" + EscapaAspas(novaConfig.tercaFeira) + "',\n" +
            "    '" + EscapaAspas(novaConfig.quartaFeira) + "','" + EscapaAspas(novaConfig.quintaFeira) + "','" + EscapaAspas(novaConfig.sextaFeira) + "',\n" +
            "    '" + EscapaAspas(novaConfig.sabado) + "','" + EscapaAspas(novaConfig.domingo) + "'); " +
            "\nELSE " +
            "\n    UPDATE agendamento set dataagd = '" + EscapaAspas(novaConfig.dataFim) + "', dataFim = '" + EscapaAspas(novaConfig.dataFim) + "', \n" +
            "    dataInicio = '" + EscapaAspas(novaConfig.dataInicio) + "', DataIns = '" + EscapaAspas(novaConfig.dataInsercaoUpdate) + "', \n" +
            "    DiasInc = " + novaConfig.periodicidade + " , ProximaAtividade = '" + EscapaAspas(novaConfig.dataFim) + "', \n" +
            "    SegRec = '" + EscapaAspas(novaConfig.segundaFeira) + "' ,TerRec = '" + EscapaAspas(novaConfig.tercaFeira) + "', \n" +
            "    QuaRec = '" + EscapaAspas(novaConfig.quartaFeira) + "' , QuiRec = '" + EscapaAspas(novaConfig.quintaFeira) + "',  \n" +
            "    SexRec = '" + EscapaAspas(novaConfig.sextaFeira) + "', SabRec = '" + EscapaAspas(novaConfig.sabado) + "', \n" +
            "    DomRec = '" + EscapaAspas(novaConfig.domingo) + "', \n" +
            "    aliasatividade = '" + EscapaAspas(novaConfig.aliasatividade) + "',\n" +
            "    idorigem = 'XXXX',\n" +
            "    iddestino = '" + EscapaAspas(novaConfig.empresaEscolhida) + "',\n" +
            "    UsuarioIns = 'RenveTia', \n    tbVendas = '1'\n    where aliasatividade like '%OMNISYNC'";

            // The update assigns every column the insert lists, so a column added to the insert
            // also needs an assignment here for the update path to keep it current.
            return query;
        }

        /// <summary>
        /// Reads back the OMNISYNC rows with the columns EscreveUpdateInsertAgendamento writes,
        /// except ProximaAtividade, idorigem, UsuarioIns and tbVendas. More than one row returns if
        /// several aliases end in OMNISYNC.
        /// </summary>
        public static string EscreveSelectAgendamento()
        {
            string query = "SELECT aliasatividade, dataagd, dataInicio, dataFim, \n" +
            "iddestino, DataIns, DiasInc, SegRec, TerRec, QuaRec, \n" +
            "QuiRec, SexRec, SabRec, DomRec from agendamento \n" +
            "where aliasatividade like '%OMNISYNC';";
            return query;
        }

        /// <summary>
        /// Looks up IdCentralMovDados for the computer running this process, keyed by
        /// Environment.MachineName. ISNULL turns a NULL column into '', while a machine with no row
        /// gives an empty result set, so the value can be missing in two different shapes.
        /// </summary>
        public static string EscreveQueryVerificaCentralLoja()
        {
            // The row matches only when computador holds the name exactly as the operating system
            // reports it, subject to the column's collation for letter case.
            string query = "select ISNULL(IdCentralMovDados,'') as IdCentralMovDados from tbParametroSistema where computador = " + 
                "'" + System.Environment.MachineName + "'";
            return query;
        }

        /// <summary>
        /// Returns one data-preparation statement chosen by i from 0 to 47; any other i matches no
        /// case and returns the empty string. Only case 17 reads the four period arguments. The
        /// statements backfill tipoVenda, reffab, codlin, codfab, codmar, codseg, codgrp, costs and
        /// counts that the report scripts here filter or group on. Most touch only rows whose
        /// target is still NULL, empty or zero, so rerunning them leaves filled rows alone. Cases
        /// 15 and 17 recompute every row they match.
        /// </summary>
        public static string EscreveUpdatesPreparaBanco(int i, string anoInicial, string anoFinal, string mesInicial, string mesFinal)
        {
            // This empty default is what an index outside 0 to 47 returns.
            string query = "";

            // Index order matters where one statement narrows what a later one finds, as with 2
            // before 3, and 4 and 5 before 6 and 7.
            switch (i)
            {
                case 0:
                    // AND binds tighter than OR, so every note with a NULL idEstoque is set
                    // whatever its status, while an empty idEstoque is set only on status 3. The
                    // value gets a '00' prefix, so codloj '01' becomes '0001'.
                    query = "update notven set idEstoque='00'+codloj where idEstoque is null or idEstoque='' and STATUS=3";
                    break;
                case 1:
                    // Left-pads idEstoque with zeros to four characters on status 3 notes: '12'
                    // becomes '0012', and '0001' stays as it is because its length is already 4.
                    // Running after case 0 also pads what that case wrote from a one-character
                    // codloj, turning '001' into '0001'.
                    query = "update notven set idEstoque = replicate('0', 4 - len(idEstoque)) + idEstoque where len(idEstoque)< 4 and STATUS = 3 ";
                    break;
                case 2:
                    // Marks an untyped status 1 item ATACADO when its sale price equals
                    // precovenda2 on the stock row for the same product and store. This must run
                    // before case 3, which sets VAREJO on every remaining untyped item with a
                    // stock row and would leave nothing here to mark.
                    query = "update iteven set tipoVenda='ATACADO' from iteven i, estoq e where i.CODPRD = e.Codprd and i.codloj = e.codloj and i.prcven = e.precovenda2 and i.status = 1 and i.TipoVenda is null ";
                    break;
                case 3:
                    // Sets VAREJO on the untyped status 1 items case 2 left, but only where a
                    // stock row exists for the product and store; items without one stay NULL
                    // until case 5.
                    query = "update iteven set tipoVenda='VAREJO' from iteven i, estoq e where i.CODPRD = e.Codprd and i.codloj = e.codloj and i.status = 1 and i.TipoVenda is null ";
                    break;
                case 4:
                    // Sets VAREJO on status 1 notes whose tipoVenda is still NULL; notes of other
                    // statuses are left for case 6.
                    query = "update notven set tipoVenda = 'VAREJO' where tipoVenda is null and status = 1 ";
                    break;
                case 5:
                    // The item-level counterpart of case 4, catching status 1 items that cases 2
                    // and 3 could not match to a stock row.
                    query = "update Iteven set tipoVenda = 'VAREJO' where tipoVenda is null and status = 1 ";
                    break;
                case 6:
                    // Turns any note tipoVenda still NULL after case 4 into the empty string,
                    // which covers notes of every status other than 1.
                    query = "update notven set tipoVenda = '' where tipoVenda is null ";
                    break;
                case 7:
                    // Does the same for items. The product ranking filters i.tipoVenda with LIKE
                    // '%%', which never matches NULL, so without this step status 2 and 3 items
                    // would drop out of its totals.
                    query = "update Iteven set tipoVenda = '' where tipoVenda is null ";
                    break;
                case 8:
                    // Replaces a NULL line reffab with ''. The product ranking builds nomlin + ' '
                    // + Reffab, and under the default CONCAT_NULL_YIELDS_NULL setting a NULL
                    // reference would make the whole description NULL.
                    query = "update linhas set reffab = '' where reffab is null ";
                    break;
                case 9:
                    // Turns NULL item references into ''; case 10 then reaches them through its
                    // empty-string test.
                    query = "update iteven set reffab = '' where reffab is null ";
                    break;
                case 10:
                    // Copies the model reference into items linked by Codmod whose reffab is NULL
                    // or empty. The inner join leaves items without a matching model unchanged.
                    query = "update i set REffab = m.Reffab from Iteven i inner join modelo m on i.Codmod = m.codmod where (i.REffab is null or i.REffab = '');";
                    break;
                case 11:
                    // Does the same for inventory snapshot rows, which the stock summary groups by
                    // reffab in its model branch; case 47 later fills what is still empty from
                    // prodto.
                    query = "update t set REffab = m.Reffab from tbInventarioEstoque t inner join modelo m on t.Codmod = m.codmod where (t.REffab is null or t.REffab = '')   ";
                    break;
                case 12:
                    // Sets the item count on notes where it is 0 by counting non-NULL codprd in
                    // iteven rows with the same number, store, status and date. A note that has no
                    // items gets 0 again, so it is revisited on every run without change.
                    query = "update notven set qtdite = (select count(codprd) from iteven where numnfi = n.numnfi and codloj = n.codloj and status = n.status and dtasai = n.dtanfi) from notven n where n.qtdite = 0 ";
                    break;
                case 13:
                    // Derives an item's supplier code through its line's brand, taking
                    // marcas.Codforn. The inner joins leave items unchanged when their codlin is
                    // empty or the line or brand does not resolve. Case 25 later tries those again
                    // by way of prodto.
                    query = "update i set codfab = m.Codforn from iteven i inner join linhas l on i.codlin = l.codlin inner join marcas m on m.codmar = l.codmar where i.codfab is null or i.codfab = '' ";
                    break;
                case 14:
                    // Fills a zero item cost with the PrecoCompra of the stock row for the same
                    // product and store, so Compra and DevCompra in the product ranking do not
                    // read 0 for those items.
                    query = "update iteven set Prccus = e.PrecoCompra from Iteven i inner join estoq e on (i.Codprd = e.Codprd and i.Codloj = e.Codloj) where i.prccus = 0 ";
                    break;
                case 15:
                    // Spreads a note's discount over its exit items in proportion to price:
                    // DescItem = Prcven * DESCON / VLRTAB * Quanti, so Prcven 50, Quanti 2, DESCON
                    // 20 and VLRTAB 200 give 10. On exchange notes the value of entry items is
                    // taken off DESCON first; with vlrTroca 10 the same item gets 50 * 10 / 200 *
                    // 2 = 5. The DESCON > 0 and VLRTAB > 0 tests keep the divisor from being zero.
                    // The derived table also groups by status, so each item meets only its own
                    // note's exchange total.
                    query = "update iteven set DescItem = CASE n.TROCA WHEN 0 THEN(Prcven * (n.DESCON / n.VLRTAB)) * Quanti " +
                     " ELSE(Prcven * ((n.DESCON - itevenTroca.vlrTroca) / n.VLRTAB)) * Quanti " +
                     " End from iteven i inner join notven n on(i.NUMNFI = n.NUMNFI and i.CODLOJ = n.CODLOJ and i.DTASAI = n.DTANFI and i.Status = n.STATUS) " +
                     "inner join(select sum(case when entsai = 'E' then itetroca.precototal else 0 end) as vlrTroca,      " +
                     " itetroca.numnfi,      " +
                     " itetroca.dtasai,      " +
                     " itetroca.codloj,      " +
                     " itetroca.status      " +
                     " from iteven itetroca      " +
                     " group by itetroca.numnfi,itetroca.dtasai,itetroca.codloj,itetroca.status) iteventroca      " +
                     " on(i.NUMNFI= iteventroca.NUMNFI and i.CODLOJ= iteventroca.CODLOJ and i.DTASAI= iteventroca.DTASAI and i.Status= iteventroca.STATUS) " +
                     "where n.DESCON> 0 and n.STATUS = 1 and n.VLRTAB > 0 and i.entsai = 'S' ";
                    break;
                case 16:
                    // Copies a note's client code to its items when the note has one (Codcli > ''
                    // excludes both NULL and empty) and the item has none. The product ranking's
                    // QtdTE reads i.CODCLI.
                    query = "update iteven set codcli = n.Codcli from Iteven i inner join notven n on (i.NUMNFI = n.NUMNFI and i.CODLOJ = n.CODLOJ and i.DTASAI = n.DTANFI and i.Status = n.STATUS) "
                        + "where(n.Codcli > '') and(i.CODCLI is null or i.CODCLI = '') ";
                    break;
                // The signature takes both years before both months, so positional callers must
                // pass anoInicial, anoFinal, mesInicial and mesFinal in that order.
                case 17:
                    // The only statement built from the arguments. @DI is the first day of
                    // mesInicial/anoInicial and @DF the last day of mesFinal/anoFinal, using the
                    // day-15 anchor under DMY, so '03' 2023 to '05' 2023 gives 1-03-2023 to
                    // 31-05-2023. If any item in that range has a codprd missing from prodto,
                    // every item in the range whose codigopadrao equals a prodto Cod_Produto takes
                    // that product's codprd, including items whose code was already present.
                    query = "SET DATEFORMAT DMY \n" +
                            "\n" +
                            "Declare @DI Datetime, @DF Datetime, @primeiroDiaDoMes varchar(5),  \n" +
                            "@ultimoDiaDoMes varchar(5); \n" +
                            "set @primeiroDiaDoMes = (SELECT DAY(DATEADD(mm, DATEDIFF(mm, 0, '15-' + '" + EscapaAspas(mesInicial) + "' + '-' + '" + EscapaAspas(anoInicial) + "'), 0)) as primeiroDia); \n" +
                            "set @ultimoDiaDoMes = (SELECT DAY(DATEADD(dd, -1, DATEADD(mm, DATEDIFF(mm, 0, '15-' + '" + EscapaAspas(mesFinal) + "' + '-' + '" + EscapaAspas(anoFinal) + "') + 1, 0))) as ultimoDia); \n" +
                            "set @DI = @primeiroDiaDoMes + '-' + '" + EscapaAspas(mesInicial) + "' + '-' + '" + EscapaAspas(anoInicial) + "'; \n" +
                            "set @DF = @ultimoDiaDoMes + '-' + '" + EscapaAspas(mesFinal) + "' + '-' + '" + EscapaAspas(anoFinal) + "'; If(select count(codprd) from iteven where dtasai between @DI and @DF and codprd not in (select codprd from prodto))> 0 Begin " +
                            "   update Iteven set codprd = p.codprd from prodto p, Iteven i where i.dtasai between @DI and @DF and  p.Cod_Produto = i.codigopadrao End ";
                    break;
                case 18:
                    // Cases 18 to 21 fill a missing line code from prodto in tbFiscalEstoque,
                    // tbInventario02, Estoq and Iteven. The left join sets NULL on a row whose
                    // product is not in prodto, so an empty code becomes NULL and is tried again
                    // on later runs. The leading -- lines are T-SQL comments ended by \n, and the
                    // update follows on one line, so removing that newline would comment it out.
                    query = "-- 5 Inserir Movimentação de Produtos \n" +
                "--Agrupar por Produto \n" +
                "update tbFiscalEstoque " +
                "set codlin = p.Codlin " +
                "from tbFiscalEstoque e " +
                "left outer join prodto p on(e.codprd = p.codprd) " +
                "where e.codlin is null or e.codlin = '' ";
                    break;
                case 19:
                    // The same line fill for physical inventory rows, which the product ranking
                    // reads by codlin in Qtdinv.
                    query = "update tbInventario02 " +
                "set codlin = p.Codlin " +
                "from tbInventario02 e " +
                "left outer join prodto p on(e.codprd = p.codprd) " +
                "where e.codlin is null or e.codlin = '' ";
                    break;
                case 20:
                    // The same line fill for current stock rows, which the product ranking reads
                    // by codlin in Qtdest.
                    query = "update Estoq " +
                "set codlin = p.codlin " +
                "from Estoq e " +
                "left outer join prodto p on(e.codprd = p.codprd) " +
                "where e.codlin is null or e.codlin = '' ";
                    break;
                case 21:
                    // The same line fill for items. Case 13 runs earlier in index order and could
                    // not reach items whose codlin was still empty; cases 25 and 29 cover codfab
                    // and codmar for them afterwards.
                    query = "update Iteven " +
                "set codlin = p.Codlin " +
                "from Iteven e " +
                "left outer join prodto p on(e.codprd = p.codprd) " +
                "where e.codlin is null or e.codlin = '' ";
                    break;
                case 22:
                    // Cases 22 to 25 set the supplier code by walking product, line and brand and
                    // taking marcas.Codforn. A broken link anywhere in that chain yields NULL
                    // through the left joins.
                    query = "-- Agrupar por Fabricante \n" +
                "update tbFiscalEstoque " +
                "set codfab = r.Codforn " +
                "from tbFiscalEstoque e " +
                "left outer join prodto p on(e.codprd = p.codprd) " +
                "left outer join linhas l on(l.codlin= p.codlin) " +
                "left outer join marcas r on(l.Codmar= r.Codmar) " +
                "where codfab is null or codfab = '' ";
                    break;
                case 23:
                    // The same supplier fill for physical inventory rows.
                    query = "update tbInventario02 " +
                "set codfab = r.Codforn " +
                "from tbInventario02 e " +
                "left outer join prodto p on(e.codprd = p.codprd) " +
                "left outer join linhas l on(l.codlin= p.codlin) " +
                "left outer join marcas r on(l.Codmar= r.Codmar) " +
                "where e.codfab is null or e.codfab = '' ";
                    break;
                case 24:
                    // The same supplier fill for current stock rows.
                    query = "update Estoq " +
                "set codfab = r.Codforn " +
                "from Estoq e " +
                "left outer join prodto p on(e.codprd = p.codprd) " +
                "left outer join linhas l on(l.codlin= p.codlin) " +
                "left outer join marcas r on(l.Codmar= r.Codmar) " +
                "where e.codfab is null or e.codfab = '' ";
                    break;
                case 25:
                    // The same supplier fill for items; these are the items case 13 could not
                    // reach through their own codlin.
                    query = "update Iteven " +
                "set codfab = r.Codforn " +
                "from Iteven e " +
                "left outer join prodto p on(e.codprd = p.codprd) " +
                "left outer join linhas l on(l.codlin= p.codlin) " +
                "left outer join marcas r on(l.Codmar= r.Codmar) " +
                "where codfab is null or codfab = '' ";
                    break;
                case 26:
                    // Cases 26 to 29 copy the brand code by way of product and line, read from
                    // marcas, so a line that points to a brand missing from marcas gets NULL.
                    query = "-- Agrupar por Marca \n" +
                "update tbFiscalEstoque " +
                "set codmar = r.Codmar " +
                "from tbFiscalEstoque e " +
                "left outer join prodto p on(e.codprd = p.codprd) " +
                "left outer join linhas l on(l.codlin= p.codlin) " +
                "left outer join marcas r on(l.Codmar= r.Codmar) " +
                "where e.codmar is null or e.codmar = '' ";
                    break;
                case 27:
                    // The same brand fill for physical inventory rows.
                    query = "update tbInventario02 " +
                "set codmar = r.Codmar " +
                "from tbInventario02 e " +
                "left outer join prodto p on(e.codprd = p.codprd) " +
                "left outer join linhas l on(l.codlin= p.codlin) " +
                "left outer join marcas r on(l.Codmar= r.Codmar) " +
                "where e.codmar is null or e.codmar = '' ";
                    break;
                case 28:
                    // The same brand fill for current stock rows.
                    query = "update Estoq " +
                "set codmar = r.Codmar " +
                "from Estoq e " +
                "left outer join prodto p on(e.codprd = p.codprd) " +
                "left outer join linhas l on(l.codlin= p.codlin) " +
                "left outer join marcas r on(l.Codmar= r.Codmar) " +
                "where e.codmar is null or e.codmar = '' ";
                    break;
                case 29:
                    // The same brand fill for items, which the product ranking's brand branch
                    // filters by i.codmar.
                    query = "update Iteven " +
                "set codmar = r.Codmar " +
                "from Iteven e " +
                "left outer join prodto p on(e.codprd = p.codprd) " +
                "left outer join linhas l on(l.codlin= p.codlin) " +
                "left outer join marcas r on(l.Codmar= r.Codmar) " +
                "where e.codmar is null or e.codmar = '' ";
                    break;
                case 30:
                    // Cases 30 to 33 take the segment code through the line's Codseg as found in
                    // segmento, so an unmatched segment yields NULL.
                    query = "-- Agrupar por Departamento \n" +
                "update tbFiscalEstoque " +
                "set codseg = s.Codseg " +
                "from tbFiscalEstoque e " +
                "left outer join prodto p on(e.codprd = p.codprd) " +
                "left outer join linhas l on(l.codlin= p.codlin) " +
                "left outer join segmento s on(l.Codseg= s.Codseg) " +
                "where e.codseg is null or e.codseg = '' ";
                    break;
                case 31:
                    // The same segment fill for physical inventory rows.
                    query = "update tbInventario02 " +
                "set codseg = s.Codseg " +
                "from tbInventario02 e " +
                "left outer join prodto p on(e.codprd = p.codprd) " +
                "left outer join linhas l on(l.codlin= p.codlin) " +
                "left outer join segmento s on(l.Codseg= s.Codseg) " +
                "where e.codseg is null or e.codseg = '' ";
                    break;
                case 32:
                    // The same segment fill for current stock rows.
                    query = "update Estoq " +
                "set codseg = s.Codseg " +
                "from Estoq e " +
                "left outer join prodto p on(e.codprd = p.codprd) " +
                "left outer join linhas l on(l.codlin= p.codlin) " +
                "left outer join segmento s on(l.Codseg= s.Codseg) " +
                "where e.codseg is null or e.codseg = '' ";
                    break;
                case 33:
                    // The same segment fill for items, read by the product ranking's segment
                    // branch.
                    query = "update Iteven " +
                "set codseg = s.Codseg " +
                "from Iteven e " +
                "left outer join prodto p on(e.codprd = p.codprd) " +
                "left outer join linhas l on(l.codlin= p.codlin) " +
                "left outer join segmento s on(l.Codseg= s.Codseg) " +
                "where e.codseg is null or e.codseg = '' ";
                    break;
                case 34:
                    // Cases 34 to 37 take the group code through the line's Codgrp as found in
                    // grupos, so an unmatched group yields NULL.
                    query = "-- Agrupar por Setor \n" +
                "update tbFiscalEstoque " +
                "set codgrp = g.Codgrp " +
                "from tbFiscalEstoque e " +
                "left outer join prodto p on(e.codprd = p.codprd) " +
                "left outer join linhas l on(l.codlin= p.codlin) " +
                "left outer join grupos g on(l.Codgrp= g.Codgrp) " +
                "where e.codgrp is null or e.codgrp = '' ";
                    break;
                case 35:
                    // The same group fill for physical inventory rows.
                    query = "update tbInventario02 " +
                "set codgrp = g.Codgrp " +
                "from tbInventario02 e " +
                "left outer join prodto p on(e.codprd = p.codprd) " +
                "left outer join linhas l on(l.codlin= p.codlin) " +
                "left outer join grupos g on(l.Codgrp= g.Codgrp) " +
                "where e.codgrp is null or e.codgrp = '' ";
                    break;
                case 36:
                    // The same group fill for current stock rows.
                    query = "update Estoq " +
                "set codgrp = g.Codgrp " +
                "from Estoq e " +
                "left outer join prodto p on(e.codprd = p.codprd) " +
                "left outer join linhas l on(l.codlin= p.codlin) " +
                "left outer join grupos g on(l.Codgrp= g.Codgrp) " +
                "where e.codgrp is null or e.codgrp = '' ";
                    break;
                case 37:
                    // The same group fill for items, read by the product ranking's group branch.
                    query = "update Iteven " +
                "set codgrp = g.Codgrp " +
                "from Iteven e " +
                "left outer join prodto p on(e.codprd = p.codprd) " +
                "left outer join linhas l on(l.codlin= p.codlin) " +
                "left outer join grupos g on(l.Codgrp= g.Codgrp) " +
                "where e.codgrp is null or e.codgrp = '' ";
                    break;
                case 38:
                    // Cases 38 to 41 copy reffab straight from the product row, with no line or
                    // model lookup.
                    query = "-- Agrupar por Modelo \n" +
                "update tbFiscalEstoque " +
                "set reffab = p.reffab " +
                "from tbFiscalEstoque e " +
                "left outer join prodto p on(e.codprd = p.codprd) " +
                "where e.reffab is null or e.reffab = '' ";
                    break;
                case 39:
                    // The same reference fill for physical inventory rows.
                    query = "update tbInventario02 " +
                "set reffab = p.reffab " +
                "from tbInventario02 e " +
                "left outer join prodto p on(e.codprd = p.codprd) " +
                "where e.reffab is null or e.reffab = '' ";
                    break;
                case 40:
                    // The same reference fill for current stock rows.
                    query = "update Estoq " +
                "set reffab = p.reffab " +
                "from Estoq e " +
                "left outer join prodto p on(e.codprd = p.codprd) " +
                "where e.reffab is null or e.reffab = '' ";
                    break;
                case 41:
                    // The same reference fill for items. It catches rows that cases 9 and 10 left
                    // empty because no model matched their Codmod.
                    query = "update Iteven " +
                "set reffab = p.reffab " +
                "from Iteven e " +
                "left outer join prodto p on(e.codprd = p.codprd) " +
                "where e.reffab is null or e.reffab = '' ";
                    break;
                case 42:
                    // Cases 42 to 47 repeat the line, supplier, brand, segment, group and
                    // reference fills for tbInventarioEstoque, the snapshot table the stock
                    // summary groups and the product ranking reads for Qtdini.
                    query = "update tbInventarioEstoque set codlin = p.Codlin " +
                "from tbInventarioEstoque e left outer join prodto p on(e.codprd = p.codprd) " +
                "where e.codlin is null or e.codlin = ''";
                    break;
                case 43:
                    // The supplier fill for snapshot rows, walking product, line and brand as in
                    // cases 22 to 25.
                    query = "update tbInventarioEstoque set codfab=r.Codforn " +
                "from tbInventarioEstoque e left outer join prodto p on(e.codprd = p.codprd) " +
                "left outer join linhas l on(l.codlin= p.codlin) " +
                "left outer join marcas r on(l.Codmar= r.Codmar) " +
                "where e.codfab is null or e.codfab = ''";
                    break;
                case 44:
                    // The brand fill for snapshot rows, read by the stock summary's brand branch.
                    query = "update tbInventarioEstoque set codmar=r.Codmar " +
                "from tbInventarioEstoque e left outer join prodto p on(e.codprd = p.codprd) " +
                "left outer join linhas l on(l.codlin= p.codlin) " +
                "left outer join marcas r on(l.Codmar= r.Codmar) " +
                "where e.codmar is null or e.codmar = ''";
                    break;
                case 45:
                    // The segment fill for snapshot rows, read by the stock summary's segment
                    // branch.
                    query = "update tbInventarioEstoque set codseg=s.Codseg " +
                "from tbInventarioEstoque e left outer join prodto p on(e.codprd = p.codprd) " +
                "left outer join linhas l on(l.codlin= p.codlin) " +
                "left outer join segmento s on(l.Codseg= s.Codseg) " +
                "where e.codseg is null or e.codseg = ''";
                    break;
                case 46:
                    // The group fill for snapshot rows, read by the stock summary's group branch.
                    query = "update tbInventarioEstoque set codgrp=g.Codgrp " +
                "from tbInventarioEstoque e left outer join prodto p on(e.codprd = p.codprd) " +
                "left outer join linhas l on(l.codlin= p.codlin) " +
                "left outer join grupos g on(l.Codgrp= g.Codgrp) " +
                "where e.codgrp is null or e.codgrp = ''";
                    break;
                case 47:
                    // The reference fill for snapshot rows from prodto. It catches rows that case
                    // 11 could not resolve through modelo.
                    query = "update tbInventarioEstoque set reffab=p.reffab " +
                "from tbInventarioEstoque e left outer join prodto p on(e.codprd = p.codprd) " +
                "where e.reffab is null or e.reffab = ''";
                    break;
            }

            // Returns the chosen statement, or the empty string for an index that no case names,
            // which a caller can test to recognise the end of the series.
            return query;
        }
    }




}
