/*
 * Declares asynchronous client reads scoped by unit number: one client by code, all clients of a
 * unit, a text search within a unit, and the list of units.
 */
using Inside.Service.Produtos.Locados.Domain.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Inside.Service.Produtos.Locados.Domain.Interfaces
{
    public interface IClienteRepository
    {
        Task<ClienteModel> BuscarClientePorCodigo(int unidade, int codCliente);
        Task<IEnumerable<ClienteModel>> BuscarTodosClientes(int unidade);
        Task<IEnumerable<ClienteModel>> BuscarCliente(string textSearch, int unidade);
        Task<IEnumerable<UnidadeModel>> BuscarUnidades();
    }
}
