/*
 * Pairs a unit's number with its description.
 */
namespace Inside.Service.Produtos.Locados.Domain.Models
{
    public class UnidadeModel
    {
        public int CodUnidade { get; set; }
        public string Descricao { get; set; }
    }
}
