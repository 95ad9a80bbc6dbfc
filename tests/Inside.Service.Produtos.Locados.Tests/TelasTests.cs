/*
 * Helpers and window tests that run the real forms without a user. NaTela runs a scenario on its
 * own STA thread and rethrows its failure. Responder queues a one-shot answer for a window that
 * opens later, and Campo, Digitar, Clicar and Tecla reach controls by name. Iniciar chains two
 * answers to get through the connection and login windows while App is built. Parallel runs are
 * off because Responder searches the process-wide Application.OpenForms.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Inside.Service.Produtos.Locados.Domain.Models;
using Inside.Service.Produtos.Locados.Infra.Commons;
using Inside.Service.Produtos.Locados.Presentation;
using Inside.Service.Produtos.Locados.Presentation.Controllers;
using Inside.Service.Produtos.Locados.Presentation.Views;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Inside.Service.Produtos.Locados.Tests
{
    /// <summary>
    /// Drives the windows as a user would (fields found by name, PerformClick, keys), on a UI thread of their own.
    /// </summary>
    public class TelasTests
    {
        /// <summary>
        /// Exceptions on the worker thread would not reach xUnit, so they are stored and rethrown
        /// with ExceptionDispatchInfo, keeping the original stack; the thread is a background
        /// thread, so a hung window cannot keep the process alive after the 60-second limit fails
        /// the test.
        /// </summary>
        public static void NaTela(Action acao)
        {
            Exception erro = null;
            var tela = new Thread(() => { try { acao(); } catch (Exception ex) { erro = ex; } }) { IsBackground = true };
            tela.SetApartmentState(ApartmentState.STA);
            tela.Start();
            Assert.True(tela.Join(TimeSpan.FromSeconds(60)), "A tela não respondeu em 60 s");
            if (erro != null)
                ExceptionDispatchInfo.Capture(erro).Throw();
        }

        /// <summary>
        /// Answers the next visible window of type T (or of the type named), once, from the message loop that shows it.
        /// </summary>
        public static void Responder<T>(Action<T> acao, string tipo = null) where T : Form
        {
            EventHandler ocioso = null;
            ocioso = (s, e) =>
            {
                // Idle is raised each time the running message loop empties its queue, so this
                // check repeats until a matching visible window exists; the type name narrows T =
                // Form to one window class.
                var form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible && (tipo == null || f.GetType().Name == tipo));
                if (form == null)
                    return;
                // Unsubscribing before acting makes the answer run once, even if acao pumps
                // messages or opens another window.
                Application.Idle -= ocioso;
                acao(form);
            };
            Application.Idle += ocioso;
        }

        /// <summary>
        /// Searches nested controls too; Single throws when the name is missing or repeated, so a
        /// renamed control fails the test.
        /// </summary>
        public static TControle Campo<TControle>(Control form, string nome) where TControle : Control =>
            (TControle)form.Controls.Find(nome, true).Single();

        public static void Digitar(Control form, string nome, string texto) => Campo<Control>(form, nome).Text = texto;

        public static void Clicar(Control form, string nome) => Campo<Button>(form, nome).PerformClick();

        /// <summary>
        /// Invokes the protected OnKeyDown by reflection, which runs the control's KeyDown handlers
        /// without needing focus.
        /// </summary>
        public static void Tecla(Control controle, Keys tecla) =>
            typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(controle, new object[] { new KeyEventArgs(tecla) });

        /// <summary>
        /// The program's start: the connection window gets the stand-in's address (Testar, then Conectar), then the
        /// login window each user and password in turn, as a user types them; the windows' messages are read after each.
        /// </summary>
        public static App Iniciar(List<string> mensagens, params (string Usuario, string Senha)[] logins)
        {
            // Building App opens the connection window and then the login window, each modally, so
            // both answers must be waiting before new App().
            Responder<FrmDadosConexao>(f =>
            {
                var dados = RepositoriosTests.Conexao();
                Digitar(f, "txtServidor", dados.Servidor);
                Digitar(f, "txtBase", dados.Base);
                Digitar(f, "txtUsuario", dados.Usuario);
                Digitar(f, "txtSenha", dados.Senha);
                Clicar(f, "btnTestar");
                mensagens.Add(Campo<Label>(f, "lblMensagem").Text);
                Clicar(f, "btnConectar");
            });
            Responder<FrmLogin>(f =>
            {
                // A failed Entrar keeps the window open, so every pair is tried in this one
                // showing and its message collected; the last pair is the one expected to get in.
                foreach (var (usuario, senha) in logins)
                {
                    Digitar(f, "txtUsuario", usuario);
                    Digitar(f, "txtSenha", senha);
                    Clicar(f, "btnEntrar");
                    mensagens.Add(Campo<Label>(f, "lblMensagem").Text);
                }
            });
            return new App();
        }

        [Fact]
        public void Inicio_ConectaELoga_SenhaErradaEInativoFicamNoLogin_SairVoltaAoLoginEFecharDesconecta()
        {
            var mensagens = new List<string>();
            string usuarioMostrado = null, ultimoUsuario = null;
            bool conectadoAposFechar = true;
            NaTela(() =>
            {
                using var app = Iniciar(mensagens, ("MARIA", "errada"), ("JOAO", "Abc123"), ("MARIA", "Abc123"));
                // Must be the third pair's user, after a wrong password and an inactive user were
                // refused.
                usuarioMostrado = app.UsuarioLogado.Text;

                // Queued before btnLogout, which reopens the login window; the prefilled user box
                // is recorded before logging back in.
                Responder<FrmLogin>(f =>
                {
                    ultimoUsuario = Campo<TextBox>(f, "txtUsuario").Text;
                    Digitar(f, "txtSenha", "Abc123");
                    Clicar(f, "btnEntrar");
                });
                Clicar(app, "btnLogout");
                app.Close();
                conectadoAposFechar = ((Controller)typeof(App).GetField("_controller", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(app)).IsConectado();
            });

            // The program's config must hold the database password with the $# prefix, decrypting
            // back to the one typed.
            var senhaGravada = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None).AppSettings.Settings["Senha"].Value;
            Assert.Equal("MARIA", usuarioMostrado);
            Assert.Equal("Conexão realizada com sucesso!", mensagens[0]);
            Assert.StartsWith("O usuário ou senha inválidos", mensagens[1]);
            Assert.Equal("O usuário está inativo", mensagens[2]);
            Assert.StartsWith("$#", senhaGravada);
            Assert.Equal(RepositoriosTests.Conexao().Senha, senhaGravada.Descriptografar());
            Assert.Equal("MARIA", ultimoUsuario);
            Assert.False(conectadoAposFechar);
        }

        [Fact]
        public void Login_AdminEntraSoComASuaSenha()
        {
            var mensagens = new List<string>();
            // The day's password comes from a controller built with null; ADMIN must be refused
            // with it and let in only with its own password.
            var senhaDoDia = new Controller(null).ObterSenhaDia();
            string usuarioMostrado = null;
            NaTela(() =>
            {
                using var app = Iniciar(mensagens, ("ADMIN", senhaDoDia), ("ADMIN", "Abc987"));
                usuarioMostrado = app.UsuarioLogado.Text;
                app.Close();
            });

            Assert.StartsWith("O usuário ou senha inválidos", mensagens[1]);
            Assert.Equal("ADMIN", usuarioMostrado);
        }

        [Fact]
        public void BuscarClientes_FiltraPorCodigoENome_EnterEscolheEEscapeDaZero()
        {
            // Codes 12 and 120 both contain 12, giving two rows; PADARIA matches Padaria Central
            // regardless of case.
            var clientes = new[] { new ClienteModel { CodCliente = 12, Nome = "Padaria Central" }, new ClienteModel { CodCliente = 120, Nome = "Mercado" }, new ClienteModel { CodCliente = 7, Nome = "Clínica" } };
            int porCodigo = 0, escolhido = -1, cancelado = -1;
            NaTela(() =>
            {
                using var busca = new FrmBuscarClientes(clientes);
                Responder<FrmBuscarClientes>(f =>
                {
                    f.TextoProcurado = "12";
                    porCodigo = Campo<DataGridView>(f, "dgvListaClientes").RowCount;
                    f.TextoProcurado = "PADARIA";
                    Tecla(f.txtTextoProcurado, Keys.Enter);
                });
                // ShowDialog blocks here while the queued answer runs in the dialog's loop;
                // CodCliente then holds the chosen code, and 0 after Escape on the second showing.
                busca.ShowDialog();
                escolhido = busca.CodCliente;
                Responder<FrmBuscarClientes>(f => Tecla(f.txtTextoProcurado, Keys.Escape));
                busca.ShowDialog();
                cancelado = busca.CodCliente;
            });

            Assert.Equal((2, 12, 0), (porCodigo, escolhido, cancelado));
        }

        [Fact]
        public void BuscarProdutos_FiltraPorCodigoEDescricao_EnterEscolheEEscapeDaZero()
        {
            var produtos = new[] { new ProdutoModel { CodProduto = 30, Descricao = "Galão 20 litros" }, new ProdutoModel { CodProduto = 300, Descricao = "Filtro" }, new ProdutoModel { CodProduto = 11, Descricao = "Filtro de carvão" } };
            int porCodigo = 0, escolhido = -1, cancelado = -1;
            NaTela(() =>
            {
                using var busca = new FrmBuscarProdutos(produtos);
                Responder<FrmBuscarProdutos>(f =>
                {
                    f.TextoProcurado = "30";
                    porCodigo = Campo<DataGridView>(f, "dgvListaProdutos").RowCount;
                    f.TextoProcurado = "GALÃO";
                    Tecla(Campo<TextBox>(f, "txtTextoProcurado"), Keys.Enter);
                });
                busca.ShowDialog();
                escolhido = busca.CodProduto;
                Responder<FrmBuscarProdutos>(f => Tecla(Campo<TextBox>(f, "txtTextoProcurado"), Keys.Escape));
                busca.ShowDialog();
                cancelado = busca.CodProduto;
            });

            Assert.Equal((2, 30, 0), (porCodigo, escolhido, cancelado));
        }
    }
}
