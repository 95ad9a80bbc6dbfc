/*
 * Keeps the found client, the found product and the key of the row being edited in fields that all
 * the button handlers share. Searching a client sets `_cliente` and fills the grid with that
 * client's installed products. Searching a product sets `_produto`. Gravar builds a record from
 * those fields and the inputs, saves it, logs the action, reloads the grid and clears the product
 * inputs. Editar copies the selected row into the inputs, and Excluir removes the selected row
 * after a confirmation. A client has to be found first, because listing and logging both read
 * `_cliente`.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Inside.Service.Produtos.Locados.Domain.Models;
using Inside.Service.Produtos.Locados.Presentation.Controllers;
using Inside.Service.Produtos.Locados.Presentation.Views;

namespace Inside.Service.Produtos.Locados.Presentation
{
    /// <summary>
    /// The main window. Its constructor runs the start (the connection window, then the login); then the user
    /// picks a unit and a client, and adds, edits or deletes the products installed at that client.
    /// </summary>
    public class App : FrmMaterialTemplate
    {
        private readonly Controller _controller;
        private ClienteModel _cliente;
        private ProdutoModel _produto;

        /// <summary>
        /// Zero for a new row; Editar sets the chosen row's, so that Gravar updates it.
        /// </summary>
        private int _codInterno;

        public Label UsuarioLogado;
        private Button btnLogout;
        private Label lblUnidade;
        private ComboBox cbUnidade;
        private Label lblClienteTitulo;
        private TextBox txtCliente;
        private Button btnBuscarCliente;
        private Label lblCliente;
        private DataGridView dgvProdutosInstalados;
        private DataGridViewTextBoxColumn codProdutoBS;
        private DataGridViewTextBoxColumn descricaoBS;
        private DataGridViewTextBoxColumn quantidadeBS;
        private DataGridViewTextBoxColumn dataBS;
        private DataGridViewTextBoxColumn modalidadeBS;
        private DataGridViewTextBoxColumn responsavelBS;
        private DataGridViewTextBoxColumn observacaoBS;
        private Label lblProdutoTitulo;
        private TextBox txtProduto;
        private Button btnBuscarProduto;
        private Label lblProduto;
        private Label lblQuantidade;
        private NumericUpDown nudQuantidade;
        private Label lblData;
        private DateTimePicker dtpData;
        private Label lblModalidade;
        private ComboBox cbModalidade;
        private Label lblObservacao;
        private TextBox txtObservacao;
        private Label lblMensagem;
        private Button btnEditar;
        private Button btnExcluir;
        private Button btnGravar;

        public App()
        {
            InitializeComponent();

            // The controller gets this form, and the connection step runs inside the constructor,
            // before any unit is loaded into the combo.
            _controller = new Controller(this);
            _controller.ExibirDadosConexao();

            // The user has logged in by now.
            this.cbUnidade.DataSource = _controller.BuscarUnidades().Result.ToList();
        }

        /// <summary>
        /// Casts the combo's selected item, which is null while the list is empty, so callers that
        /// read its members need a unit loaded.
        /// </summary>
        private UnidadeModel Unidade => (UnidadeModel)this.cbUnidade.SelectedItem;

        /// <summary>
        /// Returns the bound object of the selected row, or null when nothing is selected;
        /// MultiSelect is off, so at most one row can be selected.
        /// </summary>
        private CorrigeLocadosModel ProdutoInstaladoSelecionado =>
            this.dgvProdutosInstalados.SelectedRows.Count > 0 ? (CorrigeLocadosModel)this.dgvProdutosInstalados.SelectedRows[0].DataBoundItem : null;

        private async void btnBuscarCliente_Click(object sender, EventArgs e)
        {
            var cliente = await _controller.BuscarCliente(txtCliente.Text, Unidade.CodUnidade);
            // A code of zero means no client was found, so the earlier client and its grid stay as
            // they were.
            if (cliente.CodCliente == 0)
                return;

            _cliente = cliente;
            this.lblCliente.Text = $"{cliente.CodCliente} - {cliente.Nome}";
            await ListarProdutosInstalados();
        }

        private async Task ListarProdutosInstalados()
        {
            // Binds a new list on every call, so the grid shows the stored state after each
            // change; it needs `_cliente` set.
            this.dgvProdutosInstalados.DataSource = (await _controller.BuscarProdutosInstaladosCliente(_cliente.CodCliente)).ToList();
        }

        private async void btnBuscarProduto_Click(object sender, EventArgs e)
        {
            var produto = await _controller.BuscarProduto(txtProduto.Text, Unidade.CodUnidade);
            // As with the client, a code of zero keeps the previously found product.
            if (produto.CodProduto == 0)
                return;

            _produto = produto;
            this.lblProduto.Text = $"{produto.CodProduto} - {produto.Descricao}";
        }

        private async void btnGravar_Click(object sender, EventArgs e)
        {
            try
            {
                // A missing client or product becomes code 0 through `??`; for example, with no
                // product searched, CodProduto is 0 and Descricao is null. Only the date part of
                // the picker is kept.
                var produto = new CorrigeLocadosModel
                {
                    CodInterno = _codInterno,
                    CodCliente = _cliente?.CodCliente ?? 0,
                    CodProduto = _produto?.CodProduto ?? 0,
                    Descricao = _produto?.Descricao,
                    Quantidade = nudQuantidade.Value,
                    Data = dtpData.Value.Date,
                    Modalidade = cbModalidade.Text,
                    Responsável = _controller.ObterUsuarioLogado().Nome,
                    Observação = txtObservacao.Text
                };

                _controller.GravarProdutoCliente(produto);
                // The action word comes from `_codInterno`: after Editar on a row with CodInterno
                // 17 it is "Alterou", and for a new entry (0) it is "Incluiu". This has to run
                // before LimparCampos, which resets that key.
                await GravarLiberacao(_codInterno > 0 ? "Alterou" : "Incluiu", produto);
                await ListarProdutosInstalados();
                // Runs only after a successful save and reload, so on an error the inputs stay
                // filled and the message shows in the label.
                LimparCampos();
            }
            catch (Exception ex)
            {
                this.lblMensagem.Text = ex.Message;
            }
        }

        private void btnEditar_Click(object sender, EventArgs e)
        {
            var produto = ProdutoInstaladoSelecionado;
            if (produto == null)
                return;

            // Keeps the client and rebuilds `_produto` from the row, so Gravar sends the same
            // product unless the user searches another one.
            _codInterno = produto.CodInterno;
            _produto = new ProdutoModel { CodProduto = produto.CodProduto, Descricao = produto.Descricao };
            this.lblProduto.Text = $"{produto.CodProduto} - {produto.Descricao}";
            this.nudQuantidade.Value = produto.Quantidade;
            this.dtpData.Value = produto.Data;
            this.cbModalidade.Text = produto.Modalidade;
            this.txtObservacao.Text = produto.Observação;
        }

        private async void btnExcluir_Click(object sender, EventArgs e)
        {
            var produto = ProdutoInstaladoSelecionado;
            // Nothing happens unless a row is selected and the user answers Yes.
            if (produto == null || MessageBox.Show($"Excluir o produto {produto} do cliente?", "Excluir", MessageBoxButtons.YesNo) != DialogResult.Yes)
                return;

            // The log still uses the removed row's object, which stays in memory after the delete.
            await _controller.EliminarProdutoCliente(produto.CodInterno);
            await GravarLiberacao("Excluiu", produto);
            await ListarProdutosInstalados();
        }

        private async Task GravarLiberacao(string acao, CorrigeLocadosModel produto)
        {
            var nome = _controller.ObterUsuarioLogado().Nome;
            // Uses whichever unit is selected in the combo now, which may differ from the one
            // chosen when the client was searched.
            await _controller.GravarLiberacao(nome, $"Produtos Locados: {nome} {acao} o produto {produto} do cliente {_cliente.CodCliente} - {_cliente.Nome}, unidade {Unidade.Descricao}", Unidade.CodUnidade);
        }

        private void LimparCampos()
        {
            // A zero key makes the next Gravar an insert. The date, the client and the grid are
            // left as they are.
            _codInterno = 0;
            _produto = null;
            this.txtProduto.Text = this.lblProduto.Text = this.txtObservacao.Text = this.lblMensagem.Text = string.Empty;
            this.nudQuantidade.Value = 0;
            this.cbModalidade.SelectedIndex = -1;
        }

        private void btnLogout_Click(object sender, EventArgs e)
        {
            _controller.Logout();
        }

        private void App_FormClosed(object sender, FormClosedEventArgs e)
        {
            _controller.Desconectar();
        }

        #region Designer

        /// <summary>
        /// AutoGenerateColumns is off, so the grid shows only these columns. Each one binds by
        /// DataPropertyName, including the accented names, which must match the model's property
        /// names exactly.
        /// </summary>
        private void InitializeComponent()
        {
            this.UsuarioLogado = new System.Windows.Forms.Label();
            this.btnLogout = new System.Windows.Forms.Button();
            this.lblUnidade = new System.Windows.Forms.Label();
            this.cbUnidade = new System.Windows.Forms.ComboBox();
            this.lblClienteTitulo = new System.Windows.Forms.Label();
            this.txtCliente = new System.Windows.Forms.TextBox();
            this.btnBuscarCliente = new System.Windows.Forms.Button();
            this.lblCliente = new System.Windows.Forms.Label();
            this.dgvProdutosInstalados = new System.Windows.Forms.DataGridView();
            this.codProdutoBS = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.descricaoBS = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.quantidadeBS = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataBS = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.modalidadeBS = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.responsavelBS = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.observacaoBS = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lblProdutoTitulo = new System.Windows.Forms.Label();
            this.txtProduto = new System.Windows.Forms.TextBox();
            this.btnBuscarProduto = new System.Windows.Forms.Button();
            this.lblProduto = new System.Windows.Forms.Label();
            this.lblQuantidade = new System.Windows.Forms.Label();
            this.nudQuantidade = new System.Windows.Forms.NumericUpDown();
            this.lblData = new System.Windows.Forms.Label();
            this.dtpData = new System.Windows.Forms.DateTimePicker();
            this.lblModalidade = new System.Windows.Forms.Label();
            this.cbModalidade = new System.Windows.Forms.ComboBox();
            this.lblObservacao = new System.Windows.Forms.Label();
            this.txtObservacao = new System.Windows.Forms.TextBox();
            this.lblMensagem = new System.Windows.Forms.Label();
            this.btnEditar = new System.Windows.Forms.Button();
            this.btnExcluir = new System.Windows.Forms.Button();
            this.btnGravar = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // UsuarioLogado
            // 
            this.UsuarioLogado.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.UsuarioLogado.Location = new System.Drawing.Point(560, 68);
            this.UsuarioLogado.Name = "UsuarioLogado";
            this.UsuarioLogado.Size = new System.Drawing.Size(200, 24);
            this.UsuarioLogado.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // btnLogout
            // 
            this.btnLogout.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnLogout.Location = new System.Drawing.Point(770, 62);
            this.btnLogout.Name = "btnLogout";
            this.btnLogout.Size = new System.Drawing.Size(100, 34);
            this.btnLogout.TabIndex = 20;
            this.btnLogout.Text = "Sair";
            this.btnLogout.Click += new System.EventHandler(this.btnLogout_Click);
            // 
            // lblUnidade
            // 
            this.lblUnidade.AutoSize = true;
            this.lblUnidade.Location = new System.Drawing.Point(14, 68);
            this.lblUnidade.Name = "lblUnidade";
            this.lblUnidade.Text = "Unidade";
            // 
            // cbUnidade
            // 
            this.cbUnidade.DisplayMember = "Descricao";
            this.cbUnidade.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbUnidade.Location = new System.Drawing.Point(120, 65);
            this.cbUnidade.Name = "cbUnidade";
            this.cbUnidade.Size = new System.Drawing.Size(330, 29);
            this.cbUnidade.TabIndex = 1;
            // 
            // lblClienteTitulo
            // 
            this.lblClienteTitulo.AutoSize = true;
            this.lblClienteTitulo.Location = new System.Drawing.Point(14, 108);
            this.lblClienteTitulo.Name = "lblClienteTitulo";
            this.lblClienteTitulo.Text = "Cliente";
            // 
            // txtCliente
            // 
            this.txtCliente.Location = new System.Drawing.Point(120, 105);
            this.txtCliente.Name = "txtCliente";
            this.txtCliente.Size = new System.Drawing.Size(200, 29);
            this.txtCliente.TabIndex = 2;
            // 
            // btnBuscarCliente
            // 
            this.btnBuscarCliente.Location = new System.Drawing.Point(326, 103);
            this.btnBuscarCliente.Name = "btnBuscarCliente";
            this.btnBuscarCliente.Size = new System.Drawing.Size(90, 34);
            this.btnBuscarCliente.TabIndex = 3;
            this.btnBuscarCliente.Text = "Buscar";
            this.btnBuscarCliente.Click += new System.EventHandler(this.btnBuscarCliente_Click);
            // 
            // lblCliente
            // 
            this.lblCliente.AutoSize = true;
            this.lblCliente.Location = new System.Drawing.Point(430, 108);
            this.lblCliente.Name = "lblCliente";
            // 
            // dgvProdutosInstalados
            // 
            this.dgvProdutosInstalados.AllowUserToAddRows = false;
            this.dgvProdutosInstalados.AllowUserToDeleteRows = false;
            this.dgvProdutosInstalados.AutoGenerateColumns = false;
            this.dgvProdutosInstalados.Location = new System.Drawing.Point(14, 145);
            this.dgvProdutosInstalados.MultiSelect = false;
            this.dgvProdutosInstalados.Name = "dgvProdutosInstalados";
            this.dgvProdutosInstalados.ReadOnly = true;
            this.dgvProdutosInstalados.RowHeadersVisible = false;
            this.dgvProdutosInstalados.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvProdutosInstalados.Size = new System.Drawing.Size(856, 230);
            this.dgvProdutosInstalados.TabIndex = 4;
            this.dgvProdutosInstalados.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.codProdutoBS,
            this.descricaoBS,
            this.quantidadeBS,
            this.dataBS,
            this.modalidadeBS,
            this.responsavelBS,
            this.observacaoBS});
            // 
            // codProdutoBS
            // 
            this.codProdutoBS.DataPropertyName = "CodProduto";
            this.codProdutoBS.HeaderText = "Produto";
            this.codProdutoBS.Name = "codProdutoBS";
            this.codProdutoBS.Width = 70;
            // 
            // descricaoBS
            // 
            this.descricaoBS.DataPropertyName = "Descricao";
            this.descricaoBS.HeaderText = "Descrição";
            this.descricaoBS.Name = "descricaoBS";
            this.descricaoBS.Width = 200;
            // 
            // quantidadeBS
            // 
            this.quantidadeBS.DataPropertyName = "Quantidade";
            this.quantidadeBS.HeaderText = "Qtde";
            this.quantidadeBS.Name = "quantidadeBS";
            this.quantidadeBS.Width = 60;
            // 
            // dataBS
            // 
            this.dataBS.DataPropertyName = "Data";
            this.dataBS.HeaderText = "Data";
            this.dataBS.Name = "dataBS";
            this.dataBS.Width = 100;
            // 
            // modalidadeBS
            // 
            this.modalidadeBS.DataPropertyName = "Modalidade";
            this.modalidadeBS.HeaderText = "Modalidade";
            this.modalidadeBS.Name = "modalidadeBS";
            this.modalidadeBS.Width = 100;
            // 
            // responsavelBS
            // 
            this.responsavelBS.DataPropertyName = "Responsável";
            this.responsavelBS.HeaderText = "Responsável";
            this.responsavelBS.Name = "responsavelBS";
            this.responsavelBS.Width = 100;
            // 
            // observacaoBS
            // 
            this.observacaoBS.DataPropertyName = "Observação";
            this.observacaoBS.HeaderText = "Observação";
            this.observacaoBS.Name = "observacaoBS";
            this.observacaoBS.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            // 
            // lblProdutoTitulo
            // 
            this.lblProdutoTitulo.AutoSize = true;
            this.lblProdutoTitulo.Location = new System.Drawing.Point(14, 393);
            this.lblProdutoTitulo.Name = "lblProdutoTitulo";
            this.lblProdutoTitulo.Text = "Produto";
            // 
            // txtProduto
            // 
            this.txtProduto.Location = new System.Drawing.Point(120, 390);
            this.txtProduto.Name = "txtProduto";
            this.txtProduto.Size = new System.Drawing.Size(200, 29);
            this.txtProduto.TabIndex = 5;
            // 
            // btnBuscarProduto
            // 
            this.btnBuscarProduto.Location = new System.Drawing.Point(326, 388);
            this.btnBuscarProduto.Name = "btnBuscarProduto";
            this.btnBuscarProduto.Size = new System.Drawing.Size(90, 34);
            this.btnBuscarProduto.TabIndex = 6;
            this.btnBuscarProduto.Text = "Buscar";
            this.btnBuscarProduto.Click += new System.EventHandler(this.btnBuscarProduto_Click);
            // 
            // lblProduto
            // 
            this.lblProduto.AutoSize = true;
            this.lblProduto.Location = new System.Drawing.Point(430, 393);
            this.lblProduto.Name = "lblProduto";
            // 
            // lblQuantidade
            // 
            this.lblQuantidade.AutoSize = true;
            this.lblQuantidade.Location = new System.Drawing.Point(14, 433);
            this.lblQuantidade.Name = "lblQuantidade";
            this.lblQuantidade.Text = "Quantidade";
            // 
            // nudQuantidade
            // 
            this.nudQuantidade.DecimalPlaces = 2;
            this.nudQuantidade.Location = new System.Drawing.Point(120, 430);
            this.nudQuantidade.Maximum = new decimal(new int[] { 1000000, 0, 0, 0 });
            this.nudQuantidade.Name = "nudQuantidade";
            this.nudQuantidade.Size = new System.Drawing.Size(110, 29);
            this.nudQuantidade.TabIndex = 7;
            // 
            // lblData
            // 
            this.lblData.AutoSize = true;
            this.lblData.Location = new System.Drawing.Point(240, 433);
            this.lblData.Name = "lblData";
            this.lblData.Text = "Data";
            // 
            // dtpData
            // 
            this.dtpData.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpData.Location = new System.Drawing.Point(290, 430);
            this.dtpData.Name = "dtpData";
            this.dtpData.Size = new System.Drawing.Size(140, 29);
            this.dtpData.TabIndex = 8;
            // 
            // lblModalidade
            // 
            this.lblModalidade.AutoSize = true;
            this.lblModalidade.Location = new System.Drawing.Point(450, 433);
            this.lblModalidade.Name = "lblModalidade";
            this.lblModalidade.Text = "Modalidade";
            // 
            // cbModalidade
            // 
            this.cbModalidade.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbModalidade.Location = new System.Drawing.Point(550, 430);
            this.cbModalidade.Name = "cbModalidade";
            this.cbModalidade.Size = new System.Drawing.Size(160, 29);
            this.cbModalidade.TabIndex = 9;
            this.cbModalidade.Items.AddRange(new object[] {
            "Venda",
            "Locado",
            "Empréstimo",
            "Garantia",
            "Gratifica",
            "Manutenção"});
            // 
            // lblObservacao
            // 
            this.lblObservacao.AutoSize = true;
            this.lblObservacao.Location = new System.Drawing.Point(14, 473);
            this.lblObservacao.Name = "lblObservacao";
            this.lblObservacao.Text = "Observação";
            // 
            // txtObservacao
            // 
            this.txtObservacao.Location = new System.Drawing.Point(120, 470);
            this.txtObservacao.Name = "txtObservacao";
            this.txtObservacao.Size = new System.Drawing.Size(750, 29);
            this.txtObservacao.TabIndex = 10;
            // 
            // lblMensagem
            // 
            this.lblMensagem.Location = new System.Drawing.Point(14, 510);
            this.lblMensagem.Name = "lblMensagem";
            this.lblMensagem.Size = new System.Drawing.Size(520, 80);
            // 
            // btnEditar
            // 
            this.btnEditar.Location = new System.Drawing.Point(550, 515);
            this.btnEditar.Name = "btnEditar";
            this.btnEditar.Size = new System.Drawing.Size(100, 34);
            this.btnEditar.TabIndex = 11;
            this.btnEditar.Text = "Editar";
            this.btnEditar.Click += new System.EventHandler(this.btnEditar_Click);
            // 
            // btnExcluir
            // 
            this.btnExcluir.Location = new System.Drawing.Point(660, 515);
            this.btnExcluir.Name = "btnExcluir";
            this.btnExcluir.Size = new System.Drawing.Size(100, 34);
            this.btnExcluir.TabIndex = 12;
            this.btnExcluir.Text = "Excluir";
            this.btnExcluir.Click += new System.EventHandler(this.btnExcluir_Click);
            // 
            // btnGravar
            // 
            this.btnGravar.Location = new System.Drawing.Point(770, 515);
            this.btnGravar.Name = "btnGravar";
            this.btnGravar.Size = new System.Drawing.Size(100, 34);
            this.btnGravar.TabIndex = 13;
            this.btnGravar.Text = "Gravar";
            this.btnGravar.Click += new System.EventHandler(this.btnGravar_Click);
            // 
            // App
            // 
            this.ClientSize = new System.Drawing.Size(884, 600);
            this.Controls.Add(this.UsuarioLogado);
            this.Controls.Add(this.btnLogout);
            this.Controls.Add(this.lblUnidade);
            this.Controls.Add(this.cbUnidade);
            this.Controls.Add(this.lblClienteTitulo);
            this.Controls.Add(this.txtCliente);
            this.Controls.Add(this.btnBuscarCliente);
            this.Controls.Add(this.lblCliente);
            this.Controls.Add(this.dgvProdutosInstalados);
            this.Controls.Add(this.lblProdutoTitulo);
            this.Controls.Add(this.txtProduto);
            this.Controls.Add(this.btnBuscarProduto);
            this.Controls.Add(this.lblProduto);
            this.Controls.Add(this.lblQuantidade);
            this.Controls.Add(this.nudQuantidade);
            this.Controls.Add(this.lblData);
            this.Controls.Add(this.dtpData);
            this.Controls.Add(this.lblModalidade);
            this.Controls.Add(this.cbModalidade);
            this.Controls.Add(this.lblObservacao);
            this.Controls.Add(this.txtObservacao);
            this.Controls.Add(this.lblMensagem);
            this.Controls.Add(this.btnEditar);
            this.Controls.Add(this.btnExcluir);
            this.Controls.Add(this.btnGravar);
            this.Name = "App";
            this.Text = "Produtos Locados";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.App_FormClosed);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
