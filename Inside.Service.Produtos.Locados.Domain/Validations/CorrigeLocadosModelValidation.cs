/*
 * Defines the FluentValidation rules a CorrigeLocadosModel must pass: nonzero product code, client
 * code and quantity, a date that is set and not later than now, and a modality.
 */
using FluentValidation;
using Inside.Service.Produtos.Locados.Domain.Models;
using System;

namespace Inside.Service.Produtos.Locados.Domain.Validations
{
    public class CorrigeLocadosModelValidation : AbstractValidator<CorrigeLocadosModel>
    {
        public CorrigeLocadosModelValidation()
        {
            RuleFor(p => p.CodProduto).NotEqual(0).WithMessage("É obrigatório que seja informado o Código do produto");
            RuleFor(p => p.CodCliente).NotEqual(0).WithMessage("É obrigatório que seja informado o Nome do cliente");
            RuleFor(p => p.Data).NotEmpty().WithMessage("É obrigatório que seja informada a Data de instalação do produto");
            // Compares with the local clock at the moment of validation, so a date even one second
            // ahead fails; a default date passes here but fails the NotEmpty rule above.
            RuleFor(p => p.Data).Must(data => DateTime.Compare(data, DateTime.Now) <= 0).WithMessage("A Data de instalação não pode ser superior a data atual");
            // NotEmpty rejects null, empty and whitespace-only text.
            RuleFor(p => p.Modalidade).NotEmpty().WithMessage("É obrigatório que seja informada a Modalidade do produto");
            // Only zero is rejected, so negative quantities pass.
            RuleFor(p => p.Quantidade).NotEqual(0).WithMessage("É obrigatório que seja informada a Quantidade do produto");
        }
    }
}
