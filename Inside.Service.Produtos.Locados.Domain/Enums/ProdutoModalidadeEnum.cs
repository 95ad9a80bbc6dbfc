/*
 * Lists product modalities, each value being the integer code of one letter character.
 */
namespace Inside.Service.Produtos.Locados.Domain.Enums
{
    public enum ProdutoModalidadeEnum
    {
        Venda = 'V',
        Locado = 'L',
        Emprestimo = 'E',
        Garantia = 'G',
        Gratifica = 'B',
        Manutencao = 'M'
    }
}
