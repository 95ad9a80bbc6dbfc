/*
 * Holds one product installed at a client, with internal code, client and product codes,
 * description, quantity, date, responsible person, note and modality as text.
 */
using System;

namespace Inside.Service.Produtos.Locados.Domain.Models
{
    public class CorrigeLocadosModel
    {
        public int CodInterno { get; set; }
        public int CodCliente { get; set; }
        public int CodProduto { get; set; }
        public string Descricao { get; set; }
        public decimal Quantidade { get; set; }
        public DateTime Data { get; set; }
        public string Responsável { get; set; }
        public string Observação { get; set; }
        public string Modalidade { get; set; }
        public override string ToString()
        {
            // Pads the product code to six digits, so code 42 with description Filtro gives
            // "000042 - Filtro"; longer codes are not cut.
            return $"{CodProduto.ToString().PadLeft(6,'0')} - {Descricao}";
        }
    }
}
