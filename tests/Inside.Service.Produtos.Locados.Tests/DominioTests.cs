/*
 * Unit tests of domain helpers that need no window or database. They cover the modality
 * conversions between one-letter codes, display names and the enum, and the password cipher whose
 * output is saved in settings. They also cover the CorrigeLocadosModel validation messages and its
 * ToString format.
 */
using System;
using System.Linq;
using Inside.Service.Produtos.Locados.Domain.Enums;
using Inside.Service.Produtos.Locados.Domain.Models;
using Inside.Service.Produtos.Locados.Domain.Validations;
using Inside.Service.Produtos.Locados.Infra.Commons;
using Xunit;

namespace Inside.Service.Produtos.Locados.Tests
{
    public class DominioTests
    {
        [Fact]
        public void ObterTipoModalidade_ConverteLetraNomeEEnum_EDesconhecidoViraVenda()
        {
            // Each overload falls back to Venda or V for input it does not map, including the enum
            // value Manutencao, while the name Manutenção maps to M.
            Assert.Equal("Empréstimo", Utils.ObterTipoModalidade('E'));
            Assert.Equal("Venda", Utils.ObterTipoModalidade('X'));
            Assert.Equal("M", Utils.ObterTipoModalidade("Manutenção"));
            Assert.Equal("V", Utils.ObterTipoModalidade("Outra"));
            Assert.Equal("B", Utils.ObterTipoModalidade(ProdutoModalidadeEnum.Gratifica));
            Assert.Equal("V", Utils.ObterTipoModalidade(ProdutoModalidadeEnum.Manutencao));
        }

        [Fact]
        public void Criptografar_FormatoServiceVaiEVolta_TextoSemPrefixoEVazioFicamIguais()
        {
            // With true the result carries the $# prefix and is not just the prefixed plain text;
            // Descriptografar reverses it and returns unprefixed text unchanged.
            var cifrada = "Senha@1".Criptografar(true);

            Assert.StartsWith("$#", cifrada);
            Assert.NotEqual("$#Senha@1", cifrada);
            Assert.Equal("Senha@1", cifrada.Descriptografar());
            Assert.Equal("Senha@1", "Senha@1".Descriptografar());
            Assert.Equal("", "".Descriptografar());
        }

        [Fact]
        public void Validacao_ModeloVazioDaCadaMensagem_EDataFuturaERecusada()
        {
            var vazio = new CorrigeLocadosModelValidation().Validate(new CorrigeLocadosModel());
            var futuro = new CorrigeLocadosModelValidation().Validate(new CorrigeLocadosModel
            {
                CodProduto = 1, CodCliente = 1, Modalidade = "V", Quantidade = 1, Data = DateTime.Now.AddDays(1)
            });

            // An empty model yields one message per required field in this order: product, client,
            // install date, modality, quantity; a future date is the only error on an otherwise
            // complete model.
            Assert.Equal(new[]
            {
                "É obrigatório que seja informado o Código do produto",
                "É obrigatório que seja informado o Nome do cliente",
                "É obrigatório que seja informada a Data de instalação do produto",
                "É obrigatório que seja informada a Modalidade do produto",
                "É obrigatório que seja informada a Quantidade do produto"
            }, vazio.Errors.Select(e => e.ErrorMessage));
            Assert.Equal("A Data de instalação não pode ser superior a data atual", Assert.Single(futuro.Errors).ErrorMessage);
        }

        [Fact]
        public void ToString_PreencheCodigoComSeisDigitos()
        {
            // Code 42 becomes 000042, followed by a dash and the description.
            Assert.Equal("000042 - Filtro", new CorrigeLocadosModel { CodProduto = 42, Descricao = "Filtro" }.ToString());
        }
    }
}
