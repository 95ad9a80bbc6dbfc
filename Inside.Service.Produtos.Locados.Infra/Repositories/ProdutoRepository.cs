/*
 * Reads the product catalogue, and reads, inserts, updates and deletes per-client product records
 * in CorrigeLocados, over a connection it does not open or close. BuscarTodosProdutos caches the
 * product list per unit for up to 60 seconds; the other methods query every time. Each method does
 * its database work synchronously before returning a completed Task. BuscarProdutosCliente
 * converts the stored modality letter to its name through Utils, while BuscarProdutoCliente leaves
 * the letter as stored, so the Modalidade a caller receives depends on which method produced it.
 */
using Inside.Service.Produtos.Locados.Domain.Interfaces;
using Inside.Service.Produtos.Locados.Domain.Models;
using Inside.Service.Produtos.Locados.Infra.Commons;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;

namespace Inside.Service.Produtos.Locados.Infra.Repositories
{
    public class ProdutoRepository : IProdutoRepository
    {
        private readonly SqlConnection _conexao;
        /// <summary>
        /// Cached catalogue; it is valid together with _unidade and _ultimaBusca.
        /// </summary>
        private IEnumerable<ProdutoModel> _produtos;
        /// <summary>
        /// Starts at construction time, but the first call still loads because _produtos is null.
        /// </summary>
        private DateTime _ultimaBusca = DateTime.Now;
        private int _unidade;

        public ProdutoRepository(SqlConnection conexao)
        {
            _conexao = conexao;
        }

        /// <summary>
        /// Returns all records of one client regardless of unit, each with the product description
        /// looked up from Produtos; Top 1 keeps the subquery to one value if a product code
        /// repeats.
        /// </summary>
        public Task<IEnumerable<CorrigeLocadosModel>> BuscarProdutosCliente(int codCliente)
        {
            string query = @"
                Select 
                    *, 
                    (Select Top 1 P.Descriçao From Produtos P Where P.CodProduto = CorrigeLocados.CodProduto) Descricao 
                From 
                    CorrigeLocados
                Where
                    CodCliente = @codCliente";

            List<CorrigeLocadosModel> produtos = new();
            using SqlCommand command = new SqlCommand(query, _conexao);
            command.Parameters.AddWithValue("@codCliente", codCliente);
            using DataTable resultado = new DataTable();

            resultado.Load(command.ExecuteReader());

            if (resultado.Rows.Count > 0)
            {
                foreach (DataRow row in resultado.Rows)
                {
                    CorrigeLocadosModel produto = new()
                    {
                        CodInterno = int.Parse(row["CodInterno"]?.ToString() ?? "0"),
                        CodCliente = int.Parse(row["CodCliente"]?.ToString() ?? "0"),
                        CodProduto = int.Parse(row["CodProduto"]?.ToString() ?? "0"),
                        Descricao = row["Descricao"]?.ToString() ?? "",
                        Quantidade = decimal.Parse(row["Quantidade"]?.ToString() ?? "0"),
                        Data = DateTime.Parse(row["Data"]?.ToString() ?? ""),
                        Responsável = row["Responsável"]?.ToString() ?? string.Empty,
                        Observação = row["Observações"]?.ToString() ?? string.Empty,
                        Modalidade = Utils.ObterTipoModalidade((row["Modalidade"] as string ?? "V")[0])
                    };

                    produtos.Add(produto);
                }
            }

            return Task.FromResult(produtos.AsEnumerable());
        }

        public Task<IEnumerable<ProdutoModel>> BuscarTodosProdutos(int unidade)
        {
            // Reloads when nothing is cached, when the unit changed, or when more than 60 seconds
            // have passed since the last load. For the same unit, a call 61 seconds after a load
            // queries again, while a call after 30 seconds gets the cached list.
            if (_produtos == null || unidade != _unidade || DateTime.Now.Subtract(_ultimaBusca).TotalSeconds > 60)
            {
                // Products with no unit (NULL or 0) are shared by all units and are returned
                // together with the requested unit's own products.
                string query = @"
                    Select 
                        CodProduto, 
                        Descriçao,
                        DescriçaoNF, 
                        ISNULL(CodUnidade, 0) CodUnidade 
                    From 
                        Produtos 
                    Where 
                        ISNULL(CodUnidade, 0) In (0, @unidade)";

                List<ProdutoModel> produtos = new();
                using SqlCommand command = new SqlCommand(query, _conexao);
                command.Parameters.AddWithValue("@unidade", unidade);
                using DataTable resultado = new DataTable();

                resultado.Load(command.ExecuteReader());

                if (resultado.Rows.Count > 0)
                {
                    foreach (DataRow row in resultado.Rows)
                    {
                        ProdutoModel produto = new()
                        {
                            CodProduto = int.Parse(row["CodProduto"]?.ToString() ?? "0"),
                            Descricao = row["Descriçao"].ToString(),
                            DescricaoNF = row["DescriçaoNF"].ToString(),
                            CodUnidade = int.Parse(row["CodUnidade"].ToString() ?? "0")
                        };

                        produtos.Add(produto);
                    }
                }

                // The cache, timestamp and unit are updated together only after a successful load,
                // so a failing query leaves the previous cache in place.
                _produtos = produtos;
                _ultimaBusca = DateTime.Now;
                _unidade = unidade;

                return Task.FromResult(produtos.AsEnumerable());
            }

            return Task.FromResult(_produtos);
        }

        /// <summary>
        /// Deletes by CodInterno only; a code that matches no row completes without error, because
        /// the affected row count is not checked.
        /// </summary>
        public Task EliminarProdutoCliente(int codInterno)
        {
            var query = @"Delete CorrigeLocados Where CodInterno = @codInterno";
            using var command = new SqlCommand(query, _conexao);
            command.Parameters.AddWithValue("@codInterno", codInterno);
            command.ExecuteNonQuery();
            return Task.CompletedTask;
        }

        /// <summary>
        /// Looks up one product visible to the unit, meaning either the unit's own product or one
        /// with no unit.
        /// </summary>
        public Task<ProdutoModel> BuscarProdutoPorCodigo(int unidade, int codProduto)
        {
            Console.WriteLine("Buscou produto por codigo");

            var query = @"
                Select TOP 100 
                    CodProduto,
                    Descriçao, 
                    DescriçaoNF, 
                    ISNULL(CodUnidade, 0) CodUnidade 
                From 
                    Produtos
                Where 
                    CodProduto = @codProduto 
                    And ISNULL(CodUnidade, 0) In (0, @unidade)";

            using SqlCommand command = new SqlCommand(query, _conexao);
            command.Parameters.AddWithValue("@codProduto", codProduto);
            command.Parameters.AddWithValue("@unidade", unidade);
            using DataTable resultado = new DataTable();

            ProdutoModel produto = new();


            resultado.Load(command.ExecuteReader());

            // Only the first row is read, and only CodProduto and Descricao are filled;
            // DescricaoNF and CodUnidade keep their constructed values. With no match, the model
            // is returned as constructed.
            if (resultado.Rows.Count > 0)
            {
                produto.CodProduto = int.Parse(resultado.Rows[0]["CodProduto"]?.ToString() ?? "0");
                produto.Descricao = resultado.Rows[0]["Descriçao"]?.ToString() ?? string.Empty;
            }

            return Task.FromResult(produto);
        }

        /// <summary>
        /// Finds the client's record for one product and modality. modalidade is compared as given
        /// with the stored column, and null is sent as an empty string. Returns an unfilled model
        /// when nothing matches, or the first row when several match.
        /// </summary>
        public Task<CorrigeLocadosModel> BuscarProdutoCliente(int codCliente, int codProduto, string modalidade)
        {
            var query = @"
                Select 
                    *, 
                    (Select P.Descriçao From Produtos P Where P.CodProduto = CorrigeLocados.CodPRoduto) Descricao 
                From 
                    CorrigeLocados
                Where
                    CodCliente = @codCliente
                    And CodProduto = @codProduto
                    And Modalidade = @modalidade;
                ";

            using SqlCommand command = new SqlCommand(query, _conexao);
            command.Parameters.AddWithValue("@codCliente", codCliente);
            command.Parameters.AddWithValue("@codProduto", codProduto);
            command.Parameters.AddWithValue("@modalidade", modalidade ?? string.Empty);
            using DataTable resultado = new DataTable();

            CorrigeLocadosModel produto = new();


            resultado.Load(command.ExecuteReader());

            if (resultado.Rows.Count > 0)
            {
                produto.CodInterno = int.Parse(resultado.Rows[0]["CodInterno"]?.ToString() ?? "0");
                produto.CodCliente = int.Parse(resultado.Rows[0]["CodCliente"]?.ToString() ?? "0");
                produto.CodProduto = int.Parse(resultado.Rows[0]["CodProduto"]?.ToString() ?? "0");
                produto.Descricao = resultado.Rows[0]["Descricao"]?.ToString() ?? "";
                produto.Quantidade = decimal.Parse(resultado.Rows[0]["Quantidade"]?.ToString() ?? "0");
                produto.Data = DateTime.Parse(resultado.Rows[0]["Data"]?.ToString() ?? "");
                produto.Responsável = resultado.Rows[0]["Responsável"]?.ToString() ?? string.Empty;
                produto.Observação = resultado.Rows[0]["Observações"]?.ToString() ?? string.Empty;
                // Kept as the raw stored value, unlike BuscarProdutosCliente, which converts it to
                // a name.
                produto.Modalidade = resultado.Rows[0]["Modalidade"]?.ToString() ?? string.Empty;
            }


            return Task.FromResult(produto);
        }

        /// <summary>
        /// CodInterno is not part of the insert, so any value set on the model is ignored here;
        /// null text fields are written as empty strings.
        /// </summary>
        public Task GravarProdutoInstaladoCliente(CorrigeLocadosModel produto)
        {
            var query = @"
                Insert Into CorrigeLocados(CodCliente, CodProduto, Quantidade, Data, Responsável, Observações, Modalidade)
                Values (
                    @codCliente, 
                    @codProduto,
                    @quantidade,
                    @data,
                    @responsavel,
                    @observacao,
                    @modalidade
                );
                ";

            using SqlCommand command = new SqlCommand(query, _conexao);
            command.Parameters.AddWithValue("@codCliente", produto.CodCliente);
            command.Parameters.AddWithValue("@codProduto", produto.CodProduto);
            command.Parameters.AddWithValue("@quantidade", produto.Quantidade);
            // .Date drops the time of day, so an afternoon timestamp is stored as midnight of the
            // same day.
            command.Parameters.AddWithValue("@data", produto.Data.Date);
            command.Parameters.AddWithValue("@responsavel", produto.Responsável ?? string.Empty);
            command.Parameters.AddWithValue("@observacao", produto.Observação ?? string.Empty);
            command.Parameters.AddWithValue("@modalidade", produto.Modalidade ?? string.Empty);

            command.ExecuteNonQuery();
            return Task.CompletedTask;
        }

        /// <summary>
        /// Updates the record chosen by CodInterno; CodCliente and CodProduto are not changed, and
        /// the date is again stored without its time. If no record has that code, nothing is
        /// updated and no error is raised.
        /// </summary>
        public Task AtualizarProdutoInstaladoCliente(CorrigeLocadosModel produto)
        {
            var query = @"
               Update
	                CorrigeLocados
                Set
	                Quantidade = @quantidade, 
	                Data = @data, 
	                Responsável = @responsavel, 
	                Observações = @observacao, 
	                Modalidade = @modalidade
                Where
	                CodInterno = @codInterno";

            using SqlCommand command = new SqlCommand(query, _conexao);
            command.Parameters.AddWithValue("@quantidade", produto.Quantidade);
            command.Parameters.AddWithValue("@data", produto.Data.Date);
            command.Parameters.AddWithValue("@responsavel", produto.Responsável ?? string.Empty);
            command.Parameters.AddWithValue("@observacao", produto.Observação ?? string.Empty);
            command.Parameters.AddWithValue("@modalidade", produto.Modalidade ?? string.Empty);
            command.Parameters.AddWithValue("@codInterno", produto.CodInterno);

            command.ExecuteNonQuery();
            return Task.CompletedTask;
        }
    }
}
