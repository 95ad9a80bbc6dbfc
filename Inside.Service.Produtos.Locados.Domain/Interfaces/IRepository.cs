/*
 * Declares one asynchronous read of all units, matching the signature IClienteRepository also
 * declares.
 */
using Inside.Service.Produtos.Locados.Domain.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Inside.Service.Produtos.Locados.Domain.Interfaces
{
    public interface IRepository
    {
        Task<IEnumerable<UnidadeModel>> BuscarUnidades();
    }
}
