namespace GerenciadorImpressao
{
	partial class TelaInicial
	{
		/// <summary>
		/// Variável de designer necessária.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Limpar os recursos que estão sendo usados.
		/// </summary>
		/// <param name="disposing">true se for necessário descartar os recursos gerenciados; caso contrário, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Código gerado pelo Windows Form Designer

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TelaInicial));
			this.cboImpressora1 = new System.Windows.Forms.ComboBox();
			this.cboImpressora2 = new System.Windows.Forms.ComboBox();
			this.button1 = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.ButtonEtiqueta = new System.Windows.Forms.Button();
			this.ButtonRecibo = new System.Windows.Forms.Button();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// cboImpressora1
			// 
			this.cboImpressora1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboImpressora1.FormattingEnabled = true;
			this.cboImpressora1.Location = new System.Drawing.Point(39, 60);
			this.cboImpressora1.Name = "cboImpressora1";
			this.cboImpressora1.Size = new System.Drawing.Size(470, 23);
			this.cboImpressora1.TabIndex = 0;
			// 
			// cboImpressora2
			// 
			this.cboImpressora2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboImpressora2.FormattingEnabled = true;
			this.cboImpressora2.Location = new System.Drawing.Point(38, 130);
			this.cboImpressora2.Name = "cboImpressora2";
			this.cboImpressora2.Size = new System.Drawing.Size(471, 23);
			this.cboImpressora2.TabIndex = 1;
			// 
			// button1
			// 
			this.button1.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
			this.button1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
			this.button1.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.button1.Font = new System.Drawing.Font("Segoe UI", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
			this.button1.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.button1.Location = new System.Drawing.Point(38, 225);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(471, 62);
			this.button1.TabIndex = 6;
			this.button1.Text = "Aplicar Configuração";
			this.button1.UseVisualStyleBackColor = false;
			this.button1.Click += new System.EventHandler(this.buttonAplicarConfiguracoes_Click);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(40, 42);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(125, 15);
			this.label1.TabIndex = 3;
			this.label1.Text = "Impressora de Recibos";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(40, 112);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(132, 15);
			this.label2.TabIndex = 4;
			this.label2.Text = "Impressora de Etiquetas";
			// 
			// ButtonEtiqueta
			// 
			this.ButtonEtiqueta.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
			this.ButtonEtiqueta.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.ButtonEtiqueta.Font = new System.Drawing.Font("Segoe UI", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
			this.ButtonEtiqueta.Location = new System.Drawing.Point(380, 99);
			this.ButtonEtiqueta.Name = "ButtonEtiqueta";
			this.ButtonEtiqueta.Size = new System.Drawing.Size(129, 28);
			this.ButtonEtiqueta.TabIndex = 18;
			this.ButtonEtiqueta.Text = "Teste Etiqueta";
			this.ButtonEtiqueta.UseVisualStyleBackColor = false;
			this.ButtonEtiqueta.Click += new System.EventHandler(this.ButtonTesteEtiqueta_Click);
			// 
			// ButtonRecibo
			// 
			this.ButtonRecibo.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
			this.ButtonRecibo.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.ButtonRecibo.Font = new System.Drawing.Font("Segoe UI", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
			this.ButtonRecibo.Location = new System.Drawing.Point(380, 27);
			this.ButtonRecibo.Name = "ButtonRecibo";
			this.ButtonRecibo.Size = new System.Drawing.Size(129, 28);
			this.ButtonRecibo.TabIndex = 17;
			this.ButtonRecibo.Text = "Teste Recibo";
			this.ButtonRecibo.UseVisualStyleBackColor = false;
			this.ButtonRecibo.Click += new System.EventHandler(this.buttonTesteRecibo_click);
			// 
			// pictureBox1
			// 
			this.pictureBox1.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
			this.pictureBox1.Location = new System.Drawing.Point(432, 239);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(68, 34);
			this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.pictureBox1.TabIndex = 19;
			this.pictureBox1.TabStop = false;
			this.pictureBox1.Click += new System.EventHandler(this.buttonAplicarConfiguracoes_Click);
			// 
			// TelaInicial
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(545, 299);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.ButtonEtiqueta);
			this.Controls.Add(this.ButtonRecibo);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.cboImpressora2);
			this.Controls.Add(this.cboImpressora1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "TelaInicial";
			this.Opacity = 0D;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Load += new System.EventHandler(this.TelaInicial_Carregar);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		public System.Windows.Forms.ComboBox cboImpressora1;
		public System.Windows.Forms.ComboBox cboImpressora2;
		public System.Windows.Forms.Button button1;
		public System.Windows.Forms.Label label1;
		public System.Windows.Forms.Label label2;
		public System.Windows.Forms.Button ButtonEtiqueta;
		public System.Windows.Forms.Button ButtonRecibo;
		public System.Windows.Forms.PictureBox pictureBox1;
	}
}
