/*
 * Base for the connection and login windows: a borderless, screen-centred form with a 56-pixel
 * header docked at the top, holding a logo, a title that subclasses rewrite, and flat minimise and
 * close buttons. Close raises FormClosing, so subclass handlers still run.
 */
using System;
using System.Windows.Forms;

namespace Inside.Service.Produtos.Locados.Presentation.Views
{
    /// <summary>
    /// The base of every window: borderless, with a header holding the logo, the title, minimise and close.
    /// </summary>
    public class FrmMaterialTemplate : Form
    {
        private Panel pnCabecalho;
        private Button btnFechar;
        protected Panel pnLogo;
        protected Label lblTitle;
        protected Button btnMinimizar;

        public FrmMaterialTemplate()
        {
            InitializeComponent();
        }

        private void btnMinimizar_Click(object sender, EventArgs e)
        {
            this.WindowState = FormWindowState.Minimized;
        }

        private void btnFechar_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        #region Designer

        private void InitializeComponent()
        {
            this.pnCabecalho = new System.Windows.Forms.Panel();
            this.pnLogo = new System.Windows.Forms.Panel();
            this.lblTitle = new System.Windows.Forms.Label();
            this.btnMinimizar = new System.Windows.Forms.Button();
            this.btnFechar = new System.Windows.Forms.Button();
            this.pnCabecalho.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnCabecalho
            // 
            this.pnCabecalho.Controls.Add(this.pnLogo);
            this.pnCabecalho.Controls.Add(this.lblTitle);
            this.pnCabecalho.Controls.Add(this.btnMinimizar);
            this.pnCabecalho.Controls.Add(this.btnFechar);
            this.pnCabecalho.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnCabecalho.Name = "pnCabecalho";
            this.pnCabecalho.Size = new System.Drawing.Size(484, 56);
            // 
            // pnLogo
            // 
            this.pnLogo.BackgroundImage = global::Inside.Service.Produtos.Locados.Presentation.Properties.Resources.LogoInside_mini;
            this.pnLogo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pnLogo.Location = new System.Drawing.Point(12, 16);
            this.pnLogo.Name = "pnLogo";
            this.pnLogo.Size = new System.Drawing.Size(24, 24);
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Location = new System.Drawing.Point(44, 20);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Text = "PRODUTOS LOCADOS";
            // 
            // btnMinimizar
            // 
            this.btnMinimizar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnMinimizar.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnMinimizar.Location = new System.Drawing.Point(412, 12);
            this.btnMinimizar.Name = "btnMinimizar";
            this.btnMinimizar.Size = new System.Drawing.Size(32, 32);
            this.btnMinimizar.TabStop = false;
            this.btnMinimizar.Text = "_";
            this.btnMinimizar.Click += new System.EventHandler(this.btnMinimizar_Click);
            // 
            // btnFechar
            // 
            this.btnFechar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnFechar.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnFechar.Location = new System.Drawing.Point(446, 12);
            this.btnFechar.Name = "btnFechar";
            this.btnFechar.Size = new System.Drawing.Size(32, 32);
            this.btnFechar.TabStop = false;
            this.btnFechar.Text = "X";
            this.btnFechar.Click += new System.EventHandler(this.btnFechar_Click);
            // 
            // FrmMaterialTemplate
            // 
            this.ClientSize = new System.Drawing.Size(484, 300);
            this.Controls.Add(this.pnCabecalho);
            this.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FrmMaterialTemplate";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.pnCabecalho.ResumeLayout(false);
            this.pnCabecalho.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
