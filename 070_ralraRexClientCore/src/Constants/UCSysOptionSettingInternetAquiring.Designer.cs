namespace ralraRex.Client.Core.Constants
{
	partial class UCSysOptionSettingInternetAquiring
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose( bool disposing )
		{
			if( disposing && ( components != null ) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.txtTimeout = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.txtToken = new System.Windows.Forms.TextBox();
            this.cbNotCheckSertificatesServer = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // txtTimeout
            // 
            this.txtTimeout.BackColor = System.Drawing.SystemColors.Window;
            this.txtTimeout.DecimalPlaces = 0;
            this.txtTimeout.DecimalSeparator = '.';
            this.txtTimeout.Location = new System.Drawing.Point(271, 19);
            this.txtTimeout.MaxLength = 8;
            this.txtTimeout.Name = "txtTimeout";
            this.txtTimeout.Nullable = false;
            this.txtTimeout.Positive = true;
            this.txtTimeout.Size = new System.Drawing.Size(76, 20);
            this.txtTimeout.TabIndex = 1;
            this.txtTimeout.Text = "0";
            this.txtTimeout.ThousandSeparator = '\0';
            this.txtTimeout.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Normal;
            this.txtTimeout.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(8, 22);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(257, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Таймаут ожидания ответа от сервиса (секунды): ";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(8, 59);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(41, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "Токен:";
            // 
            // txtToken
            // 
            this.txtToken.Location = new System.Drawing.Point(55, 56);
            this.txtToken.Name = "txtToken";
            this.txtToken.Size = new System.Drawing.Size(292, 20);
            this.txtToken.TabIndex = 4;
            // 
            // cbNotCheckSertificatesServer
            // 
            this.cbNotCheckSertificatesServer.AutoSize = true;
            this.cbNotCheckSertificatesServer.Location = new System.Drawing.Point(11, 99);
            this.cbNotCheckSertificatesServer.Name = "cbNotCheckSertificatesServer";
            this.cbNotCheckSertificatesServer.Size = new System.Drawing.Size(268, 17);
            this.cbNotCheckSertificatesServer.TabIndex = 5;
            this.cbNotCheckSertificatesServer.Text = "Не выполнять проверку сертификатов сервера";
            this.cbNotCheckSertificatesServer.UseVisualStyleBackColor = true;
            // 
            // UCSysOptionSettingInternetAquiring
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.cbNotCheckSertificatesServer);
            this.Controls.Add(this.txtToken);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtTimeout);
            this.Name = "UCSysOptionSettingInternetAquiring";
            this.Size = new System.Drawing.Size(368, 135);
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		#endregion

		protected CommonEx.Controls.ralraRexNumericBox txtTimeout;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox txtToken;
		private System.Windows.Forms.CheckBox cbNotCheckSertificatesServer;
	}
}
