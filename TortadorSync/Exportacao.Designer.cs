namespace TortadorSync
{
    partial class Exportacao
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.labelTitulo = new System.Windows.Forms.Label();
            this.labelEmpresaMaquina = new System.Windows.Forms.Label();
            this.labelAno = new System.Windows.Forms.Label();
            this.comboAno = new System.Windows.Forms.ComboBox();
            this.labelMes = new System.Windows.Forms.Label();
            this.comboMes = new System.Windows.Forms.ComboBox();
            this.labelLoja = new System.Windows.Forms.Label();
            this.comboLoja = new System.Windows.Forms.ComboBox();
            this.btnExportar = new System.Windows.Forms.Button();
            this.labelStatus = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // labelTitulo
            // 
            this.labelTitulo.AutoSize = true;
            this.labelTitulo.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelTitulo.ForeColor = System.Drawing.Color.White;
            this.labelTitulo.Location = new System.Drawing.Point(30, 20);
            this.labelTitulo.Name = "labelTitulo";
            this.labelTitulo.Size = new System.Drawing.Size(115, 24);
            this.labelTitulo.TabIndex = 0;
            this.labelTitulo.Text = "Exportação";
            // 
            // labelEmpresaMaquina
            // 
            this.labelEmpresaMaquina.AutoSize = true;
            this.labelEmpresaMaquina.ForeColor = System.Drawing.Color.White;
            this.labelEmpresaMaquina.Location = new System.Drawing.Point(30, 60);
            this.labelEmpresaMaquina.Name = "labelEmpresaMaquina";
            this.labelEmpresaMaquina.Size = new System.Drawing.Size(150, 18);
            this.labelEmpresaMaquina.TabIndex = 1;
            // 
            // labelAno
            // 
            this.labelAno.AutoSize = true;
            this.labelAno.ForeColor = System.Drawing.Color.White;
            this.labelAno.Location = new System.Drawing.Point(30, 105);
            this.labelAno.Name = "labelAno";
            this.labelAno.Size = new System.Drawing.Size(36, 18);
            this.labelAno.TabIndex = 2;
            this.labelAno.Text = "Ano:";
            // 
            // comboAno
            // 
            this.comboAno.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboAno.Location = new System.Drawing.Point(110, 102);
            this.comboAno.Name = "comboAno";
            this.comboAno.Size = new System.Drawing.Size(100, 26);
            this.comboAno.TabIndex = 3;
            // 
            // labelMes
            // 
            this.labelMes.AutoSize = true;
            this.labelMes.ForeColor = System.Drawing.Color.White;
            this.labelMes.Location = new System.Drawing.Point(30, 145);
            this.labelMes.Name = "labelMes";
            this.labelMes.Size = new System.Drawing.Size(39, 18);
            this.labelMes.TabIndex = 4;
            this.labelMes.Text = "Mês:";
            // 
            // comboMes
            // 
            this.comboMes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboMes.Items.AddRange(new object[] { "01", "02", "03", "04", "05", "06", "07", "08", "09", "10", "11", "12" });
            this.comboMes.Location = new System.Drawing.Point(110, 142);
            this.comboMes.Name = "comboMes";
            this.comboMes.Size = new System.Drawing.Size(100, 26);
            this.comboMes.TabIndex = 5;
            // 
            // labelLoja
            // 
            this.labelLoja.AutoSize = true;
            this.labelLoja.ForeColor = System.Drawing.Color.White;
            this.labelLoja.Location = new System.Drawing.Point(30, 185);
            this.labelLoja.Name = "labelLoja";
            this.labelLoja.Size = new System.Drawing.Size(40, 18);
            this.labelLoja.TabIndex = 6;
            this.labelLoja.Text = "Loja:";
            // 
            // comboLoja
            // 
            this.comboLoja.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboLoja.Location = new System.Drawing.Point(110, 182);
            this.comboLoja.Name = "comboLoja";
            this.comboLoja.Size = new System.Drawing.Size(300, 26);
            this.comboLoja.TabIndex = 7;
            // 
            // btnExportar
            // 
            this.btnExportar.BackColor = System.Drawing.Color.FromArgb(126, 152, 231);
            this.btnExportar.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnExportar.FlatAppearance.BorderSize = 0;
            this.btnExportar.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnExportar.Location = new System.Drawing.Point(110, 230);
            this.btnExportar.Name = "btnExportar";
            this.btnExportar.Size = new System.Drawing.Size(150, 40);
            this.btnExportar.TabIndex = 8;
            this.btnExportar.Text = "Exportar";
            this.btnExportar.UseVisualStyleBackColor = false;
            this.btnExportar.Click += new System.EventHandler(this.BtnExportar_Click);
            // 
            // labelStatus
            // 
            this.labelStatus.ForeColor = System.Drawing.Color.White;
            this.labelStatus.Location = new System.Drawing.Point(30, 290);
            this.labelStatus.Name = "labelStatus";
            this.labelStatus.Size = new System.Drawing.Size(540, 80);
            this.labelStatus.TabIndex = 9;
            this.labelStatus.Text = "Escolha o período e a loja e clique em Exportar.";
            // 
            // Exportacao
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(78, 115, 222);
            this.ClientSize = new System.Drawing.Size(600, 563);
            this.Controls.Add(this.labelStatus);
            this.Controls.Add(this.btnExportar);
            this.Controls.Add(this.comboLoja);
            this.Controls.Add(this.labelLoja);
            this.Controls.Add(this.comboMes);
            this.Controls.Add(this.labelMes);
            this.Controls.Add(this.comboAno);
            this.Controls.Add(this.labelAno);
            this.Controls.Add(this.labelEmpresaMaquina);
            this.Controls.Add(this.labelTitulo);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "Exportacao";
            this.Text = "Exportacao";
            this.Load += new System.EventHandler(this.Exportacao_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label labelTitulo;
        private System.Windows.Forms.Label labelEmpresaMaquina;
        private System.Windows.Forms.Label labelAno;
        private System.Windows.Forms.ComboBox comboAno;
        private System.Windows.Forms.Label labelMes;
        private System.Windows.Forms.ComboBox comboMes;
        private System.Windows.Forms.Label labelLoja;
        private System.Windows.Forms.ComboBox comboLoja;
        private System.Windows.Forms.Button btnExportar;
        private System.Windows.Forms.Label labelStatus;
    }
}
