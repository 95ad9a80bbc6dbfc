/*
 * Declares asynchronous product reads by unit, plus reads and writes of products installed at a
 * client, which travel as CorrigeLocadosModel records.
 */
using Inside.Service.Produtos.Locados.Domain.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Inside.Service.Produtos.Locados.Domain.Interfaces
{
    public interface IProdutoRepository
    {
        Task<ProdutoModel> BuscarProdutoPorCodigo(int unidade, int codProduto);
        /// <summary>
        /// Unlike the other reads here, this one takes only the client code and no unit.
        /// </summary>
        Task<IEnumerable<CorrigeLocadosModel>> BuscarProdutosCliente(int codCliente);
        Task<IEnumerable<ProdutoModel>> BuscarTodosProdutos(int unidade);
        Task GravarProdutoInstaladoCliente(CorrigeLocadosModel produto);
        Task AtualizarProdutoInstaladoCliente(CorrigeLocadosModel produto);
    }
}
