/*
 * Carries a client's code and name together with its company and unit numbers.
 */
namespace Inside.Service.Produtos.Locados.Domain.Models
{
    public class ClienteModel
    {
        public int CodCliente { get; set; }
        public string Nome { get; set; }
        public int Empresa { get; set; }
        public int Unidade { get; set; }
    }
}
