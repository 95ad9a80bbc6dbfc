/*
 * Controls which forms appear and in what order: the connection dialog, then a login loop, then
 * the main App window. Each dialog is disposed and recreated every time it is shown, and the
 * search dialogs return the code read from the form after ShowDialog closes. The Controller is
 * passed into the forms so their actions go back through it.
 */
using Inside.Service.Produtos.Locados.Domain.Models;
using Inside.Service.Produtos.Locados.Presentation.Views;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Inside.Service.Produtos.Locados.Presentation.Controllers
{
    public class LayoutController
    {
        private readonly Controller _controller;
        private readonly App _viewApp;
        private FrmDadosConexao _viewDadosConexao;
        private FrmLogin _viewLogin;
        private FrmBuscarProdutos _viewBuscarProdutos;
        private FrmBuscarClientes _viewBuscarClientes;

        public LayoutController(Controller controller, App app)
        {
            _controller = controller;
            _viewApp = app;
        }

        public void ExibirDadosConexao()
        {
            _viewDadosConexao?.Dispose();
            // First access is flagged when PrimeiroAcesso finds only FrmDadosConexao forms open.
            _viewDadosConexao = PrimeiroAcesso() ? new FrmDadosConexao(_controller, true) : new FrmDadosConexao(_controller);
            _viewDadosConexao.ShowDialog();
            _viewLogin?.Hide();

            // Aborting the connection dialog ends the whole process. Otherwise the login is shown
            // only if no user is logged in yet.
            if (_viewDadosConexao.DialogResult == DialogResult.Abort)
                Environment.Exit(0);

            if (_controller.ObterUsuarioLogado() == null)
                ExibirLogin();
        }

        public void ExibirLogin()
        {
            _viewLogin?.Dispose();
            _viewLogin = new FrmLogin(_controller);
            _viewDadosConexao?.Hide();

            do
            {
                // The form keeps its DialogResult between showings, so it is reset each pass. The
                // loop repeats the login until it closes with OK, and the main window is opened on
                // OK.
                _viewLogin.DialogResult = DialogResult.None;
                _viewLogin?.ShowDialog();
                if (_viewLogin.DialogResult == DialogResult.OK)
                    ExibirApp();
            } while (_viewLogin.DialogResult != DialogResult.OK);
        }

        public void ExibirApp()
        {
            _viewApp.Show();
        }

        public void AlterarUsuarioLogado(string usuario)
        {
            _viewApp.UsuarioLogado.Text = usuario;
        }

        public int ExibirBuscaCliente(IEnumerable<ClienteModel> clientes, string clienteBuscado)
        {
            _viewBuscarClientes?.Dispose();
            _viewBuscarClientes = new FrmBuscarClientes(clientes);
            _viewBuscarClientes.TextoProcurado = clienteBuscado;
            _viewBuscarClientes.ShowDialog();

            return _viewBuscarClientes.CodCliente;
        }

        public int ExibirBuscaProduto(IEnumerable<ProdutoModel> produtos, string produtoBuscado)
        {
            _viewBuscarProdutos?.Dispose();
            _viewBuscarProdutos = new FrmBuscarProdutos(produtos);
            _viewBuscarProdutos.TextoProcurado = produtoBuscado;
            _viewBuscarProdutos.ShowDialog();
            
            // The code is read after the modal dialog has closed, from whatever the form holds at
            // that point.
            return _viewBuscarProdutos.CodProduto;
        }

        public void Logout()
        {
            // The main window is hidden first so that only the login loop remains on screen.
            _viewApp.Hide();
            ExibirLogin();
        }

        /// <summary>
        /// Returns false as soon as any open form has a Name other than "FrmDadosConexao". It
        /// returns true when no forms are open or all open forms have that name. For example, with
        /// App open the result is false.
        /// </summary>
        public bool PrimeiroAcesso()
        {
            foreach (Form fm in Application.OpenForms)
            {
                if (fm.Name != "FrmDadosConexao")
                    return false;
            }

            return true;
        }
    }
}
