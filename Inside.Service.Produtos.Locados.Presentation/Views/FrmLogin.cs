/*
 * Login window: the user box is prefilled with the controller's last saved user. Entrar awaits the
 * controller's Login, then sets DialogResult to OK on success or shows the exception's message.
 * Closing without OK exits the whole process.
 */
using System;
using System.Windows.Forms;
using Inside.Service.Produtos.Locados.Presentation.Controllers;

namespace Inside.Service.Produtos.Locados.Presentation.Views
{
    public class FrmLogin : FrmMaterialTemplate
    {
        private readonly Controller _controller;

        private Label lblUsuario;
        private TextBox txtUsuario;
        private Label lblSenha;
        private TextBox txtSenha;
        private Label lblMensagem;
        private Button btnEntrar;

        public FrmLogin(Controller controller)
        {
            InitializeComponent();

            _controller = controller;
            this.txtUsuario.Text = _controller.ObterUltimoUsuarioConfiguracoes();
        }

        /// <summary>
        /// Event handlers must return void, hence async void; exceptions from the awaited Login
        /// still land in this catch and show in lblMensagem.
        /// </summary>
        private async void btnEntrar_Click(object sender, EventArgs e)
        {
            try
            {
                await _controller.Login(txtUsuario.Text, txtSenha.Text);
                this.DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                this.lblMensagem.Text = ex.Message;
            }
        }

        private void FrmLogin_FormClosing(object sender, FormClosingEventArgs e)
        {
            // LayoutController shows this window again until the login succeeds, so closing it ends the program.
            if (this.DialogResult != DialogResult.OK)
                Environment.Exit(0);
        }

        #region Designer

        private void InitializeComponent()
        {
            this.lblUsuario = new System.Windows.Forms.Label();
            this.txtUsuario = new System.Windows.Forms.TextBox();
            this.lblSenha = new System.Windows.Forms.Label();
            this.txtSenha = new System.Windows.Forms.TextBox();
            this.lblMensagem = new System.Windows.Forms.Label();
            this.btnEntrar = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.Text = "LOGIN";
            // 
            // lblUsuario
            // 
            this.lblUsuario.AutoSize = true;
            this.lblUsuario.Location = new System.Drawing.Point(24, 72);
            this.lblUsuario.Name = "lblUsuario";
            this.lblUsuario.Text = "Usuário";
            // 
            // txtUsuario
            // 
            this.txtUsuario.Location = new System.Drawing.Point(130, 69);
            this.txtUsuario.Name = "txtUsuario";
            this.txtUsuario.Size = new System.Drawing.Size(330, 29);
            this.txtUsuario.TabIndex = 1;
            // 
            // lblSenha
            // 
            this.lblSenha.AutoSize = true;
            this.lblSenha.Location = new System.Drawing.Point(24, 112);
            this.lblSenha.Name = "lblSenha";
            this.lblSenha.Text = "Senha";
            // 
            // txtSenha
            // 
            this.txtSenha.Location = new System.Drawing.Point(130, 109);
            this.txtSenha.Name = "txtSenha";
            this.txtSenha.PasswordChar = '*';
            this.txtSenha.Size = new System.Drawing.Size(330, 29);
            this.txtSenha.TabIndex = 2;
            // 
            // lblMensagem
            // 
            this.lblMensagem.Location = new System.Drawing.Point(24, 148);
            this.lblMensagem.Name = "lblMensagem";
            this.lblMensagem.Size = new System.Drawing.Size(436, 44);
            // 
            // btnEntrar
            // 
            this.btnEntrar.Location = new System.Drawing.Point(334, 200);
            this.btnEntrar.Name = "btnEntrar";
            this.btnEntrar.Size = new System.Drawing.Size(126, 36);
            this.btnEntrar.TabIndex = 3;
            this.btnEntrar.Text = "Entrar";
            this.btnEntrar.Click += new System.EventHandler(this.btnEntrar_Click);
            // 
            // FrmLogin
            // 
            this.AcceptButton = this.btnEntrar;
            this.ClientSize = new System.Drawing.Size(484, 256);
            this.Controls.Add(this.lblUsuario);
            this.Controls.Add(this.txtUsuario);
            this.Controls.Add(this.lblSenha);
            this.Controls.Add(this.txtSenha);
            this.Controls.Add(this.lblMensagem);
            this.Controls.Add(this.btnEntrar);
            this.Name = "FrmLogin";
            this.Text = "Login";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmLogin_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
