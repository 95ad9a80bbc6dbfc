/*
 * Declares an asynchronous lookup of a user by name and an asynchronous write of a release message
 * for a user and unit.
 */
using Inside.Service.Produtos.Locados.Domain.Models;
using System.Threading.Tasks;

namespace Inside.Service.Produtos.Locados.Domain.Interfaces
{
    public interface IUsuarioRepository
    {
        Task<UsuarioModel> BuscarUsuario(string usuario);
        Task GravarLiberacaoUsuario(string usuario, string mensagem, int codUnidade);
    }
}
