using System;
using System.Windows.Forms;
using Inside.Service.Produtos.Locados.Presentation.Controllers;
using Inside.Service.Produtos.Locados.Presentation.Views;

namespace Inside.Service.Produtos.Locados.Presentation
{
    /// <summary>
    /// The main window. Its constructor runs the start: the connection window, then the login.
    /// </summary>
    public class App : FrmMaterialTemplate
    {
        private readonly Controller _controller;

        public Label UsuarioLogado;
        private Button btnLogout;

        public App()
        {
            InitializeComponent();

            _controller = new Controller(this);
            _controller.ExibirDadosConexao();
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

        private void InitializeComponent()
        {
            this.UsuarioLogado = new System.Windows.Forms.Label();
            this.btnLogout = new System.Windows.Forms.Button();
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
            this.btnLogout.Size = new System.Drawing.Size(100, 36);
            this.btnLogout.Text = "Sair";
            this.btnLogout.Click += new System.EventHandler(this.btnLogout_Click);
            // 
            // App
            // 
            this.ClientSize = new System.Drawing.Size(884, 600);
            this.Controls.Add(this.UsuarioLogado);
            this.Controls.Add(this.btnLogout);
            this.Name = "App";
            this.Text = "Produtos Locados";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.App_FormClosed);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
