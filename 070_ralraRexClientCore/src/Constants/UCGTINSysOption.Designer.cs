namespace ralraRex.Client.Core.Constants
{
    partial class UCGTINSysOption
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonUkep = new System.Windows.Forms.Button();
            this.numericEfPort = new System.Windows.Forms.NumericUpDown();
            this.labelEfPort = new System.Windows.Forms.Label();
            this.checkEfUse = new System.Windows.Forms.CheckBox();
            this.textServiceHost = new System.Windows.Forms.TextBox();
            this.textClientId = new System.Windows.Forms.TextBox();
            this.textClientSecret = new System.Windows.Forms.TextBox();
            this.textEfHost = new System.Windows.Forms.TextBox();
            this.labelEfHost = new System.Windows.Forms.Label();
            this.labelClientSecret = new System.Windows.Forms.Label();
            this.labelClientId = new System.Windows.Forms.Label();
            this.labelServiceHost = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.numericEfPort)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonUkep
            // 
            this.buttonUkep.Location = new System.Drawing.Point(10, 205);
            this.buttonUkep.Name = "buttonUkep";
            this.buttonUkep.Size = new System.Drawing.Size(514, 23);
            this.buttonUkep.TabIndex = 35;
            this.buttonUkep.Text = "Регистрация УКЭП";
            this.buttonUkep.UseVisualStyleBackColor = true;
            this.buttonUkep.Visible = false;
            this.buttonUkep.Click += ButtonUkepClick;
            // 
            // numericEfPort
            // 
            this.numericEfPort.Location = new System.Drawing.Point(390, 160);
            this.numericEfPort.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.numericEfPort.Name = "numericEfPort";
            this.numericEfPort.Size = new System.Drawing.Size(134, 20);
            this.numericEfPort.TabIndex = 34;
            this.numericEfPort.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // labelEfPort
            // 
            this.labelEfPort.AutoSize = true;
            this.labelEfPort.Location = new System.Drawing.Point(390, 140);
            this.labelEfPort.Margin = new System.Windows.Forms.Padding(0);
            this.labelEfPort.Name = "labelEfPort";
            this.labelEfPort.Size = new System.Drawing.Size(32, 13);
            this.labelEfPort.TabIndex = 33;
            this.labelEfPort.Text = "Порт";
            // 
            // checkEfUse
            // 
            this.checkEfUse.AutoSize = true;
            this.checkEfUse.Location = new System.Drawing.Point(10, 110);
            this.checkEfUse.Name = "checkEfUse";
            this.checkEfUse.Size = new System.Drawing.Size(333, 17);
            this.checkEfUse.TabIndex = 32;
            this.checkEfUse.Text = "Использовать сервис F3Tail для связи с ГИС \"Маркировка\"";
            this.checkEfUse.UseVisualStyleBackColor = true;
            this.checkEfUse.CheckedChanged += CheckEfUseChanged;
            // 
            // textServiceHost
            // 
            this.textServiceHost.Location = new System.Drawing.Point(10, 30);
            this.textServiceHost.Name = "textServiceHost";
            this.textServiceHost.Size = new System.Drawing.Size(515, 20);
            this.textServiceHost.TabIndex = 28;
            // 
            // textClientId
            // 
            this.textClientId.Location = new System.Drawing.Point(10, 80);
            this.textClientId.Name = "textClientId";
            this.textClientId.Size = new System.Drawing.Size(250, 20);
            this.textClientId.TabIndex = 29;
            // 
            // textClientSecret
            // 
            this.textClientSecret.Location = new System.Drawing.Point(275, 80);
            this.textClientSecret.Name = "textClientSecret";
            this.textClientSecret.Size = new System.Drawing.Size(250, 20);
            this.textClientSecret.TabIndex = 30;
            // 
            // textEfHost
            // 
            this.textEfHost.Location = new System.Drawing.Point(10, 160);
            this.textEfHost.Name = "textEfHost";
            this.textEfHost.Size = new System.Drawing.Size(370, 20);
            this.textEfHost.TabIndex = 31;
            // 
            // labelEfHost
            // 
            this.labelEfHost.AutoSize = true;
            this.labelEfHost.Location = new System.Drawing.Point(10, 140);
            this.labelEfHost.Margin = new System.Windows.Forms.Padding(0);
            this.labelEfHost.Name = "labelEfHost";
            this.labelEfHost.Size = new System.Drawing.Size(115, 13);
            this.labelEfHost.TabIndex = 27;
            this.labelEfHost.Text = "Адрес сервиса F3Tail";
            // 
            // labelClientSecret
            // 
            this.labelClientSecret.AutoSize = true;
            this.labelClientSecret.Location = new System.Drawing.Point(275, 60);
            this.labelClientSecret.Margin = new System.Windows.Forms.Padding(0);
            this.labelClientSecret.Name = "labelClientSecret";
            this.labelClientSecret.Size = new System.Drawing.Size(190, 13);
            this.labelClientSecret.TabIndex = 26;
            this.labelClientSecret.Text = "Ключ еФармы в ГИС \"Маркировка\"";
            // 
            // labelClientId
            // 
            this.labelClientId.AutoSize = true;
            this.labelClientId.Location = new System.Drawing.Point(10, 60);
            this.labelClientId.Margin = new System.Windows.Forms.Padding(0);
            this.labelClientId.Name = "labelClientId";
            this.labelClientId.Size = new System.Drawing.Size(244, 13);
            this.labelClientId.TabIndex = 25;
            this.labelClientId.Text = "Идентификатор еФармы в ГИС \"Маркировка\"";
            // 
            // labelServiceHost
            // 
            this.labelServiceHost.AutoSize = true;
            this.labelServiceHost.Location = new System.Drawing.Point(10, 10);
            this.labelServiceHost.Margin = new System.Windows.Forms.Padding(0);
            this.labelServiceHost.Name = "labelServiceHost";
            this.labelServiceHost.Size = new System.Drawing.Size(209, 13);
            this.labelServiceHost.TabIndex = 24;
            this.labelServiceHost.Text = "Адрес сервиса АПИ ГИС \"Маркировка\"";
            // 
            // UCGTINSysOption
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.buttonUkep);
            this.Controls.Add(this.numericEfPort);
            this.Controls.Add(this.labelEfPort);
            this.Controls.Add(this.checkEfUse);
            this.Controls.Add(this.textServiceHost);
            this.Controls.Add(this.textClientId);
            this.Controls.Add(this.textClientSecret);
            this.Controls.Add(this.textEfHost);
            this.Controls.Add(this.labelEfHost);
            this.Controls.Add(this.labelClientSecret);
            this.Controls.Add(this.labelClientId);
            this.Controls.Add(this.labelServiceHost);
            this.Name = "UCGTINSysOption";
            this.Size = new System.Drawing.Size(540, 250);
            ((System.ComponentModel.ISupportInitialize)(this.numericEfPort)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button buttonUkep;
        private System.Windows.Forms.NumericUpDown numericEfPort;
        private System.Windows.Forms.Label labelEfPort;
        private System.Windows.Forms.CheckBox checkEfUse;
        private System.Windows.Forms.TextBox textEfHost;
        private System.Windows.Forms.Label labelEfHost;
        private System.Windows.Forms.Label labelServiceHost;
        private System.Windows.Forms.Label labelClientId;
        private System.Windows.Forms.Label labelClientSecret;
        private System.Windows.Forms.TextBox textClientSecret;
        private System.Windows.Forms.TextBox textClientId;
        private System.Windows.Forms.TextBox textServiceHost;
    }
}
