/*
 * Holds a user's name, password and active flag; the string form shows only the name.
 */
namespace Inside.Service.Produtos.Locados.Domain.Models
{
    public class UsuarioModel
    {
        public string Nome { get; set; }
        public string Senha { get; set; }
        public bool Ativo { get; set; }

        public override string ToString()
        {
            return Nome;
        }
    }
}
