namespace ralraRex.Dictionary.Client.CashRegister
{
    partial class CashRegisterExpressOrderNotificationSettings
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.NumericUpDown nudNotificationLifetime;
        private System.Windows.Forms.NumericUpDown nudPollInterval;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;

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
            this.nudNotificationLifetime = new System.Windows.Forms.NumericUpDown();
            this.nudPollInterval = new System.Windows.Forms.NumericUpDown();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.nudNotificationLifetime)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudPollInterval)).BeginInit();
            this.SuspendLayout();
            // 
            // nudNotificationLifetime
            // 
            this.nudNotificationLifetime.Increment = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.nudNotificationLifetime.Location = new System.Drawing.Point(384, 40);
            this.nudNotificationLifetime.Maximum = new decimal(new int[] {
            300,
            0,
            0,
            0});
            this.nudNotificationLifetime.Name = "nudNotificationLifetime";
            this.nudNotificationLifetime.Size = new System.Drawing.Size(120, 20);
            this.nudNotificationLifetime.TabIndex = 16;
            this.nudNotificationLifetime.ValueChanged += new System.EventHandler(this.nudNotificationLifetime_ValueChanged);
            // 
            // nudPollInterval
            // 
            this.nudPollInterval.Increment = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.nudPollInterval.Location = new System.Drawing.Point(384, 15);
            this.nudPollInterval.Maximum = new decimal(new int[] {
            180,
            0,
            0,
            0});
            this.nudPollInterval.Name = "nudPollInterval";
            this.nudPollInterval.Size = new System.Drawing.Size(120, 20);
            this.nudPollInterval.TabIndex = 15;
            this.nudPollInterval.ValueChanged += new System.EventHandler(this.nudPollInterval_ValueChanged);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(17, 42);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(362, 13);
            this.label6.TabIndex = 14;
            this.label6.Text = "Время жизни оповещения о заказах с экспресс-доставкой (секунды)";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(17, 17);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(315, 13);
            this.label5.TabIndex = 13;
            this.label5.Text = "Интервал проверки заказов с экспресс-доставкой (минуты)";
            // 
            // CashRegisterExpressOrderNotificationSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.nudNotificationLifetime);
            this.Controls.Add(this.nudPollInterval);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label5);
            this.Name = "CashRegisterExpressOrderNotificationSettings";
            this.Size = new System.Drawing.Size(525, 80);
            ((System.ComponentModel.ISupportInitialize)(this.nudNotificationLifetime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudPollInterval)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
