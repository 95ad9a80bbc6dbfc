-- The tables and columns that the repositories read and write, and dbo.fn_zeros (ClienteRepository.BuscarUnidades).
CREATE TABLE Unidades (
    CodUnidade INT NOT NULL PRIMARY KEY,
    Unidade NVARCHAR(100) NOT NULL
)
GO
CREATE TABLE Clientes (
    CodCliente INT NOT NULL PRIMARY KEY,
    Nome NVARCHAR(100) NOT NULL,
    Unidade INT NULL
)
GO
CREATE TABLE Produtos (
    CodProduto INT NOT NULL PRIMARY KEY,
    Descriçao NVARCHAR(100) NOT NULL,
    DescriçaoNF NVARCHAR(100) NULL,
    CodUnidade INT NULL
)
GO
CREATE TABLE CorrigeLocados (
    CodInterno INT IDENTITY(1,1) PRIMARY KEY,
    CodCliente INT NOT NULL,
    CodProduto INT NOT NULL,
    Quantidade DECIMAL(18, 2) NOT NULL,
    Data DATETIME NOT NULL,
    Responsável NVARCHAR(50) NULL,
    Observações NVARCHAR(500) NULL,
    Modalidade CHAR(1) NULL
)
GO
CREATE TABLE Senhas (
    Usuário NVARCHAR(50) NOT NULL PRIMARY KEY,
    Senhasis NVARCHAR(50) NULL,
    UsuárioInativo BIT NOT NULL DEFAULT 0
)
GO
CREATE TABLE Liberações (
    Usuário NVARCHAR(50) NULL,
    Data DATETIME NULL,
    Mensagem NVARCHAR(1000) NULL,
    Nível INT NULL,
    Ok BIT NULL,
    LiberadoPor NVARCHAR(50) NULL,
    Unidade INT NULL,
    DataLiberação DATETIME NULL
)
GO
CREATE FUNCTION dbo.fn_zeros (@numero NUMERIC(18, 0), @tamanho INT)
RETURNS VARCHAR(50)
AS
BEGIN
    RETURN ISNULL(REPLICATE('0', @tamanho - LEN(CAST(@numero AS VARCHAR(50)))), '') + CAST(@numero AS VARCHAR(50))
END
GO
