namespace ralraRex.Assembler.Controls
{
    partial class AssemblyControl
    {
        /// <summary> 
        /// Обязательная переменная конструктора.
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AssemblyControl));
            this.ctxtBarcodeAssembler = new ralraRex.CommonEx.Controls.CueTextBox();
            this.bAssembly = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.ctxtBarcodePmpEshopOrder = new ralraRex.CommonEx.Controls.CueTextBox();
            this.SuspendLayout();
            // 
            // ctxtBarcodeAssembler
            // 
            this.ctxtBarcodeAssembler.Cue = "Штрихкод сборщика...";
            this.ctxtBarcodeAssembler.Location = new System.Drawing.Point(253, 4);
            this.ctxtBarcodeAssembler.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.ctxtBarcodeAssembler.Name = "ctxtBarcodeAssembler";
            this.ctxtBarcodeAssembler.Size = new System.Drawing.Size(309, 22);
            this.ctxtBarcodeAssembler.TabIndex = 1;
            this.ctxtBarcodeAssembler.TextChanged += new System.EventHandler(this.ctxtBarcodeAssembler_TextChanged);
            this.ctxtBarcodeAssembler.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ctxtBarcodeAssembler_KeyDown);
            // 
            // bAssembly
            // 
            this.bAssembly.FlatAppearance.BorderSize = 0;
            this.bAssembly.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.bAssembly.Image = ((System.Drawing.Image)(resources.GetObject("bAssembly.Image")));
            this.bAssembly.Location = new System.Drawing.Point(572, 2);
            this.bAssembly.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.bAssembly.Name = "bAssembly";
            this.bAssembly.Size = new System.Drawing.Size(27, 25);
            this.bAssembly.TabIndex = 18;
            this.bAssembly.UseVisualStyleBackColor = true;
            this.bAssembly.Click += new System.EventHandler(this.bAssembly_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(4, 7);
            this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(234, 17);
            this.label1.TabIndex = 20;
            this.label1.Text = "Собрать документ по приоритету:";
            // 
            // ctxtBarcodePmpEshopOrder
            // 
            this.ctxtBarcodePmpEshopOrder.Cue = "Штрихкод Заказа ИМ или ПМП...";
            this.ctxtBarcodePmpEshopOrder.Location = new System.Drawing.Point(630, 4);
            this.ctxtBarcodePmpEshopOrder.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.ctxtBarcodePmpEshopOrder.Name = "ctxtBarcodePmpEshopOrder";
            this.ctxtBarcodePmpEshopOrder.Size = new System.Drawing.Size(309, 22);
            this.ctxtBarcodePmpEshopOrder.TabIndex = 21;
            this.ctxtBarcodePmpEshopOrder.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ctxtBarcodePmpEshopOrder_KeyDown);
            // 
            // AssemblyControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ctxtBarcodePmpEshopOrder);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.ctxtBarcodeAssembler);
            this.Controls.Add(this.bAssembly);
            this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.Name = "AssemblyControl";
            this.Size = new System.Drawing.Size(952, 32);
            this.Load += new System.EventHandler(this.AssemblyControl_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
		private System.Windows.Forms.Button bAssembly;
        private ralraRex.CommonEx.Controls.CueTextBox ctxtBarcodeAssembler;
		private System.Windows.Forms.Label label1;
		private ralraRex.CommonEx.Controls.CueTextBox ctxtBarcodePmpEshopOrder;
	}
}
