using System;
using System.Data.SqlClient;
using Inside.Service.Produtos.Locados.Infra.Commons;
using Inside.Service.Produtos.Locados.Infra.Models;
using Xunit;

namespace Inside.Service.Produtos.Locados.Tests
{
    /// <summary>
    /// Runs against the SQL Server stand-in (stubs/sqlserver.py) with stubs/exemplo.sql, at the address in
    /// PRODUTOS_LOCADOS_SERVIDOR, as .ci/run starts it. The repositories' work is tested through App (AppTests).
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
    }
}
