-- Tables of the licence and device module. The client licence and the registered devices live in
-- master; the error log lives in the ERP database that config.json names.
CREATE TABLE master.dbo.tbsystemregistrynew (
    idCliente varchar(50) NOT NULL,
    nomeCliente varchar(150),
    qtdEstacoes int,
    statusCliente varchar(10),
    perfilCliente varchar(50),
    dtValidade varchar(30),
    dtUltimaAtualizacao datetime
)

CREATE TABLE master.dbo.tbsystemregistrydispositivos (
    idDispositivo varchar(50),
    nomeDispositivo varchar(100),
    token varchar(100),
    statusDispositivo varchar(10),
    sincronizar bit
)

CREATE TABLE TBLOGERROR (
    System varchar(50),
    Date datetime,
    Message varchar(max)
)
