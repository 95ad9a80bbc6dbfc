/*
 * End-to-end tests of the main window App. Each test starts the program through the connection and
 * login windows on its own UI thread. It drives the unit combo, the client and product search
 * dialogs and the form buttons by control name, then reads back the installed-products grid and
 * labels; writes are also checked by counting database rows. Answers for modal dialogs are queued
 * with Responder before the click that opens them. The assertions depend on the fixed sample rows
 * in the database.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;
using Inside.Service.Produtos.Locados.Domain.Models;
using Inside.Service.Produtos.Locados.Infra.Commons;
using Inside.Service.Produtos.Locados.Presentation;
using Inside.Service.Produtos.Locados.Presentation.Views;
using Xunit;
using static Inside.Service.Produtos.Locados.Tests.TelasTests;

namespace Inside.Service.Produtos.Locados.Tests
{
    /// <summary>
    /// The work area of the main window, after the program's own start, against the stand-in's sample data.
    /// </summary>
    public class AppTests
    {
        /// <summary>
        /// Starts an App logged in with the sample credentials, runs acao, closes the App and
        /// carries the result out of the UI thread; the empty list collects start-up messages these
        /// tests ignore.
        /// </summary>
        private static T NaApp<T>(Func<App, T> acao)
        {
            T resultado = default;
            NaTela(() =>
            {
                using var app = Iniciar(new List<string>(), ("MARIA", "Abc123"));
                resultado = acao(app);
                app.Close();
            });
            return resultado;
        }

        /// <summary>
        /// The answer is queued first because clicking btnBuscarCliente opens FrmBuscarClientes
        /// modally and blocks until it closes; Enter in the search box picks the matching client.
        /// </summary>
        private static void EscolherCliente(App app, string texto)
        {
            Responder<FrmBuscarClientes>(f =>
            {
                f.TextoProcurado = texto;
                Tecla(f.txtTextoProcurado, Keys.Enter);
            });
            Clicar(app, "btnBuscarCliente");
        }

        /// <summary>
        /// Same pattern for products, but it first records every code the dialog lists before
        /// filtering, which is how tests see what the current unit offers.
        /// </summary>
        private static List<int> EscolherProduto(App app, string texto)
        {
            var listados = new List<int>();
            Responder<FrmBuscarProdutos>(f =>
            {
                listados.AddRange(Campo<DataGridView>(f, "dgvListaProdutos").Rows.Cast<DataGridViewRow>().Select(r => (int)r.Cells["codProdutoBS"].Value));
                f.TextoProcurado = texto;
                Tecla(Campo<TextBox>(f, "txtTextoProcurado"), Keys.Enter);
            });
            Clicar(app, "btnBuscarProduto");
            return listados;
        }

        /// <summary>
        /// Reads the bound items rather than cell text, so assertions compare model values such as
        /// Quantidade as decimals.
        /// </summary>
        private static List<CorrigeLocadosModel> Instalados(App app) =>
            Campo<DataGridView>(app, "dgvProdutosInstalados").Rows.Cast<DataGridViewRow>().Select(r => (CorrigeLocadosModel)r.DataBoundItem).ToList();

        private static void Preencher(App app, decimal quantidade, string modalidade, string observacao)
        {
            Campo<NumericUpDown>(app, "nudQuantidade").Value = quantidade;
            Campo<ComboBox>(app, "cbModalidade").Text = modalidade;
            Digitar(app, "txtObservacao", observacao);
        }

        private static void SelecionarLinha(App app, int indice) =>
            Campo<DataGridView>(app, "dgvProdutosInstalados").Rows[indice].Selected = true;

        /// <summary>
        /// Uses its own connection, separate from the App's, to count what the window actually
        /// wrote.
        /// </summary>
        private static long ContarLinhas(string sql)
        {
            using var conexao = ConnectionFactory.ObterConexao(RepositoriosTests.Conexao());
            using var comando = new SqlCommand(sql, conexao);
            return Convert.ToInt64(comando.ExecuteScalar());
        }

        [Fact]
        public void Unidades_ListadasComoCodigoENome()
        {
            var unidades = NaApp(app =>
            {
                var cb = Campo<ComboBox>(app, "cbUnidade");
                return cb.Items.Cast<object>().Select(cb.GetItemText).ToList();
            });

            Assert.Equal(new[] { "[0001] Matriz", "[0002] Filial Norte" }, unidades);
        }

        [Fact]
        public void Cliente_EncontradoESeusProdutosInstaladosListados()
        {
            var (cliente, instalados) = NaApp(app =>
            {
                EscolherCliente(app, "padaria");
                return (Campo<Label>(app, "lblCliente").Text, Instalados(app));
            });

            var instalado = Assert.Single(instalados);
            Assert.Equal("101 - Padaria Central", cliente);
            Assert.Equal((10, "Purificador de água", 2m, new DateTime(2024, 3, 15), "Locado", "MARIA", "Instalado na cozinha"),
                (instalado.CodProduto, instalado.Descricao, instalado.Quantidade, instalado.Data, instalado.Modalidade, instalado.Responsável, instalado.Observação));
        }

        [Fact]
        public void Produto_DaUnidadeESemUnidadeListados_EEscolhido()
        {
            var (listados, produto) = NaApp(app => (EscolherProduto(app, "galão"), Campo<Label>(app, "lblProduto").Text));

            // listados is captured before the search text is typed, so it holds the whole list for
            // the first unit; 30 also shows up in the second unit's list below, fitting the test
            // name's products with no unit.
            Assert.Equal(new[] { 10, 11, 30 }, listados.OrderBy(c => c));
            Assert.Equal("30 - Galão 20 litros", produto);
        }

        [Fact]
        public void TrocarUnidade_BuscasListamClientesEProdutosDaNovaUnidade()
        {
            var (cliente, instalados, listados, produto) = NaApp(app =>
            {
                EscolherCliente(app, "padaria");
                EscolherProduto(app, "galão");
                // Index 1 is the second unit; the searches that follow must return that unit's
                // clients and products.
                Campo<ComboBox>(app, "cbUnidade").SelectedIndex = 1;
                EscolherCliente(app, "Hotel");
                return (Campo<Label>(app, "lblCliente").Text, Instalados(app), EscolherProduto(app, "Refil"), Campo<Label>(app, "lblProduto").Text);
            });

            Assert.Equal("201 - Hotel Serra Azul", cliente);
            Assert.Equal(new[] { (20, "Locado"), (21, "Venda") }, instalados.Select(p => (p.CodProduto, p.Modalidade)));
            Assert.Equal(new[] { 20, 21, 30 }, listados.OrderBy(c => c));
            Assert.Equal("21 - Refil de bebedouro", produto);
        }

        [Fact]
        public void Gravar_IncluiOProdutoComSuaModalidade_EEscreveALiberacao()
        {
            var instalados = NaApp(app =>
            {
                EscolherCliente(app, "Mercado");
                EscolherProduto(app, "30");
                Preencher(app, 2, "Garantia", "Entregue na recepção");
                Clicar(app, "btnGravar");
                return Instalados(app);
            });

            var incluido = Assert.Single(instalados);
            Assert.Equal((30, 2m, "Garantia", "MARIA", DateTime.Today), (incluido.CodProduto, incluido.Quantidade, incluido.Modalidade, incluido.Responsável, incluido.Data));
            // Matched by LIKE on the message, where the product code is zero-padded to six digits,
            // as CorrigeLocadosModel.ToString formats it.
            Assert.Equal(1, ContarLinhas("Select Count(*) From Liberações Where Usuário = 'MARIA' And Unidade = 1 And Mensagem Like '%Incluiu o produto 000030 - Galão 20 litros do cliente 102 - Mercado Bom Preço%'"));
        }

        [Fact]
        public void Editar_GravaNovosValoresNoMesmoCodInterno()
        {
            var (antes, depois) = NaApp(app =>
            {
                // Searching by code 103 must find a client with exactly one installed product,
                // which Single enforces.
                EscolherCliente(app, "103");
                var original = Instalados(app).Single();
                SelecionarLinha(app, 0);
                Clicar(app, "btnEditar");
                Preencher(app, 5, "Manutenção", "Revisado");
                Clicar(app, "btnGravar");
                return (original, Instalados(app).Single());
            });

            // An unchanged CodInterno shows the edit updated the existing row instead of adding
            // one.
            Assert.Equal((antes.CodInterno, 11, 5m, "Manutenção", "Revisado"), (depois.CodInterno, depois.CodProduto, depois.Quantidade, depois.Modalidade, depois.Observação));
        }

        [Fact]
        public void Excluir_AposConfirmacaoORemoveDaLista()
        {
            var instalados = NaApp(app =>
            {
                EscolherCliente(app, "Escola");
                SelecionarLinha(app, 0);
                // The confirmation is a message box, found by its form type name and answered Yes;
                // it is queued before btnExcluir because the click blocks until the box closes.
                Responder<Form>(f => f.Controls.OfType<Button>().Single(b => b.Text == "Yes").PerformClick(), "MessageBoxForm");
                Clicar(app, "btnExcluir");
                return Instalados(app);
            });

            Assert.Empty(instalados);
            Assert.Equal(0, ContarLinhas("Select Count(*) From CorrigeLocados Where CodCliente = 104"));
        }

        [Fact]
        public void Gravar_SemProdutoEMesmoProdutoNaMesmaModalidade_MostraAMensagemENaoGrava()
        {
            var (semProduto, repetido, instalados) = NaApp(app =>
            {
                EscolherCliente(app, "Padaria");
                // With no product chosen, Gravar must stop at validation and show the product-code
                // message.
                Preencher(app, 1, "Locado", "");
                Clicar(app, "btnGravar");
                var mensagemSemProduto = Campo<Label>(app, "lblMensagem").Text;
                // Client 101 already has product 10 as Locado, so saving it again hits the
                // duplicate check, whose message carries the existing date as day/month/year.
                EscolherProduto(app, "Purificador");
                Clicar(app, "btnGravar");
                return (mensagemSemProduto, Campo<Label>(app, "lblMensagem").Text, Instalados(app));
            });

            Assert.Equal("É obrigatório que seja informado o Código do produto", semProduto);
            Assert.StartsWith("O cliente já possui um produto 10 - Purificador de água em modalidade Locado com data de entrega 15/03/2024", repetido);
            Assert.Single(instalados);
        }
    }
}
