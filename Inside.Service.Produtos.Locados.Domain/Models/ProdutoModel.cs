/*
 * Carries a product's code, its description and invoice description, and the unit number it is
 * listed under.
 */
namespace Inside.Service.Produtos.Locados.Domain.Models
{
    public class ProdutoModel
    {
        public int CodProduto { get; set; }
        public string Descricao { get; set; }
        public string DescricaoNF { get; set; }
        public int CodUnidade { get; set; }
    }
}
