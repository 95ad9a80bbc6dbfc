-- Sample data for the SQL Server stand-in. MARIA's password is Abc123 (Senhasis holds Utils.Criptografar("Abc123", false)), ADMIN's Abc987.
INSERT INTO Unidades (CodUnidade, Unidade) VALUES (1, 'Matriz'), (2, 'Filial Norte');
INSERT INTO Clientes (CodCliente, Nome, Unidade) VALUES
    (101, 'Padaria Central', 1), (102, 'Mercado Bom Preço', 1), (103, 'Clínica Saúde', 1), (104, 'Escola Aprender', 1),
    (201, 'Hotel Serra Azul', 2), (202, 'Academia Forma', 2);
INSERT INTO Produtos (CodProduto, Descriçao, DescriçaoNF, CodUnidade) VALUES
    (10, 'Purificador de água', 'PURIFICADOR AGUA', 1), (11, 'Filtro de carvão', 'FILTRO CARVAO', 1),
    (20, 'Bebedouro industrial', 'BEBEDOURO IND', 2), (21, 'Refil de bebedouro', 'REFIL BEBEDOURO', 2),
    (30, 'Galão 20 litros', 'GALAO 20L', NULL);
INSERT INTO CorrigeLocados (CodCliente, CodProduto, Quantidade, Data, Responsável, Observações, Modalidade) VALUES
    (101, 10, 2, '2024-03-15', 'MARIA', 'Instalado na cozinha', 'L'),
    (103, 11, 1, '2024-06-01', 'MARIA', 'Troca semestral', 'G'),
    (104, 30, 6, '2024-08-20', 'MARIA', '', 'E'),
    (201, 20, 1.5, '2024-09-10', 'MARIA', 'No saguão', 'L'),
    (201, 21, 1, '2024-10-01', 'MARIA', 'Refil reserva', NULL);
INSERT INTO Senhas (Usuário, Senhasis, UsuárioInativo) VALUES ('MARIA', 'XyzHIJ', 0), ('JOAO', 'XyzHIJ', 1), ('ADMIN', 'XyzPON', 0);
