/*
 * Converts product modality between one-letter codes, display names and ProdutoModalidadeEnum.
 * Also provides a reversible text transform that shifts every character code by 23 and marks the
 * result with a "$#" prefix.
 */
using Inside.Service.Produtos.Locados.Domain.Enums;
using Microsoft.VisualBasic;
using System;

namespace Inside.Service.Produtos.Locados.Infra.Commons
{
    public static class Utils
    {
        /// <summary>
        /// Code to name; any unlisted character, including a lowercase letter, falls back to
        /// "Venda", so 'l' gives "Venda", not "Locado".
        /// </summary>
        public static string ObterTipoModalidade(char modalidade)
        {
            return modalidade switch
            {
                'V' => "Venda",
                'L' => "Locado",
                'E' => "Empréstimo",
                'G' => "Garantia",
                'B' => "Gratifica",
                'M' => "Manutenção",
                _ => "Venda",
            };
        }

        /// <summary>
        /// Name to code, the inverse of the char overload; matching is exact and case-sensitive, so
        /// "locado" gives "V".
        /// </summary>
        public static string ObterTipoModalidade(string modalidade)
        {
            return modalidade switch
            {
                "Venda" => "V",
                "Locado" => "L",
                "Empréstimo" => "E",
                "Garantia" => "G",
                "Gratifica" => "B",
                "Manutenção" => "M",
                _ => "V",
            };
        }

        /// <summary>
        /// Enum to code; any enum value without its own arm yields "V".
        /// </summary>
        public static string ObterTipoModalidade(ProdutoModalidadeEnum modalidade)
        {
            return modalidade switch
            {
                ProdutoModalidadeEnum.Emprestimo => "E",
                ProdutoModalidadeEnum.Garantia => "G",
                ProdutoModalidadeEnum.Locado => "L",
                ProdutoModalidadeEnum.Venda => "V",
                ProdutoModalidadeEnum.Gratifica => "B",
                _ => "V",
            };
        }

        /// <summary>
        /// Adds 23 to each character's code through Strings.Asc and Strings.Chr, so "A" (65)
        /// becomes "X" (88). With formatoService true the result gets the "$#" prefix, which
        /// Descriptografar requires before it will reverse the text. Any failure, including a null
        /// input, is rethrown as a plain Exception carrying the original message and source.
        /// </summary>
        public static string Criptografar(this string texto, bool formatoService = true)
        {
            string resultado = "";
            int codigo = 0;

            try
            {
                for (int i = 0; i != texto.Length; i++)
                {
                    codigo = Convert.ToInt32(Strings.Asc(texto.Substring(i, 1))) + 23;
                    resultado += Strings.Chr(codigo);
                }

                return formatoService ? "$#" + resultado : resultado;

            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message + " - " + ex.Source);
            }
        }

        /// <summary>
        /// Reverses Criptografar only for "$#"-prefixed text, subtracting 23 per character, so
        /// "$#X" gives "A"; null, empty or unprefixed text is returned unchanged.
        /// </summary>
        public static string Descriptografar(this string texto)
        {
            string resultado = "";
            int codigo = 0;

            if (string.IsNullOrEmpty(texto))
            {
                return texto;
            }

            if (texto.StartsWith("$#", StringComparison.Ordinal))
            {
                texto = texto.Substring(2);
                try
                {
                    codigo = 0;
                    for (int i = 0; i != texto.Length; i++)
                    {
                        codigo = Convert.ToInt32(Strings.Asc(texto.Substring(i, 1))) - 23;
                        resultado += Strings.Chr(codigo);
                    }
                    return resultado;

                }
                catch (Exception ex)
                {
                    throw new Exception(ex.Message + " - " + ex.Source);
                }
            }

            return texto;
        }

    }
}
