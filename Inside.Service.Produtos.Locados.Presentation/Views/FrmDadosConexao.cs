/*
 * Window where the database server, database, login and password are entered. It prefills them
 * from the controller's saved settings. Testar only tries a connection and reports the outcome in
 * lblMensagem. Conectar asks the controller to start the connection, and on success sets
 * DialogResult to OK. Closing without OK yields Abort when the window was opened as first access,
 * otherwise Cancel.
 */
using System;
using System.Windows.Forms;
using Inside.Service.Produtos.Locados.Infra.Models;
using Inside.Service.Produtos.Locados.Presentation.Controllers;

namespace Inside.Service.Produtos.Locados.Presentation.Views
{
    public class FrmDadosConexao : FrmMaterialTemplate
    {
        private readonly Controller _controller;

        /// <summary>
        /// On first access closing this window ends the program (LayoutController reads Abort).
        /// </summary>
        private readonly bool _primeiroAcesso;

        private Label lblServidor;
        private TextBox txtServidor;
        private Label lblBase;
        private TextBox txtBase;
        private Label lblUsuario;
        private TextBox txtUsuario;
        private Label lblSenha;
        private TextBox txtSenha;
        private Label lblMensagem;
        private Button btnTestar;
        private Button btnConectar;

        public FrmDadosConexao(Controller controller, bool primeiroAcesso = false)
        {
            InitializeComponent();

            _controller = controller;
            _primeiroAcesso = primeiroAcesso;

            var dadosConexao = _controller.ObterDadosConexaoConfiguracoes();
            this.txtServidor.Text = dadosConexao.Servidor;
            this.txtBase.Text = dadosConexao.Base;
            this.txtUsuario.Text = dadosConexao.Usuario;
            this.txtSenha.Text = dadosConexao.Senha;
        }

        private void btnTestar_Click(object sender, EventArgs e)
        {
            try
            {
                // A failed attempt surfaces as an exception whose message is shown in place; the
                // window stays open.
                _controller.TentativaConexao(txtServidor.Text, txtBase.Text, txtUsuario.Text, txtSenha.Text);
                this.lblMensagem.Text = "Conexão realizada com sucesso!";
            }
            catch (Exception ex)
            {
                this.lblMensagem.Text = ex.Message;
            }
        }

        private void btnConectar_Click(object sender, EventArgs e)
        {
            try
            {
                // DialogResult is set only after IniciarConexao returns without throwing, so a
                // failed connection keeps the window open with the error shown.
                _controller.IniciarConexao(new DadosConexao(txtServidor.Text, txtBase.Text, txtUsuario.Text, txtSenha.Text));
                this.DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                this.lblMensagem.Text = ex.Message;
            }
        }

        private void FrmDadosConexao_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only a successful Conectar leaves DialogResult at OK here; any other close, such as
            // the header's X, is turned into Abort or Cancel.
            if (this.DialogResult != DialogResult.OK)
                this.DialogResult = _primeiroAcesso ? DialogResult.Abort : DialogResult.Cancel;
        }

        #region Designer

        private void InitializeComponent()
        {
            this.lblServidor = new System.Windows.Forms.Label();
            this.txtServidor = new System.Windows.Forms.TextBox();
            this.lblBase = new System.Windows.Forms.Label();
            this.txtBase = new System.Windows.Forms.TextBox();
            this.lblUsuario = new System.Windows.Forms.Label();
            this.txtUsuario = new System.Windows.Forms.TextBox();
            this.lblSenha = new System.Windows.Forms.Label();
            this.txtSenha = new System.Windows.Forms.TextBox();
            this.lblMensagem = new System.Windows.Forms.Label();
            this.btnTestar = new System.Windows.Forms.Button();
            this.btnConectar = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.Text = "DADOS DE CONEXÃO";
            // 
            // lblServidor
            // 
            this.lblServidor.AutoSize = true;
            this.lblServidor.Location = new System.Drawing.Point(24, 72);
            this.lblServidor.Name = "lblServidor";
            this.lblServidor.Text = "Servidor";
            // 
            // txtServidor
            // 
            this.txtServidor.Location = new System.Drawing.Point(130, 69);
            this.txtServidor.Name = "txtServidor";
            this.txtServidor.Size = new System.Drawing.Size(330, 29);
            this.txtServidor.TabIndex = 1;
            // 
            // lblBase
            // 
            this.lblBase.AutoSize = true;
            this.lblBase.Location = new System.Drawing.Point(24, 112);
            this.lblBase.Name = "lblBase";
            this.lblBase.Text = "Base";
            // 
            // txtBase
            // 
            this.txtBase.Location = new System.Drawing.Point(130, 109);
            this.txtBase.Name = "txtBase";
            this.txtBase.Size = new System.Drawing.Size(330, 29);
            this.txtBase.TabIndex = 2;
            // 
            // lblUsuario
            // 
            this.lblUsuario.AutoSize = true;
            this.lblUsuario.Location = new System.Drawing.Point(24, 152);
            this.lblUsuario.Name = "lblUsuario";
            this.lblUsuario.Text = "Usuário";
            // 
            // txtUsuario
            // 
            this.txtUsuario.Location = new System.Drawing.Point(130, 149);
            this.txtUsuario.Name = "txtUsuario";
            this.txtUsuario.Size = new System.Drawing.Size(330, 29);
            this.txtUsuario.TabIndex = 3;
            // 
            // lblSenha
            // 
            this.lblSenha.AutoSize = true;
            this.lblSenha.Location = new System.Drawing.Point(24, 192);
            this.lblSenha.Name = "lblSenha";
            this.lblSenha.Text = "Senha";
            // 
            // txtSenha
            // 
            this.txtSenha.Location = new System.Drawing.Point(130, 189);
            this.txtSenha.Name = "txtSenha";
            this.txtSenha.PasswordChar = '*';
            this.txtSenha.Size = new System.Drawing.Size(330, 29);
            this.txtSenha.TabIndex = 4;
            // 
            // lblMensagem
            // 
            this.lblMensagem.Location = new System.Drawing.Point(24, 228);
            this.lblMensagem.Name = "lblMensagem";
            this.lblMensagem.Size = new System.Drawing.Size(436, 44);
            // 
            // btnTestar
            // 
            this.btnTestar.Location = new System.Drawing.Point(200, 280);
            this.btnTestar.Name = "btnTestar";
            this.btnTestar.Size = new System.Drawing.Size(126, 36);
            this.btnTestar.TabIndex = 5;
            this.btnTestar.Text = "Testar";
            this.btnTestar.Click += new System.EventHandler(this.btnTestar_Click);
            // 
            // btnConectar
            // 
            this.btnConectar.Location = new System.Drawing.Point(334, 280);
            this.btnConectar.Name = "btnConectar";
            this.btnConectar.Size = new System.Drawing.Size(126, 36);
            this.btnConectar.TabIndex = 6;
            this.btnConectar.Text = "Conectar";
            this.btnConectar.Click += new System.EventHandler(this.btnConectar_Click);
            // 
            // FrmDadosConexao
            // 
            this.AcceptButton = this.btnConectar;
            this.ClientSize = new System.Drawing.Size(484, 336);
            this.Controls.Add(this.lblServidor);
            this.Controls.Add(this.txtServidor);
            this.Controls.Add(this.lblBase);
            this.Controls.Add(this.txtBase);
            this.Controls.Add(this.lblUsuario);
            this.Controls.Add(this.txtUsuario);
            this.Controls.Add(this.lblSenha);
            this.Controls.Add(this.txtSenha);
            this.Controls.Add(this.lblMensagem);
            this.Controls.Add(this.btnTestar);
            this.Controls.Add(this.btnConectar);
            this.Name = "FrmDadosConexao";
            this.Text = "Dados de Conexão";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmDadosConexao_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
