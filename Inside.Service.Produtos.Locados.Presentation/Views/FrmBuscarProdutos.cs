/*
 * Shows the given products in a grid and filters them as the user types. A number matches product
 * codes that contain its digits; any other text matches descriptions, ignoring case. Enter, a
 * double-click or the button picks the selected row, and Escape picks nothing; either way the form
 * closes. CodProduto then holds the choice, with 0 meaning none.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Inside.Service.Produtos.Locados.Domain.Models;

namespace Inside.Service.Produtos.Locados.Presentation.Views
{
    public class FrmBuscarProdutos : FrmMaterialTemplate
    {
        /// <summary>
        /// Stays 0 on Escape, or when no row is selected or the code cell does not parse.
        /// </summary>
        public int CodProduto = 0;

        public IEnumerable<ProdutoModel> _produtos;

        /// <summary>
        /// Counts the rows of the current binding; adding rows is off, so no blank new row is
        /// counted.
        /// </summary>
        private int _totalListado => dgvListaProdutos.RowCount;

        private Panel pnContainer;
        private Panel pnPesquisar;
        private TextBox txtTextoProcurado;
        private DataGridView dgvListaProdutos;
        private DataGridViewTextBoxColumn codProdutoBS;
        private DataGridViewTextBoxColumn descricaoBS;
        private Label lblTotalListados;
        private Button btnSelecionar;

        public FrmBuscarProdutos(IEnumerable<ProdutoModel> produtos)
        {
            InitializeComponent();

            _produtos = produtos;

            // The search text is still empty here, and every description contains an empty string,
            // so the whole list is shown at first.
            FiltrarProdutos();
        }

        public string TextoProcurado
        {
            get
            {
                return this.txtTextoProcurado.Text;
            }
            set
            {
                this.txtTextoProcurado.Text = value;
            }
        }

        private int BuscarCodigoProdutoSelecionado()
        {
            // Reads the code cell's text and parses it, returning 0 when there is no selection or
            // the cell is empty.
            if (this.dgvListaProdutos.SelectedRows.Count > 0 && int.TryParse(this.dgvListaProdutos.SelectedRows[0].Cells["codProdutoBS"].Value?.ToString(), out int codigo))
                return codigo;

            return 0;
        }

        private void FiltrarProdutos()
        {
            var texto = this.TextoProcurado.Trim();

            // Matching is on digits, not on the number: "12" matches 12, 120 and 312, and "012"
            // parses to 12, so it matches the same codes.
            if (int.TryParse(texto, out int codigo))
                this.dgvListaProdutos.DataSource = _produtos.Where(p => p.CodProduto.ToString().Contains(codigo.ToString())).ToList();
            else
                this.dgvListaProdutos.DataSource = _produtos.Where(p => p.Descricao.ToLower().Contains(texto.ToLower())).ToList();

            this.lblTotalListados.Text = _totalListado > 0 ? $"{_totalListado} PRODUTOS LISTADOS" : "NENHUM PRODUTO ENCONTRADO";
        }

        private void Selecionar(int codigo)
        {
            this.CodProduto = codigo;
            // The code is set before Close, so it is ready as soon as the form closes.
            this.Close();
        }

        private void FrmBuscarProdutos_VisibleChanged(object sender, EventArgs e)
        {
            this.txtTextoProcurado.Select();
        }

        private void txtTextoProcurado_TextChanged(object sender, EventArgs e)
        {
            FiltrarProdutos();
        }

        private void ListaProdutos_KeyDown(object sender, KeyEventArgs e)
        {
            int index = this.dgvListaProdutos.SelectedRows.Count > 0 ? this.dgvListaProdutos.SelectedRows[0].Index : -1;

            // Arrow keys move the selection only from the search box; the grid handles its own
            // arrows. Down stops at the last row and Up stops at the first.
            if (sender == this.txtTextoProcurado && e.KeyCode == Keys.Down && index >= 0 && index + 1 < this.dgvListaProdutos.Rows.Count)
                this.dgvListaProdutos.Rows[index + 1].Selected = true;
            else if (sender == this.txtTextoProcurado && e.KeyCode == Keys.Up && index > 0)
                this.dgvListaProdutos.Rows[index - 1].Selected = true;
            else if (e.KeyCode == Keys.Enter)
                Selecionar(BuscarCodigoProdutoSelecionado());
            else if (e.KeyCode == Keys.Escape)
                Selecionar(0);
        }

        private void btnSelecionar_Click(object sender, EventArgs e)
        {
            Selecionar(BuscarCodigoProdutoSelecionado());
        }

        private void dgvListaProdutos_CellContentDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            Selecionar(BuscarCodigoProdutoSelecionado());
        }

        #region Designer

        /// <summary>
        /// The search box and the grid share one KeyDown handler. lblTitle, pnLogo and btnMinimizar
        /// belong to the base template.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnContainer = new System.Windows.Forms.Panel();
            this.pnPesquisar = new System.Windows.Forms.Panel();
            this.txtTextoProcurado = new System.Windows.Forms.TextBox();
            this.dgvListaProdutos = new System.Windows.Forms.DataGridView();
            this.codProdutoBS = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.descricaoBS = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lblTotalListados = new System.Windows.Forms.Label();
            this.btnSelecionar = new System.Windows.Forms.Button();
            this.pnContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvListaProdutos)).BeginInit();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.Text = "&SELECIONE O PRODUTO";
            // 
            // pnLogo
            // 
            this.pnLogo.Visible = false;
            // 
            // btnMinimizar
            // 
            this.btnMinimizar.Visible = false;
            // 
            // pnContainer
            // 
            this.pnContainer.Controls.Add(this.pnPesquisar);
            this.pnContainer.Controls.Add(this.txtTextoProcurado);
            this.pnContainer.Controls.Add(this.dgvListaProdutos);
            this.pnContainer.Controls.Add(this.lblTotalListados);
            this.pnContainer.Controls.Add(this.btnSelecionar);
            this.pnContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnContainer.Name = "pnContainer";
            // 
            // pnPesquisar
            // 
            this.pnPesquisar.BackgroundImage = global::Inside.Service.Produtos.Locados.Presentation.Properties.Resources.icons8_pesquisar_24;
            this.pnPesquisar.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pnPesquisar.Location = new System.Drawing.Point(25, 17);
            this.pnPesquisar.Name = "pnPesquisar";
            this.pnPesquisar.Size = new System.Drawing.Size(25, 22);
            // 
            // txtTextoProcurado
            // 
            this.txtTextoProcurado.Location = new System.Drawing.Point(56, 13);
            this.txtTextoProcurado.Name = "txtTextoProcurado";
            this.txtTextoProcurado.Size = new System.Drawing.Size(402, 29);
            this.txtTextoProcurado.TabIndex = 1;
            this.txtTextoProcurado.TextChanged += new System.EventHandler(this.txtTextoProcurado_TextChanged);
            this.txtTextoProcurado.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ListaProdutos_KeyDown);
            // 
            // dgvListaProdutos
            // 
            this.dgvListaProdutos.AllowUserToAddRows = false;
            this.dgvListaProdutos.AllowUserToDeleteRows = false;
            this.dgvListaProdutos.AutoGenerateColumns = false;
            this.dgvListaProdutos.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.codProdutoBS,
            this.descricaoBS});
            this.dgvListaProdutos.Location = new System.Drawing.Point(25, 52);
            this.dgvListaProdutos.MultiSelect = false;
            this.dgvListaProdutos.Name = "dgvListaProdutos";
            this.dgvListaProdutos.ReadOnly = true;
            this.dgvListaProdutos.RowHeadersVisible = false;
            this.dgvListaProdutos.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvListaProdutos.Size = new System.Drawing.Size(433, 300);
            this.dgvListaProdutos.TabIndex = 2;
            this.dgvListaProdutos.CellContentDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvListaProdutos_CellContentDoubleClick);
            this.dgvListaProdutos.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ListaProdutos_KeyDown);
            // 
            // codProdutoBS
            // 
            this.codProdutoBS.DataPropertyName = "CodProduto";
            this.codProdutoBS.HeaderText = "Código";
            this.codProdutoBS.Name = "codProdutoBS";
            this.codProdutoBS.Width = 80;
            // 
            // descricaoBS
            // 
            this.descricaoBS.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.descricaoBS.DataPropertyName = "Descricao";
            this.descricaoBS.HeaderText = "Descrição";
            this.descricaoBS.Name = "descricaoBS";
            // 
            // lblTotalListados
            // 
            this.lblTotalListados.AutoSize = true;
            this.lblTotalListados.Location = new System.Drawing.Point(25, 370);
            this.lblTotalListados.Name = "lblTotalListados";
            // 
            // btnSelecionar
            // 
            this.btnSelecionar.Image = global::Inside.Service.Produtos.Locados.Presentation.Properties.Resources.icons8_selecionado_16;
            this.btnSelecionar.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnSelecionar.Location = new System.Drawing.Point(304, 364);
            this.btnSelecionar.Name = "btnSelecionar";
            this.btnSelecionar.Size = new System.Drawing.Size(154, 36);
            this.btnSelecionar.TabIndex = 3;
            this.btnSelecionar.Text = "Selecionar";
            this.btnSelecionar.Click += new System.EventHandler(this.btnSelecionar_Click);
            // 
            // FrmBuscarProdutos
            // 
            this.ClientSize = new System.Drawing.Size(484, 476);
            this.Controls.Add(this.pnContainer);
            this.Name = "FrmBuscarProdutos";
            this.Text = "FrmBuscarProdutos";
            this.VisibleChanged += new System.EventHandler(this.FrmBuscarProdutos_VisibleChanged);
            this.Controls.SetChildIndex(this.pnContainer, 0);
            this.pnContainer.ResumeLayout(false);
            this.pnContainer.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvListaProdutos)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
