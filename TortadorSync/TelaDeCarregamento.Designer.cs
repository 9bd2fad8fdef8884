namespace TortadorSync
{
    partial class TelaDeCarregamento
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
            this.labelCarregando = new System.Windows.Forms.Label();
            this.timerFim = new System.Windows.Forms.Timer(this.components);
            this.barraCarregamento = new System.Windows.Forms.ProgressBar();
            this.SuspendLayout();
            // 
            // labelCarregando
            // 
            this.labelCarregando.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelCarregando.ForeColor = System.Drawing.Color.White;
            this.labelCarregando.Location = new System.Drawing.Point(12, 20);
            this.labelCarregando.Name = "labelCarregando";
            this.labelCarregando.Size = new System.Drawing.Size(326, 25);
            this.labelCarregando.TabIndex = 0;
            this.labelCarregando.Text = "Carregando TortadorSync...";
            this.labelCarregando.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // barraCarregamento
            // 
            this.barraCarregamento.Location = new System.Drawing.Point(25, 60);
            this.barraCarregamento.Name = "barraCarregamento";
            this.barraCarregamento.Size = new System.Drawing.Size(300, 20);
            this.barraCarregamento.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.barraCarregamento.TabIndex = 1;
            // 
            // timerFim
            // 
            this.timerFim.Enabled = true;
            this.timerFim.Interval = 200;
            this.timerFim.Tick += new System.EventHandler(this.TimerFim_Tick);
            // 
            // TelaDeCarregamento
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(78, 115, 222);
            this.ClientSize = new System.Drawing.Size(350, 110);
            this.Controls.Add(this.barraCarregamento);
            this.Controls.Add(this.labelCarregando);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "TelaDeCarregamento";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "TortadorSync";
            this.TopMost = true;
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label labelCarregando;
        private System.Windows.Forms.ProgressBar barraCarregamento;
        private System.Windows.Forms.Timer timerFim;
    }
}
