namespace ralraRex.UpdateServer.Tasks.Controls
{
	partial class UpdateKeywordsSettingsControl
	{
		/// <summary> 
		/// Требуется переменная конструктора.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Освободить все используемые ресурсы.
		/// </summary>
		/// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Код, автоматически созданный конструктором компонентов

		/// <summary> 
		/// Требуемый метод для поддержки конструктора — не изменяйте 
		/// содержимое этого метода с помощью редактора кода.
		/// </summary>
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.cbKeywordsDictionary = new System.Windows.Forms.ComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this.nbLimit = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(3, 6);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(70, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "Справочник:";
			// 
			// cbKeywordsDictionary
			// 
			this.cbKeywordsDictionary.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbKeywordsDictionary.FormattingEnabled = true;
			this.cbKeywordsDictionary.Location = new System.Drawing.Point(79, 3);
			this.cbKeywordsDictionary.Name = "cbKeywordsDictionary";
			this.cbKeywordsDictionary.Size = new System.Drawing.Size(254, 21);
			this.cbKeywordsDictionary.TabIndex = 1;
			this.cbKeywordsDictionary.SelectedIndexChanged += new System.EventHandler(this.cbKeywordsDictionary_SelectedIndexChanged);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(3, 33);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(268, 13);
			this.label2.TabIndex = 2;
			this.label2.Text = "Количество обрабатываемых позиция за один раз:";
			// 
			// nbLimit
			// 
			this.nbLimit.Location = new System.Drawing.Point(277, 30);
			this.nbLimit.DecimalPlaces = 0;
			this.nbLimit.DecimalSeparator = '.';
			this.nbLimit.MaxLength = 4;
			this.nbLimit.Name = "nbLimit";
			this.nbLimit.Positive = true;
			this.nbLimit.Size = new System.Drawing.Size(56, 20);
			this.nbLimit.TabIndex = 3;
			this.nbLimit.Text = "0";
			this.nbLimit.ThousandSeparator = '\0';
			this.nbLimit.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Numeric;
			this.nbLimit.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.nbLimit.ValueChanged += new System.EventHandler(this.nbLimit_ValueChanged);
			// 
			// UpdateKeywordsSettingsControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.nbLimit);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.cbKeywordsDictionary);
			this.Controls.Add(this.label1);
			this.Name = "UpdateKeywordsSettingsControl";
			this.Size = new System.Drawing.Size(338, 54);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox cbKeywordsDictionary;
		private System.Windows.Forms.Label label2;
		private ralraRex.CommonEx.Controls.ralraRexNumericBox nbLimit;
	}
}
