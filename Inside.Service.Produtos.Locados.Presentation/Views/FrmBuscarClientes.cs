/*
 * Lets the user pick one client from a list passed to the constructor and reports the choice
 * through CodCliente. The grid starts with the whole list, and each edit of the search box runs
 * FiltrarClientes again to rebind the grid. While typing, Up and Down move the grid selection.
 * Enter, double-click or the button read the selected row's code and close the form; Escape closes
 * it with zero. The unfiltered list and the grid's DataSource are the state shared by these
 * handlers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Inside.Service.Produtos.Locados.Domain.Models;
using Inside.Service.Produtos.Locados.Presentation.Properties;

namespace Inside.Service.Produtos.Locados.Presentation.Views
{
    public class FrmBuscarClientes : FrmMaterialTemplate
    {
        /// <summary>
        /// Zero means cancelled or no valid selection; callers read this after the dialog closes.
        /// </summary>
        public int CodCliente = 0;

        /// <summary>
        /// The full list every filter starts from, so successive searches never narrow each other.
        /// It must not be null once text is typed, because the LINQ filters enumerate it.
        /// </summary>
        public IEnumerable<ClienteModel> _clientes;

        /// <summary>
        /// Counts the grid's rows, so it reflects the current filter, not the whole client list.
        /// </summary>
        private int _totalListado => dgvListaClientes.RowCount;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel pnContainer;
        private Button btnSelecionar;
        private Label lblTotalListados;
        private GroupBox groupBox1;
        private Panel panel1;
        private DataGridView dgvListaClientes;
        private DataGridViewTextBoxColumn codClienteBS;
        private DataGridViewTextBoxColumn nomeBS;
        private DataGridViewTextBoxColumn empresaBS;
        private DataGridViewTextBoxColumn unidadeBS;
        private Label label1;
        public TextBox txtTextoProcurado;
        private System.Windows.Forms.BindingSource clienteModelBindingSource;

        public FrmBuscarClientes(IEnumerable<ClienteModel> clientes)
        {
            // Must run first, since FiltrarClientes reads the text box and grid it creates.
            InitializeComponent();

            _clientes = clientes;

            // The text box is empty here, so the grid starts with every client.
            FiltrarClientes();
        }

        /// <summary>
        /// Setting this raises the text box's TextChanged event when the value changes, so the grid
        /// is filtered again.
        /// </summary>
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

        /// <summary>
        /// Reads the code from the grid row rather than from _clientes, because after filtering the
        /// row indexes no longer match positions in the full list. It finds the cell by the column
        /// name "codClienteBS" set in InitializeComponent, so renaming that column breaks the
        /// lookup.
        /// </summary>
        private int BuscarCodigoClienteSelecionado()
        {
            int index = BuscarIndexSelecionado();
            if (index >= 0)
            {
                // Returns zero, like cancelling, when no row is selected or the code cell is not
                // numeric.
                var valor = this.dgvListaClientes.Rows[index].Cells["codClienteBS"]?.Value.ToString();
                if (int.TryParse(valor, out int codigo))
                    return codigo;
            }

            return 0;
        }

        /// <summary>
        /// MultiSelect is off, so the first selected row is the only one; -1 when none.
        /// </summary>
        private int BuscarIndexSelecionado()
        {
            if (this.dgvListaClientes.SelectedRows.Count > 0)
                return this.dgvListaClientes.SelectedRows[0].Index;

            return -1;
        }

        /// <summary>
        /// Typing "ana" shows every name containing "ana", such as "Mariana". Typing "7" shows
        /// codes 7, 17 and 70. Text that is empty or only spaces shows the whole list again.
        /// </summary>
        private void FiltrarClientes()
        {
            if (this.TextoProcurado.Trim().Length > 0)
            {
                int codigo = 0;
                IEnumerable<ClienteModel> clientesEncontrados;

                if (int.TryParse(this.TextoProcurado.Trim(), out codigo))
                {
                    // Matches codes containing the typed digits; "012" becomes "12", so codes 12,
                    // 120 and 312 all match.
                    clientesEncontrados = _clientes.Where(c => c.CodCliente.ToString().Contains(codigo.ToString()));
                }
                else
                {
                    // Case-insensitive substring match on the client name.
                    clientesEncontrados = _clientes.Where(c => c.Nome.ToLower().Contains(this.TextoProcurado.ToLower()));
                }

               // The filtered query is turned into a List because a DataGridView binds only to
               // list sources, not to a plain IEnumerable.
               this.dgvListaClientes.DataSource = clientesEncontrados.ToList();
            }
            else
            {
                this.dgvListaClientes.DataSource = _clientes;
            }

            // RowCount is read after DataSource is assigned, so this must follow the binding.
            this.lblTotalListados.Text = _totalListado > 0 ? $"{_totalListado} CLIENTES LISTADOS" : "NENHUM CLIENTE ENCONTRADO";
        }

        private void FrmBuscarClientes_VisibleChanged(object sender, EventArgs e)
        {
            // Focus returns to the search box so typing goes straight to the filter.
            this.txtTextoProcurado.Select();
        }

        private void txtTextoProcurado_TextChanged(object sender, EventArgs e)
        {
            FiltrarClientes();
        }

        private void txtTextoProcurado_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Only the keys handled here are marked handled; the others still edit the search text.
                e.Handled = e.KeyCode == Keys.Down || e.KeyCode == Keys.Up || e.KeyCode == Keys.Enter || e.KeyCode == Keys.Escape;

                // The index is read before the key is tested. Up and Down change only the selected
                // row, and focus stays in the text box, so the user can keep typing.
                int index = BuscarIndexSelecionado();
                if (e.KeyCode == Keys.Down)
                {
                    // Stops at the last row and does nothing when no row is selected.
                    if (index >= 0 && index + 1 < dgvListaClientes.Rows.Count)
                    {
                        dgvListaClientes.Rows[index + 1].Selected = true;
                    }
                }
                else if (e.KeyCode == Keys.Up)
                {
                    // Stops at the first row.
                    if (index >= 0 && index - 1 >= 0)
                    {
                        dgvListaClientes.Rows[index - 1].Selected = true;
                    }
                }
                else if (e.KeyCode == Keys.Enter)
                {
                    // With no row selected this stores zero, the same result as Escape.
                    this.CodCliente = BuscarCodigoClienteSelecionado();
                    this.Close();
                }
                else if (e.KeyCode == Keys.Escape)
                {
                    this.CodCliente = 0;
                    this.Close();
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// The button, the double-click and the grid's Enter key all take this same path to the
        /// selected code.
        /// </summary>
        private void btnSelecionar_Click(object sender, EventArgs e)
        {
            this.CodCliente = BuscarCodigoClienteSelecionado();
            this.Close();
        }

        private void dgvListaClientes_CellContentDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            this.CodCliente = BuscarCodigoClienteSelecionado();
            this.Close();
        }

        /// <summary>
        /// Repeats the text box's Enter and Escape handling, so the dialog closes the same way when
        /// focus is on the grid.
        /// </summary>
        private void dgvListaClientes_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                this.CodCliente = BuscarCodigoClienteSelecionado();
                this.Close();
            }
            else if (e.KeyCode == Keys.Escape)
            {
                this.CodCliente = 0;
                this.Close();
            }
        }

        #region Designer

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets text and visibility on lblTitle, pnLogo and btnMinimizar, which come from
        /// FrmMaterialTemplate. The grid has AutoGenerateColumns off and binds four columns by
        /// DataPropertyName, with Empresa and Unidade hidden. MultiSelect is off and FullRowSelect
        /// is on, which BuscarIndexSelecionado depends on.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.pnContainer = new System.Windows.Forms.Panel();
            this.btnSelecionar = new System.Windows.Forms.Button();
            this.lblTotalListados = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.dgvListaClientes = new System.Windows.Forms.DataGridView();
            this.codClienteBS = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.nomeBS = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.empresaBS = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.unidadeBS = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clienteModelBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.label1 = new System.Windows.Forms.Label();
            this.txtTextoProcurado = new System.Windows.Forms.TextBox();
            this.pnContainer.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvListaClientes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clienteModelBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.Text = "&SELECIONE O CLIENTE";
            // 
            // pnLogo
            // 
            this.pnLogo.Location = new System.Drawing.Point(-198, 26);
            this.pnLogo.Visible = false;
            // 
            // btnMinimizar
            // 
            this.btnMinimizar.FlatAppearance.BorderSize = 0;
            this.btnMinimizar.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnMinimizar.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnMinimizar.Location = new System.Drawing.Point(43, 1);
            this.btnMinimizar.Visible = false;
            // 
            // pnContainer
            // 
            this.pnContainer.BackColor = System.Drawing.SystemColors.Control;
            this.pnContainer.Controls.Add(this.btnSelecionar);
            this.pnContainer.Controls.Add(this.lblTotalListados);
            this.pnContainer.Controls.Add(this.groupBox1);
            this.pnContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnContainer.Location = new System.Drawing.Point(1, 57);
            this.pnContainer.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.pnContainer.Name = "pnContainer";
            this.pnContainer.Size = new System.Drawing.Size(482, 431);
            this.pnContainer.TabIndex = 22;
            // 
            // btnSelecionar
            // 
            this.btnSelecionar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSelecionar.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnSelecionar.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.btnSelecionar.Image = global::Inside.Service.Produtos.Locados.Presentation.Properties.Resources.icons8_selecionado_16;
            this.btnSelecionar.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnSelecionar.Location = new System.Drawing.Point(304, 381);
            this.btnSelecionar.Margin = new System.Windows.Forms.Padding(3, 8, 24, 3);
            this.btnSelecionar.Name = "btnSelecionar";
            this.btnSelecionar.Padding = new System.Windows.Forms.Padding(0, 0, 8, 0);
            this.btnSelecionar.Size = new System.Drawing.Size(154, 36);
            this.btnSelecionar.TabIndex = 3;
            this.btnSelecionar.Text = "Selecionar";
            this.btnSelecionar.UseVisualStyleBackColor = true;
            this.btnSelecionar.Click += new System.EventHandler(this.btnSelecionar_Click);
            // 
            // lblTotalListados
            // 
            this.lblTotalListados.AutoSize = true;
            this.lblTotalListados.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTotalListados.ForeColor = System.Drawing.Color.DarkGray;
            this.lblTotalListados.Location = new System.Drawing.Point(27, 370);
            this.lblTotalListados.Margin = new System.Windows.Forms.Padding(24, 12, 4, 0);
            this.lblTotalListados.Name = "lblTotalListados";
            this.lblTotalListados.Size = new System.Drawing.Size(115, 17);
            this.lblTotalListados.TabIndex = 35;
            this.lblTotalListados.Text = "0 ITEMS LISTADOS";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.panel1);
            this.groupBox1.Controls.Add(this.dgvListaClientes);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.txtTextoProcurado);
            this.groupBox1.Location = new System.Drawing.Point(25, 13);
            this.groupBox1.Margin = new System.Windows.Forms.Padding(12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(0);
            this.groupBox1.Size = new System.Drawing.Size(433, 355);
            this.groupBox1.TabIndex = 34;
            this.groupBox1.TabStop = false;
            // 
            // panel1
            // 
            this.panel1.BackgroundImage = global::Inside.Service.Produtos.Locados.Presentation.Properties.Resources.icons8_pesquisar_24;
            this.panel1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.panel1.Location = new System.Drawing.Point(14, 1);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(25, 22);
            this.panel1.TabIndex = 32;
            // 
            // dgvListaClientes
            // 
            this.dgvListaClientes.AllowUserToAddRows = false;
            this.dgvListaClientes.AllowUserToDeleteRows = false;
            this.dgvListaClientes.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.ControlLight;
            this.dgvListaClientes.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvListaClientes.AutoGenerateColumns = false;
            this.dgvListaClientes.BackgroundColor = System.Drawing.SystemColors.Control;
            this.dgvListaClientes.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgvListaClientes.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleHorizontal;
            this.dgvListaClientes.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvListaClientes.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dgvListaClientes.ColumnHeadersHeight = 30;
            this.dgvListaClientes.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.codClienteBS,
            this.nomeBS,
            this.empresaBS,
            this.unidadeBS});
            this.dgvListaClientes.Cursor = System.Windows.Forms.Cursors.Hand;
            this.dgvListaClientes.DataSource = this.clienteModelBindingSource;
            this.dgvListaClientes.GridColor = System.Drawing.SystemColors.ControlLight;
            this.dgvListaClientes.Location = new System.Drawing.Point(1, 86);
            this.dgvListaClientes.MultiSelect = false;
            this.dgvListaClientes.Name = "dgvListaClientes";
            this.dgvListaClientes.ReadOnly = true;
            this.dgvListaClientes.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.dgvListaClientes.RowHeadersVisible = false;
            this.dgvListaClientes.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dgvListaClientes.RowTemplate.DefaultCellStyle.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            this.dgvListaClientes.RowTemplate.DefaultCellStyle.SelectionBackColor = System.Drawing.Color.Indigo;
            this.dgvListaClientes.RowTemplate.Height = 30;
            this.dgvListaClientes.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvListaClientes.Size = new System.Drawing.Size(431, 267);
            this.dgvListaClientes.TabIndex = 2;
            this.dgvListaClientes.CellContentDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvListaClientes_CellContentDoubleClick);
            this.dgvListaClientes.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dgvListaClientes_KeyDown);
            // 
            // codClienteBS
            // 
            this.codClienteBS.DataPropertyName = "CodCliente";
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.codClienteBS.DefaultCellStyle = dataGridViewCellStyle3;
            this.codClienteBS.FillWeight = 80F;
            this.codClienteBS.HeaderText = "Código";
            this.codClienteBS.Name = "codClienteBS";
            this.codClienteBS.ReadOnly = true;
            this.codClienteBS.Width = 80;
            // 
            // nomeBS
            // 
            this.nomeBS.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.nomeBS.DataPropertyName = "Nome";
            this.nomeBS.HeaderText = "Nome";
            this.nomeBS.Name = "nomeBS";
            this.nomeBS.ReadOnly = true;
            // 
            // empresaBS
            // 
            this.empresaBS.DataPropertyName = "Empresa";
            this.empresaBS.HeaderText = "Empresa";
            this.empresaBS.Name = "empresaBS";
            this.empresaBS.ReadOnly = true;
            this.empresaBS.Visible = false;
            // 
            // unidadeBS
            // 
            this.unidadeBS.DataPropertyName = "Unidade";
            this.unidadeBS.HeaderText = "Unidade";
            this.unidadeBS.Name = "unidadeBS";
            this.unidadeBS.ReadOnly = true;
            this.unidadeBS.Visible = false;
            // 
            // clienteModelBindingSource
            // 
            this.clienteModelBindingSource.DataSource = typeof(Inside.Service.Produtos.Locados.Domain.Models.ClienteModel);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(40, 3);
            this.label1.Margin = new System.Windows.Forms.Padding(24, 12, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(77, 17);
            this.label1.TabIndex = 19;
            this.label1.Text = "PESQUISAR";
            // 
            // txtTextoProcurado
            // 
            this.txtTextoProcurado.Location = new System.Drawing.Point(20, 39);
            this.txtTextoProcurado.Name = "txtTextoProcurado";
            this.txtTextoProcurado.Size = new System.Drawing.Size(392, 29);
            this.txtTextoProcurado.TabIndex = 1;
            this.txtTextoProcurado.TextChanged += new System.EventHandler(this.txtTextoProcurado_TextChanged);
            this.txtTextoProcurado.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtTextoProcurado_KeyDown);
            // 
            // FrmBuscarClientes
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 21F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(484, 492);
            this.Controls.Add(this.pnContainer);
            this.Name = "FrmBuscarClientes";
            this.Text = "FrmBuscarClientes";
            this.VisibleChanged += new System.EventHandler(this.FrmBuscarClientes_VisibleChanged);
            this.Controls.SetChildIndex(this.pnContainer, 0);
            this.pnContainer.ResumeLayout(false);
            this.pnContainer.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvListaClientes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clienteModelBindingSource)).EndInit();
            this.ResumeLayout(false);

        }





        #endregion
    }
}
