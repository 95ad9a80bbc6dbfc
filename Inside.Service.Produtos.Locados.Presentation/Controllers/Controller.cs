/*
 * Coordinates a WinForms app's database connection, login and lookups. It opens a ServiceContext
 * over a connection from ConnectionFactory, saves the connection data to the executable's
 * appSettings and the last login name to user Settings, and routes user, client and product
 * queries through the context's repositories. The query methods call ValidaConexao first, so they
 * fail with a readable message until IniciarConexao has succeeded. Screens are opened through the
 * LayoutController built here, which is handed this controller back so the forms can call into it.
 * The logged-in user is kept only in memory, set by Login and cleared by Logout.
 */
using Inside.Service.Produtos.Locados.Domain.Models;
using Inside.Service.Produtos.Locados.Domain.Validations;
using Inside.Service.Produtos.Locados.Infra.Commons;
using Inside.Service.Produtos.Locados.Infra.Contexts;
using Inside.Service.Produtos.Locados.Infra.Models;
using Inside.Service.Produtos.Locados.Presentation.Properties;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Inside.Service.Produtos.Locados.Presentation.Controllers
{
    public class Controller
    {
        /// <summary>
        /// Built in the constructor with a reference back to this controller, so it is never null.
        /// </summary>
        public readonly LayoutController Layout;
        /// <summary>
        /// Null until IniciarConexao runs, and replaced by a new context on each later call.
        /// </summary>
        private ServiceContext _context;
        private UsuarioModel _usuarioLogado;

        public Controller(App app)
        {
            this.Layout = new LayoutController(this, app);
        }

        /// <summary>
        /// The connection data is saved only after ConnectionFactory returns. If it throws, nothing
        /// is written and the previous context stays in place.
        /// </summary>
        public void IniciarConexao(DadosConexao dadosConexao)
        {
            var cnn = ConnectionFactory.ObterConexao(dadosConexao);
            _context = new ServiceContext(cnn);
            GravarDadosConexao(dadosConexao);
        }

        /// <summary>
        /// Closes the context's connection but keeps _context. Does nothing when no connection was
        /// ever started.
        /// </summary>
        public void Desconectar()
        {
            _context?.ObterConexao().Close();
        }

        public bool IsConectado()
        {
            // Reports false while no context exists.
            return _context?.IsConectado() ?? false;
        }

        private void ValidaConexao()
        {
            if (!IsConectado())
                throw new Exception("A conexão ainda não foi iniciada, reconecte e tente novamente!");
        }

        /// <summary>
        /// Only passes the test to ConnectionFactory: no context is created and nothing is saved.
        /// </summary>
        public void TentativaConexao(string server, string banco, string user, string pass)
        {
            ConnectionFactory.TentativaConexao(server, banco, user, pass);
        }

        /// <summary>
        /// Reads the user-scoped setting that GravarUltimoUsuario writes after a successful login.
        /// </summary>
        public string ObterUltimoUsuarioConfiguracoes()
        {
            var configuracoes = new Settings();
            return configuracoes.UsuarioLogin;
        }

        private void GravarUltimoUsuario(string usuario)
        {
            var configuracoes = new Settings { UsuarioLogin = usuario };
            configuracoes.Save();
        }

        /// <summary>
        /// When already connected, the connection dialog is skipped and the main window is shown.
        /// </summary>
        public void ExibirDadosConexao()
        {
            if (IsConectado())
                Layout.ExibirApp();
            else
                Layout.ExibirDadosConexao();
        }

        private void GravarDadosConexao(DadosConexao dadosConexao)
        {
            // Writes through an opened exe configuration. The AppSettings indexer returns null for
            // a missing key, so each of the four keys must already exist in the file.
            Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            var settings = config.AppSettings.Settings;
            settings["Servidor"].Value = dadosConexao.Servidor;
            settings["Base"].Value = dadosConexao.Base;
            settings["Usuario"].Value = dadosConexao.Usuario;
            // Stored with Criptografar(true), and turned back into plain text by
            // ObterDadosConexaoConfiguracoes through Descriptografar.
            settings["Senha"].Value = dadosConexao.Senha.Criptografar(true);
            config.Save(ConfigurationSaveMode.Modified);
        }

        public DadosConexao ObterDadosConexaoConfiguracoes()
        {
            NameValueCollection settings = ConfigurationManager.AppSettings;
            var servidor = settings["Servidor"];
            var baseDados = settings["Base"];
            var usuario = settings["Usuario"];
            var senha = settings["Senha"].Descriptografar();

            return new DadosConexao(servidor, baseDados, usuario, senha);
        }

        /// <summary>
        /// The checks run in this order: unknown user (blank Nome), then password, then inactive.
        /// Only when all three pass is the user stored, the window label updated and the login name
        /// saved.
        /// </summary>
        public async Task Login(string usuario, string senha)
        {
            try
            {
                ValidaConexao();

                var usuarioModel = await _context.Usuarios.BuscarUsuario(usuario);

                if (string.IsNullOrWhiteSpace(usuarioModel.Nome))
                    throw new Exception("O usuário não encontrado, verifique e tente novamente");

                // The typed password is run through Criptografar(false) and compared with the
                // stored value, so the plain text is never compared directly.
                if(senha.Criptografar(false) != usuarioModel.Senha)
                    throw new Exception("O usuário ou senha inválidos, verifique e tente novamente");

                if (!usuarioModel.Ativo)
                    throw new Exception("O usuário está inativo");

                _usuarioLogado = usuarioModel;
                Layout.AlterarUsuarioLogado(_usuarioLogado.Nome);
                GravarUltimoUsuario(usuario);
            }
            catch (Exception ex)
            {
                // Any failure, validation messages included, is rethrown with the same message,
                // Source set to "Login" and the original kept as the inner exception.
                throw new Exception(ex.Message, ex){Source = "Login"};
            }
        }

        public UsuarioModel ObterUsuarioLogado()
        {
            // Null before a successful Login and after Logout.
            return _usuarioLogado;
        }

        public async Task<IEnumerable<UnidadeModel>> BuscarUnidades()
        {
            ValidaConexao();

            return await _context.Clientes.BuscarUnidades();
        }

        public async Task<IEnumerable<ProdutoModel>> BuscarTodosProdutos(int unidade)
        {
            ValidaConexao();

            return await _context.Produtos.BuscarTodosProdutos(unidade);
        }

        public async Task<IEnumerable<ClienteModel>> BuscarTodosClientes(int unidade)
        {
            ValidaConexao();

            return await _context.Clientes.BuscarTodosClientes(unidade);
        }

        public async Task<IEnumerable<CorrigeLocadosModel>> BuscarProdutosInstaladosCliente(int codCliente)
        {
            ValidaConexao();

            return await _context.Produtos.BuscarProdutosCliente(codCliente);
        }

        public async Task<ProdutoModel> BuscarProduto(string produtoBuscado, int unidade)
        {
            // "%" and "" are both turned into "", so the search dialog opens with no filter text.
            // For example, "%" becomes "".
            produtoBuscado = produtoBuscado == "%" || produtoBuscado.Length == 0 ? string.Empty : produtoBuscado;
            var listaProdutos = await BuscarTodosProdutos(unidade);
            // The dialog returns the chosen code, and the product is then reloaded from the
            // repository by that code and unit.
            var codProduto = Layout.ExibirBuscaProduto(listaProdutos, produtoBuscado);
            return await _context.Produtos.BuscarProdutoPorCodigo(unidade, codProduto);
        }

        public async Task<ClienteModel> BuscarCliente(string clienteBuscado, int unidade)
        {
            clienteBuscado = clienteBuscado == "%" || clienteBuscado.Length == 0 ? string.Empty : clienteBuscado;
            var listaClientes = await BuscarTodosClientes(unidade);
            var codCliente = Layout.ExibirBuscaCliente(listaClientes, clienteBuscado);
            return await _context.Clientes.BuscarClientePorCodigo(unidade, codCliente);
        }

        public async Task EliminarProdutoCliente(int codInterno)
        {
            await _context.Produtos.EliminarProdutoCliente(codInterno);
        }

        /// <summary>
        /// Saves a client's installed product: validate the fields, reject a duplicate, normalize
        /// Modalidade through Utils, then update when CodInterno &gt; 0 or insert otherwise. Both
        /// calls block with Wait.
        /// </summary>
        public void GravarProdutoCliente(CorrigeLocadosModel produto)
        {
            //Verifica se todos os dados preenchidos estão corretos
            var validacao = new CorrigeLocadosModelValidation().Validate(produto);
            if (!validacao.IsValid)
                throw new Exception(validacao.ToString());

            // The duplicate check compares Modalidade as passed in, before it is converted on the
            // next line.
            ValidaProdutoExisteCliente(produto);

            produto.Modalidade = Utils.ObterTipoModalidade(produto.Modalidade);
            if (produto.CodInterno > 0)
                _context.Produtos.AtualizarProdutoInstaladoCliente(produto).Wait();
            else
                _context.Produtos.GravarProdutoInstaladoCliente(produto).Wait();
        }

        private void ValidaProdutoExisteCliente(CorrigeLocadosModel produto)
        {
            var jaPossuiProduto = _context.Produtos.BuscarProdutosCliente(produto.CodCliente);
            jaPossuiProduto.Wait();

            // A duplicate is another row (a different CodInterno) with the same Modalidade and
            // CodProduto. Editing a row therefore never clashes with itself, while a new row with
            // CodInterno 0 clashes with any existing match.
            CorrigeLocadosModel existeProdutoModalidade = jaPossuiProduto.Result.FirstOrDefault(p =>
                p.Modalidade.Equals(produto.Modalidade) &
                p.CodProduto == produto.CodProduto &
                p.CodInterno != produto.CodInterno);

            if (existeProdutoModalidade != null)
                throw new Exception(
                    $@"O cliente já possui um produto {existeProdutoModalidade.CodProduto} - {existeProdutoModalidade.Descricao} em modalidade {existeProdutoModalidade.Modalidade} com data de entrega {existeProdutoModalidade.Data:dd/MM/yyyy} realizada pelo usuário {existeProdutoModalidade.Responsável}, edite o produto na Lista de Produtos Instalados no Cliente!");
        }

        public void Logout()
        {
            // The user is cleared before the layout hides the app and returns to the login loop.
            _usuarioLogado = null;
            Layout.Logout();
        }

        public async Task GravarLiberacao(string nome, string mensagem, int codUnidade)
        {
            await _context.Usuarios.GravarLiberacaoUsuario(nome, mensagem, codUnidade);
        }
        
        /// <summary>
        /// Takes characters 0, 1, 3 and 4 of DateTime.Now.ToString() in the current culture's
        /// format and maps each one through CriptoNumeroData. For example, the digits 1, 2, 0 and 5
        /// give "HIGL".
        /// </summary>
        public string ObterSenhaDia()
        {
            var hoje = DateTime.Now;
            return
                $"{CriptoNumeroData(Convert.ToInt32(hoje.ToString().Substring(0, 1)))}{CriptoNumeroData(Convert.ToInt32(hoje.ToString().Substring(1, 1)))}{CriptoNumeroData(Convert.ToInt32(hoje.ToString().Substring(3, 1)))}{CriptoNumeroData(Convert.ToInt32(hoje.ToString().Substring(4, 1)))}";
        }

        /// <summary>
        /// Digit n maps to the letter n places after G, so 0 gives G and 9 gives P. Any other
        /// number gives "ERRO".
        /// </summary>
        private string CriptoNumeroData(int num)
        {
            switch (num)
            {
                case 0:
                    return "G";

                case 1:
                    return "H";

                case 2:
                    return "I";

                case 3:
                    return "J";

                case 4:
                    return "K";

                case 5:
                    return "L";

                case 6:
                    return "M";

                case 7:
                    return "N";

                case 8:
                    return "O";

                case 9:
                    return "P";

                default:
                    return "ERRO";
            }
        }
    }
}
