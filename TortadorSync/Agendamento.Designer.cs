namespace TortadorSync
{
    partial class Agendamento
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
            this.labelDias = new System.Windows.Forms.Label();
            this.chkSegunda = new System.Windows.Forms.CheckBox();
            this.chkTerca = new System.Windows.Forms.CheckBox();
            this.chkQuarta = new System.Windows.Forms.CheckBox();
            this.chkQuinta = new System.Windows.Forms.CheckBox();
            this.chkSexta = new System.Windows.Forms.CheckBox();
            this.chkSabado = new System.Windows.Forms.CheckBox();
            this.chkDomingo = new System.Windows.Forms.CheckBox();
            this.labelHora = new System.Windows.Forms.Label();
            this.labelPeriodo = new System.Windows.Forms.Label();
            this.chkAtivo = new System.Windows.Forms.CheckBox();
            this.labelEmpresa = new System.Windows.Forms.Label();
            this.horaInicio = new System.Windows.Forms.DateTimePicker();
            this.numPeriodicidade = new System.Windows.Forms.NumericUpDown();
            this.comboEmpresa = new System.Windows.Forms.ComboBox();
            this.btnSalvar = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.numPeriodicidade)).BeginInit();
            this.SuspendLayout();
            // 
            // labelTitulo
            // 
            this.labelTitulo.AutoSize = true;
            this.labelTitulo.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelTitulo.ForeColor = System.Drawing.Color.White;
            this.labelTitulo.Location = new System.Drawing.Point(30, 20);
            this.labelTitulo.Name = "labelTitulo";
            this.labelTitulo.Size = new System.Drawing.Size(100, 18);
            this.labelTitulo.TabIndex = 0;
            this.labelTitulo.Text = "Agendamento";
            // 
            // labelDias
            // 
            this.labelDias.AutoSize = true;
            this.labelDias.ForeColor = System.Drawing.Color.White;
            this.labelDias.Location = new System.Drawing.Point(30, 65);
            this.labelDias.Name = "labelDias";
            this.labelDias.Size = new System.Drawing.Size(100, 18);
            this.labelDias.TabIndex = 1;
            this.labelDias.Text = "Dias da semana:";
            // 
            // chkSegunda
            // 
            this.chkSegunda.AutoSize = true;
            this.chkSegunda.ForeColor = System.Drawing.Color.White;
            this.chkSegunda.Location = new System.Drawing.Point(30, 95);
            this.chkSegunda.Name = "chkSegunda";
            this.chkSegunda.Size = new System.Drawing.Size(120, 22);
            this.chkSegunda.TabIndex = 2;
            this.chkSegunda.Text = "Segunda";
            // 
            // chkTerca
            // 
            this.chkTerca.AutoSize = true;
            this.chkTerca.ForeColor = System.Drawing.Color.White;
            this.chkTerca.Location = new System.Drawing.Point(160, 95);
            this.chkTerca.Name = "chkTerca";
            this.chkTerca.Size = new System.Drawing.Size(120, 22);
            this.chkTerca.TabIndex = 3;
            this.chkTerca.Text = "Terça";
            // 
            // chkQuarta
            // 
            this.chkQuarta.AutoSize = true;
            this.chkQuarta.ForeColor = System.Drawing.Color.White;
            this.chkQuarta.Location = new System.Drawing.Point(290, 95);
            this.chkQuarta.Name = "chkQuarta";
            this.chkQuarta.Size = new System.Drawing.Size(120, 22);
            this.chkQuarta.TabIndex = 4;
            this.chkQuarta.Text = "Quarta";
            // 
            // chkQuinta
            // 
            this.chkQuinta.AutoSize = true;
            this.chkQuinta.ForeColor = System.Drawing.Color.White;
            this.chkQuinta.Location = new System.Drawing.Point(420, 95);
            this.chkQuinta.Name = "chkQuinta";
            this.chkQuinta.Size = new System.Drawing.Size(120, 22);
            this.chkQuinta.TabIndex = 5;
            this.chkQuinta.Text = "Quinta";
            // 
            // chkSexta
            // 
            this.chkSexta.AutoSize = true;
            this.chkSexta.ForeColor = System.Drawing.Color.White;
            this.chkSexta.Location = new System.Drawing.Point(30, 125);
            this.chkSexta.Name = "chkSexta";
            this.chkSexta.Size = new System.Drawing.Size(120, 22);
            this.chkSexta.TabIndex = 6;
            this.chkSexta.Text = "Sexta";
            // 
            // chkSabado
            // 
            this.chkSabado.AutoSize = true;
            this.chkSabado.ForeColor = System.Drawing.Color.White;
            this.chkSabado.Location = new System.Drawing.Point(160, 125);
            this.chkSabado.Name = "chkSabado";
            this.chkSabado.Size = new System.Drawing.Size(120, 22);
            this.chkSabado.TabIndex = 7;
            this.chkSabado.Text = "Sábado";
            // 
            // chkDomingo
            // 
            this.chkDomingo.AutoSize = true;
            this.chkDomingo.ForeColor = System.Drawing.Color.White;
            this.chkDomingo.Location = new System.Drawing.Point(290, 125);
            this.chkDomingo.Name = "chkDomingo";
            this.chkDomingo.Size = new System.Drawing.Size(120, 22);
            this.chkDomingo.TabIndex = 8;
            this.chkDomingo.Text = "Domingo";
            // 
            // labelHora
            // 
            this.labelHora.AutoSize = true;
            this.labelHora.ForeColor = System.Drawing.Color.White;
            this.labelHora.Location = new System.Drawing.Point(30, 175);
            this.labelHora.Name = "labelHora";
            this.labelHora.Size = new System.Drawing.Size(100, 18);
            this.labelHora.TabIndex = 9;
            this.labelHora.Text = "Início:";
            // 
            // labelPeriodo
            // 
            this.labelPeriodo.AutoSize = true;
            this.labelPeriodo.ForeColor = System.Drawing.Color.White;
            this.labelPeriodo.Location = new System.Drawing.Point(30, 215);
            this.labelPeriodo.Name = "labelPeriodo";
            this.labelPeriodo.Size = new System.Drawing.Size(100, 18);
            this.labelPeriodo.TabIndex = 11;
            this.labelPeriodo.Text = "Período (minutos):";
            // 
            // chkAtivo
            // 
            this.chkAtivo.AutoSize = true;
            this.chkAtivo.ForeColor = System.Drawing.Color.White;
            this.chkAtivo.Location = new System.Drawing.Point(30, 255);
            this.chkAtivo.Name = "chkAtivo";
            this.chkAtivo.Size = new System.Drawing.Size(250, 22);
            this.chkAtivo.TabIndex = 13;
            this.chkAtivo.Text = "Exportação agendada ativa";
            // 
            // labelEmpresa
            // 
            this.labelEmpresa.AutoSize = true;
            this.labelEmpresa.ForeColor = System.Drawing.Color.White;
            this.labelEmpresa.Location = new System.Drawing.Point(30, 295);
            this.labelEmpresa.Name = "labelEmpresa";
            this.labelEmpresa.Size = new System.Drawing.Size(100, 18);
            this.labelEmpresa.TabIndex = 14;
            this.labelEmpresa.Text = "Loja:";
            // 
            // horaInicio
            // 
            this.horaInicio.CustomFormat = "HH:mm";
            this.horaInicio.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.horaInicio.Location = new System.Drawing.Point(190, 172);
            this.horaInicio.Name = "horaInicio";
            this.horaInicio.ShowUpDown = true;
            this.horaInicio.Size = new System.Drawing.Size(100, 24);
            this.horaInicio.TabIndex = 10;
            // 
            // numPeriodicidade
            // 
            this.numPeriodicidade.Location = new System.Drawing.Point(190, 212);
            this.numPeriodicidade.Maximum = new decimal(new int[] { 1440, 0, 0, 0 });
            this.numPeriodicidade.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numPeriodicidade.Name = "numPeriodicidade";
            this.numPeriodicidade.Size = new System.Drawing.Size(100, 24);
            this.numPeriodicidade.TabIndex = 12;
            this.numPeriodicidade.Value = new decimal(new int[] { 15, 0, 0, 0 });
            // 
            // comboEmpresa
            // 
            this.comboEmpresa.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboEmpresa.Location = new System.Drawing.Point(190, 292);
            this.comboEmpresa.Name = "comboEmpresa";
            this.comboEmpresa.Size = new System.Drawing.Size(300, 26);
            this.comboEmpresa.TabIndex = 15;
            // 
            // btnSalvar
            // 
            this.btnSalvar.BackColor = System.Drawing.Color.FromArgb(126, 152, 231);
            this.btnSalvar.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnSalvar.FlatAppearance.BorderSize = 0;
            this.btnSalvar.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSalvar.Location = new System.Drawing.Point(190, 340);
            this.btnSalvar.Name = "btnSalvar";
            this.btnSalvar.Size = new System.Drawing.Size(150, 40);
            this.btnSalvar.TabIndex = 16;
            this.btnSalvar.Text = "Salvar";
            this.btnSalvar.UseVisualStyleBackColor = false;
            this.btnSalvar.Click += new System.EventHandler(this.BtnSalvar_Click);
            // 
            // Agendamento
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(78, 115, 222);
            this.ClientSize = new System.Drawing.Size(600, 563);
            this.Controls.Add(this.btnSalvar);
            this.Controls.Add(this.comboEmpresa);
            this.Controls.Add(this.numPeriodicidade);
            this.Controls.Add(this.horaInicio);
            this.Controls.Add(this.labelEmpresa);
            this.Controls.Add(this.chkAtivo);
            this.Controls.Add(this.labelPeriodo);
            this.Controls.Add(this.labelHora);
            this.Controls.Add(this.chkDomingo);
            this.Controls.Add(this.chkSabado);
            this.Controls.Add(this.chkSexta);
            this.Controls.Add(this.chkQuinta);
            this.Controls.Add(this.chkQuarta);
            this.Controls.Add(this.chkTerca);
            this.Controls.Add(this.chkSegunda);
            this.Controls.Add(this.labelDias);
            this.Controls.Add(this.labelTitulo);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "Agendamento";
            this.Text = "Agendamento";
            ((System.ComponentModel.ISupportInitialize)(this.numPeriodicidade)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label labelTitulo;
        private System.Windows.Forms.Label labelDias;
        internal System.Windows.Forms.CheckBox chkSegunda;
        internal System.Windows.Forms.CheckBox chkTerca;
        internal System.Windows.Forms.CheckBox chkQuarta;
        internal System.Windows.Forms.CheckBox chkQuinta;
        internal System.Windows.Forms.CheckBox chkSexta;
        internal System.Windows.Forms.CheckBox chkSabado;
        internal System.Windows.Forms.CheckBox chkDomingo;
        private System.Windows.Forms.Label labelHora;
        private System.Windows.Forms.Label labelPeriodo;
        internal System.Windows.Forms.CheckBox chkAtivo;
        private System.Windows.Forms.Label labelEmpresa;
        internal System.Windows.Forms.DateTimePicker horaInicio;
        internal System.Windows.Forms.NumericUpDown numPeriodicidade;
        internal System.Windows.Forms.ComboBox comboEmpresa;
        private System.Windows.Forms.Button btnSalvar;
    }
}
