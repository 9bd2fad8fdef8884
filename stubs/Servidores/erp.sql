-- Stand-in for the ERP's database (the host program's, not this project's): only the tables and
-- columns that TortadorSync's queries name, empty. Loaded through the SQL Server stand-in.
CREATE TABLE Empresas (CODEMP varchar(4), RAZSOC varchar(100), CODCGC varchar(20), ENDCOM varchar(100), BAIRRO varchar(50),
    NOMFAN varchar(100), FONE01 varchar(20), FONE02 varchar(20), COMPLEMENTO varchar(50), EMAIL varchar(100), NUMERO varchar(10),
    idEstado varchar(4), idCidade varchar(10), Apelido varchar(50))
CREATE TABLE tbParametroSistema (computador varchar(50), idEstoqueAcabado varchar(2), IdCentralMovDados varchar(4))
CREATE TABLE tbComputador (computador varchar(50), macAddress varchar(20), dtAlterar datetime)
CREATE TABLE agendamento (aliasatividade varchar(50), dataagd datetime, dataFim datetime, dataInicio datetime, DataIns datetime,
    idorigem varchar(4), iddestino varchar(4), UsuarioIns varchar(20), tbVendas varchar(1), DiasInc int, ProximaAtividade datetime,
    SegRec bit, TerRec bit, QuaRec bit, QuiRec bit, SexRec bit, SabRec bit, DomRec bit)
CREATE TABLE notven (NUMNFI int, CODLOJ varchar(2), DTANFI datetime, DataMov datetime, STATUS int, CUPOM bit, CANCELADO bit, TROCA bit,
    idEstoque varchar(4), tipoVenda varchar(20), CodCaixa varchar(5), Codcai varchar(5), Codven varchar(5), Codcli varchar(10),
    Horven varchar(5), VLRNFI money, VLRTAB money, DESCON money, Acrescimo money, qtdite int)
CREATE TABLE notven3 (NUMNFI int, DTANFI datetime, CODLOJ varchar(2), CODOPE varchar(4), vlrpag money, troco money)
CREATE TABLE operac (CODOPE varchar(4), CODTIP varchar(4))
CREATE TABLE tipcrd (CODTIP varchar(4), NOMTIP varchar(50))
CREATE TABLE iteven (NUMNFI int, DTASAI datetime, CODLOJ varchar(2), Status int, ENTSAI varchar(1), CODPRD varchar(14), codigopadrao varchar(20),
    Codmod varchar(10), reffab varchar(30), codlin varchar(6), codfab varchar(6), codmar varchar(6), codseg varchar(6), codgrp varchar(6),
    CODCLI varchar(10), tipoVenda varchar(20), quanti decimal(18,3), qtdped decimal(18,3), prccus money, prcven money, precototal money,
    DescItem money, vlrAcrescimoItem money)
CREATE TABLE tbFuncionarios (Codfun varchar(5), Nomabv varchar(30))
CREATE TABLE prodto (codprd varchar(14), Cod_Produto varchar(20), codlin varchar(6), reffab varchar(30))
CREATE TABLE Estoq (Codprd varchar(14), CODLOJ varchar(2), atual decimal(18,3), PrecoCompra money, precovenda2 money,
    codlin varchar(6), codfab varchar(6), codmar varchar(6), codseg varchar(6), codgrp varchar(6), reffab varchar(30))
CREATE TABLE Linhas (Codlin varchar(6), Nomlin varchar(60), Reffab varchar(30), Und varchar(4), Codmar varchar(6), Codseg varchar(6), Codgrp varchar(6))
CREATE TABLE fornecedor (Codforn varchar(6), Nomfan varchar(60))
CREATE TABLE marcas (Codmar varchar(6), Descri varchar(60), Codforn varchar(6))
CREATE TABLE Segmento (Codseg varchar(6), Nomseg varchar(60))
CREATE TABLE Grupos (Codgrp varchar(6), Desgrp varchar(60))
CREATE TABLE Modelo (Codmod varchar(10), Reffab varchar(30), Codlin varchar(6))
CREATE TABLE tbInventarioEstoque (Codloj varchar(2), Data datetime, codprd varchar(14), Codmod varchar(10), Reffab varchar(30), codlin varchar(6),
    codfab varchar(6), Codmar varchar(6), Codseg varchar(6), CODGRP varchar(6), QTD decimal(18,3), precocompra money, precovenda money)
CREATE TABLE tbInventario02 (CODEMP varchar(4), DTAINV datetime, STATUS int, codprd varchar(14), qtd decimal(18,3), qtd_sis decimal(18,3),
    codlin varchar(6), codfab varchar(6), codmar varchar(6), codseg varchar(6), codgrp varchar(6), reffab varchar(30))
CREATE TABLE tbFiscalEstoque (codprd varchar(14), codlin varchar(6), codfab varchar(6), codmar varchar(6), codseg varchar(6), codgrp varchar(6), reffab varchar(30))
CREATE TABLE tbCaixaEmpresa (CODCAIXA varchar(5), CaixaDinheiro bit)
CREATE TABLE TBMOVCAIXAEMPRESA (CODCAIXA varchar(5), NUMLAN int, Dtadoc datetime, VLRSALDOATUAL money, Estornado bit)
CREATE TABLE tbcontas00 (idxcr0 int)
CREATE TABLE tbcontas01 (idxcr0 int, Venc datetime, Status int, Valor money, Desconto money, TotJuros money, Protesto money, vlrpag money, Vlrpag2 money)
CREATE TABLE duppag (Codemp varchar(4), dtaVct datetime, Status int, Vlrtit money, Vlrjur money, Vlrcar money, Vlrdes money, Vlrpag money, Vlrpag2 money)
