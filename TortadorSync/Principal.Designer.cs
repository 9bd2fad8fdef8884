namespace TortadorSync
{
    partial class Principal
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Principal));
            this.label1 = new System.Windows.Forms.Label();
            this.notifyIcon1 = new System.Windows.Forms.NotifyIcon(this.components);
            this.menuLateral = new System.Windows.Forms.Panel();
            this.panel6 = new System.Windows.Forms.Panel();
            this.labelProximaExportacao = new System.Windows.Forms.Label();
            this.btnAgendamento = new System.Windows.Forms.Button();
            this.btnExportacao = new System.Windows.Forms.Button();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.barraPrograma = new System.Windows.Forms.Panel();
            this.restaurarBtn = new System.Windows.Forms.Button();
            this.btnMinimizar = new System.Windows.Forms.Button();
            this.maximizarBtn = new System.Windows.Forms.Button();
            this.closeBtn = new System.Windows.Forms.Button();
            this.PainelContedor = new System.Windows.Forms.Panel();
            this.timerAgendamento = new System.Windows.Forms.Timer(this.components);
            this.indicativoLink = new System.Windows.Forms.Label();
            this.indicaversion = new System.Windows.Forms.Label();
            this.menuLateral.SuspendLayout();
            this.panel6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.barraPrograma.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.25F);
            this.label1.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.label1.Location = new System.Drawing.Point(129, 186);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(61, 17);
            this.label1.TabIndex = 29;
            this.label1.Text = "Período:";
            // 
            // notifyIcon1
            // 
            this.notifyIcon1.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIcon1.Icon")));
            this.notifyIcon1.Text = "TortadorSync";
            this.notifyIcon1.Visible = true;
            this.notifyIcon1.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.NotifyIcon1_MouseDoubleClick);
            // 
            // menuLateral
            // 
            this.menuLateral.BackColor = System.Drawing.Color.FromArgb(126, 152, 231);
            this.menuLateral.Controls.Add(this.panel6);
            this.menuLateral.Dock = System.Windows.Forms.DockStyle.Left;
            this.menuLateral.Location = new System.Drawing.Point(0, 0);
            this.menuLateral.Name = "menuLateral";
            this.menuLateral.Size = new System.Drawing.Size(200, 600);
            this.menuLateral.TabIndex = 44;
            // 
            // panel6
            // 
            this.panel6.BackColor = System.Drawing.Color.Red;
            this.panel6.Controls.Add(this.indicativoLink);
            this.panel6.Controls.Add(this.indicaversion);
            this.panel6.Controls.Add(this.labelProximaExportacao);
            this.panel6.Controls.Add(this.btnAgendamento);
            this.panel6.Controls.Add(this.btnExportacao);
            this.panel6.Controls.Add(this.pictureBox1);
            this.panel6.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel6.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.panel6.Location = new System.Drawing.Point(0, 0);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(200, 600);
            this.panel6.TabIndex = 1;
            // 
            // labelProximaExportacao
            // 
            this.labelProximaExportacao.AutoSize = true;
            this.labelProximaExportacao.Location = new System.Drawing.Point(5, 268);
            this.labelProximaExportacao.Name = "labelProximaExportacao";
            this.labelProximaExportacao.Size = new System.Drawing.Size(44, 18);
            this.labelProximaExportacao.TabIndex = 3;
            this.labelProximaExportacao.Text = "00:00";
            // 
            // btnAgendamento
            // 
            this.btnAgendamento.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnAgendamento.FlatAppearance.BorderSize = 0;
            this.btnAgendamento.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(78, 115, 223);
            this.btnAgendamento.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAgendamento.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnAgendamento.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnAgendamento.Image = ((System.Drawing.Image)(resources.GetObject("btnAgendamento.Image")));
            this.btnAgendamento.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnAgendamento.Location = new System.Drawing.Point(0, 167);
            this.btnAgendamento.Name = "btnAgendamento";
            this.btnAgendamento.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnAgendamento.Size = new System.Drawing.Size(200, 50);
            this.btnAgendamento.TabIndex = 1;
            this.btnAgendamento.Text = "   Agendamento";
            this.btnAgendamento.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnAgendamento.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnAgendamento.UseVisualStyleBackColor = true;
            this.btnAgendamento.Click += new System.EventHandler(this.BtnAgendamento_Click);
            // 
            // btnExportacao
            // 
            this.btnExportacao.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnExportacao.FlatAppearance.BorderSize = 0;
            this.btnExportacao.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(78, 115, 223);
            this.btnExportacao.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnExportacao.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnExportacao.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnExportacao.Image = ((System.Drawing.Image)(resources.GetObject("btnExportacao.Image")));
            this.btnExportacao.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnExportacao.Location = new System.Drawing.Point(0, 117);
            this.btnExportacao.Name = "btnExportacao";
            this.btnExportacao.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnExportacao.Size = new System.Drawing.Size(200, 50);
            this.btnExportacao.TabIndex = 0;
            this.btnExportacao.Text = "   Exportação";
            this.btnExportacao.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnExportacao.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnExportacao.UseVisualStyleBackColor = true;
            this.btnExportacao.Click += new System.EventHandler(this.BtnExportacao_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(8, 12);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(185, 76);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // barraPrograma
            // 
            this.barraPrograma.Controls.Add(this.restaurarBtn);
            this.barraPrograma.Controls.Add(this.btnMinimizar);
            this.barraPrograma.Controls.Add(this.maximizarBtn);
            this.barraPrograma.Controls.Add(this.closeBtn);
            this.barraPrograma.Dock = System.Windows.Forms.DockStyle.Top;
            this.barraPrograma.Location = new System.Drawing.Point(200, 0);
            this.barraPrograma.Name = "barraPrograma";
            this.barraPrograma.Size = new System.Drawing.Size(600, 37);
            this.barraPrograma.TabIndex = 45;
            this.barraPrograma.MouseDown += new System.Windows.Forms.MouseEventHandler(this.BarraPrograma_MouseDown);
            // 
            // restaurarBtn
            // 
            this.restaurarBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.restaurarBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.restaurarBtn.Enabled = false;
            this.restaurarBtn.FlatAppearance.BorderSize = 0;
            this.restaurarBtn.FlatAppearance.MouseOverBackColor = System.Drawing.Color.LightGray;
            this.restaurarBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.restaurarBtn.ForeColor = System.Drawing.SystemColors.Control;
            this.restaurarBtn.Image = ((System.Drawing.Image)(resources.GetObject("restaurarBtn.Image")));
            this.restaurarBtn.Location = new System.Drawing.Point(541, 3);
            this.restaurarBtn.Name = "restaurarBtn";
            this.restaurarBtn.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.restaurarBtn.Size = new System.Drawing.Size(25, 25);
            this.restaurarBtn.TabIndex = 9;
            this.restaurarBtn.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.restaurarBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.restaurarBtn.UseVisualStyleBackColor = true;
            this.restaurarBtn.Visible = false;
            this.restaurarBtn.Click += new System.EventHandler(this.RestaurarBtn_Click);
            // 
            // btnMinimizar
            // 
            this.btnMinimizar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnMinimizar.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnMinimizar.FlatAppearance.BorderSize = 0;
            this.btnMinimizar.FlatAppearance.MouseOverBackColor = System.Drawing.Color.LightGray;
            this.btnMinimizar.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnMinimizar.ForeColor = System.Drawing.SystemColors.Control;
            this.btnMinimizar.Image = ((System.Drawing.Image)(resources.GetObject("btnMinimizar.Image")));
            this.btnMinimizar.Location = new System.Drawing.Point(510, 3);
            this.btnMinimizar.Name = "btnMinimizar";
            this.btnMinimizar.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnMinimizar.Size = new System.Drawing.Size(25, 25);
            this.btnMinimizar.TabIndex = 8;
            this.btnMinimizar.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnMinimizar.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnMinimizar.UseVisualStyleBackColor = true;
            this.btnMinimizar.Click += new System.EventHandler(this.BtnMinimizar_Click);
            // 
            // maximizarBtn
            // 
            this.maximizarBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.maximizarBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.maximizarBtn.Enabled = false;
            this.maximizarBtn.FlatAppearance.BorderSize = 0;
            this.maximizarBtn.FlatAppearance.MouseOverBackColor = System.Drawing.Color.LightGray;
            this.maximizarBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.maximizarBtn.ForeColor = System.Drawing.SystemColors.Control;
            this.maximizarBtn.Image = ((System.Drawing.Image)(resources.GetObject("maximizarBtn.Image")));
            this.maximizarBtn.Location = new System.Drawing.Point(541, 3);
            this.maximizarBtn.Name = "maximizarBtn";
            this.maximizarBtn.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.maximizarBtn.Size = new System.Drawing.Size(25, 25);
            this.maximizarBtn.TabIndex = 10;
            this.maximizarBtn.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.maximizarBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.maximizarBtn.UseVisualStyleBackColor = true;
            this.maximizarBtn.Click += new System.EventHandler(this.MaximizarBtn_Click);
            // 
            // closeBtn
            // 
            this.closeBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.closeBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.closeBtn.FlatAppearance.BorderSize = 0;
            this.closeBtn.FlatAppearance.MouseOverBackColor = System.Drawing.Color.LightGray;
            this.closeBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.closeBtn.ForeColor = System.Drawing.SystemColors.Control;
            this.closeBtn.Image = ((System.Drawing.Image)(resources.GetObject("closeBtn.Image")));
            this.closeBtn.Location = new System.Drawing.Point(572, 3);
            this.closeBtn.Name = "closeBtn";
            this.closeBtn.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.closeBtn.Size = new System.Drawing.Size(25, 25);
            this.closeBtn.TabIndex = 7;
            this.closeBtn.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.closeBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.closeBtn.UseVisualStyleBackColor = true;
            this.closeBtn.Click += new System.EventHandler(this.CloseBtn_Click);
            // 
            // PainelContedor
            // 
            this.PainelContedor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PainelContedor.Location = new System.Drawing.Point(200, 37);
            this.PainelContedor.Name = "PainelContedor";
            this.PainelContedor.Size = new System.Drawing.Size(600, 563);
            this.PainelContedor.TabIndex = 46;
            // 
            // timerAgendamento
            // 
            this.timerAgendamento.Tick += new System.EventHandler(this.TimerAgendamento_Tick);
            // 
            // indicativoLink
            // 
            this.indicativoLink.AutoSize = true;
            this.indicativoLink.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.indicativoLink.ForeColor = System.Drawing.Color.Yellow;
            this.indicativoLink.Location = new System.Drawing.Point(12, 330);
            this.indicativoLink.Name = "indicativoLink";
            this.indicativoLink.Size = new System.Drawing.Size(173, 18);
            this.indicativoLink.TabIndex = 4;
            this.indicativoLink.Text = "Link de Homologação";
            // 
            // indicaversion
            // 
            this.indicaversion.AutoSize = true;
            this.indicaversion.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.indicaversion.Location = new System.Drawing.Point(5, 550);
            this.indicaversion.Name = "indicativo versão";
            this.indicaversion.Size = new System.Drawing.Size(44, 18);
            this.indicaversion.TabIndex = 47;
            this.indicaversion.Text = "v 20.03";
            // 
            // Principal
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(78, 115, 222);
            this.ClientSize = new System.Drawing.Size(800, 600);
            this.Controls.Add(this.PainelContedor);
            this.Controls.Add(this.barraPrograma);
            this.Controls.Add(this.menuLateral);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "Principal";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "TortadorSync";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Principal_FormClosing);
            this.Load += new System.EventHandler(this.Principal_Load);
            this.Resize += new System.EventHandler(this.Principal_Resize);
            this.menuLateral.ResumeLayout(false);
            this.panel6.ResumeLayout(false);
            this.panel6.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.barraPrograma.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.NotifyIcon notifyIcon1;
        private System.Windows.Forms.Panel menuLateral;
        private System.Windows.Forms.Panel panel6;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Panel barraPrograma;
        private System.Windows.Forms.Button restaurarBtn;
        private System.Windows.Forms.Button btnMinimizar;
        private System.Windows.Forms.Button maximizarBtn;
        private System.Windows.Forms.Button closeBtn;
        private System.Windows.Forms.Panel PainelContedor;
        public System.Windows.Forms.Button btnAgendamento;
        public System.Windows.Forms.Button btnExportacao;
        private System.Windows.Forms.Timer timerAgendamento;
        private System.Windows.Forms.Label labelProximaExportacao;
        private System.Windows.Forms.Label indicativoLink;
        private System.Windows.Forms.Label indicaversion;
    }
}
