using System;
using System.Data.SqlClient;
using System.Linq;
using Inside.Service.Produtos.Locados.Infra.Commons;
using Inside.Service.Produtos.Locados.Infra.Models;
using Inside.Service.Produtos.Locados.Infra.Repositories;
using Xunit;

namespace Inside.Service.Produtos.Locados.Tests
{
    /// <summary>
    /// Runs against the SQL Server stand-in (stubs/sqlserver.py) with stubs/exemplo.sql, at the address in
    /// PRODUTOS_LOCADOS_SERVIDOR, as .ci/run starts it. The repositories' work is tested through App (AppTests);
    /// here, what no window reaches.
    /// </summary>
    public class RepositoriosTests
    {
        public static DadosConexao Conexao(string senha = "Locados@2024") =>
            new DadosConexao(Environment.GetEnvironmentVariable("PRODUTOS_LOCADOS_SERVIDOR"), "Locados", "sa", senha);

        [Fact]
        public void ObterConexao_AbreComOLoginCerto_ESenhaErradaLevantaSqlException()
        {
            using var conexao = ConnectionFactory.ObterConexao(Conexao());

            Assert.Equal(System.Data.ConnectionState.Open, conexao.State);
            Assert.Contains("Login failed for user 'sa'", Assert.Throws<SqlException>(() => ConnectionFactory.ObterConexao(Conexao("errada"))).Message);
        }

        [Fact]
        public void BuscarClienteDeOutraUnidade_EProdutoClienteComQuantidadeFracionada()
        {
            using var conexao = ConnectionFactory.ObterConexao(Conexao());
            var clientes = new ClienteRepository(conexao);
            clientes.BuscarCliente("", 1).Wait();

            Assert.Equal(new[] { 201, 202 }, clientes.BuscarCliente("", 2).Result.Select(c => c.CodCliente));
            Assert.Equal(1.5m, new ProdutoRepository(conexao).BuscarProdutoCliente(201, 20, "L").Result.Quantidade);
        }
    }
}
