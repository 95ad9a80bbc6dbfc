using System;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;
using Inside.Service.Produtos.Locados.Domain.Models;
using Inside.Service.Produtos.Locados.Infra.Commons;
using Inside.Service.Produtos.Locados.Infra.Contexts;
using Inside.Service.Produtos.Locados.Infra.Models;
using Xunit;

namespace Inside.Service.Produtos.Locados.Tests
{
    /// <summary>
    /// Runs against the SQL Server stand-in (stubs/sqlserver.py) with stubs/exemplo.sql, at the address in
    /// PRODUTOS_LOCADOS_SERVIDOR, as .ci/run starts it.
    /// </summary>
    public class RepositoriosTests
    {
        public static DadosConexao Conexao(string senha = "Locados@2024") =>
            new DadosConexao(Environment.GetEnvironmentVariable("PRODUTOS_LOCADOS_SERVIDOR"), "Locados", "sa", senha);

        private readonly ServiceContext _contexto = new(ConnectionFactory.ObterConexao(Conexao()));

        [Fact]
        public void ObterConexao_AbreComOLoginCerto_ESenhaErradaLevantaSqlException()
        {
            Assert.True(_contexto.IsConectado());
            Assert.Contains("Login failed for user 'sa'", Assert.Throws<SqlException>(() => ConnectionFactory.ObterConexao(Conexao("errada"))).Message);
        }

        [Fact]
        public async Task BuscarUnidades_EBuscarTodosProdutos_DaUnidadeESemUnidade()
        {
            var unidades = await _contexto.Clientes.BuscarUnidades();
            var produtos = await _contexto.Produtos.BuscarTodosProdutos(1);

            Assert.Equal(new[] { "[0001] Matriz", "[0002] Filial Norte" }, unidades.Select(u => u.Descricao));
            Assert.Equal(new[] { 10, 11, 30 }, produtos.Select(p => p.CodProduto).OrderBy(c => c));
        }

        [Fact]
        public async Task GravarAtualizarEliminar_LidosDeVoltaPorBuscarProdutosCliente()
        {
            var produto = new CorrigeLocadosModel { CodCliente = 103, CodProduto = 30, Quantidade = 2.5m, Data = new DateTime(2024, 5, 6), Responsável = "MARIA", Observação = "Sala", Modalidade = "E" };
            await _contexto.Produtos.GravarProdutoInstaladoCliente(produto);
            var gravado = Assert.Single(await _contexto.Produtos.BuscarProdutosCliente(103));
            Assert.Equal(("Galão 20 litros", 2.5m, new DateTime(2024, 5, 6), "Empréstimo", "Sala"), (gravado.Descricao, gravado.Quantidade, gravado.Data, gravado.Modalidade, gravado.Observação));

            produto.CodInterno = gravado.CodInterno;
            produto.Quantidade = 4;
            produto.Modalidade = "G";
            await _contexto.Produtos.AtualizarProdutoInstaladoCliente(produto);
            var atualizado = Assert.Single(await _contexto.Produtos.BuscarProdutosCliente(103));
            Assert.Equal((gravado.CodInterno, 4m, "Garantia"), (atualizado.CodInterno, atualizado.Quantidade, atualizado.Modalidade));

            await _contexto.Produtos.EliminarProdutoCliente(gravado.CodInterno);
            Assert.Empty(await _contexto.Produtos.BuscarProdutosCliente(103));
        }

        [Fact]
        public async Task BuscarUsuario_AtivoEInativo_EGravarLiberacaoEscreveSuaLinha()
        {
            var mensagem = "Liberação " + Guid.NewGuid();
            await _contexto.Usuarios.GravarLiberacaoUsuario("MARIA", mensagem, 2);
            using var contagem = new SqlCommand("Select Count(*) From Liberações Where Usuário = 'MARIA' And Unidade = 2 And Mensagem = @mensagem", _contexto.ObterConexao());
            contagem.Parameters.AddWithValue("@mensagem", mensagem);

            Assert.True((await _contexto.Usuarios.BuscarUsuario("MARIA")).Ativo);
            Assert.False((await _contexto.Usuarios.BuscarUsuario("JOAO")).Ativo);
            Assert.Equal(1L, contagem.ExecuteScalar());
        }
    }
}
