namespace ralraRex.Client.Core.Constants
{
	partial class UCSysOptionInvoiceRowColors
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

		#region Component Designer generated code

		private void InitializeComponent()
		{
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.btnColorDelay = new System.Windows.Forms.Button();
			this.btnColorOrder = new System.Windows.Forms.Button();
			this.label3 = new System.Windows.Forms.Label();
			this.btnColorOfUncontrolledRowsByBarcode = new System.Windows.Forms.Button();
			this.label4 = new System.Windows.Forms.Label();
			this.btnColorInventoryExcess = new System.Windows.Forms.Button();
			this.label5 = new System.Windows.Forms.Label();
			this.btnColorInventoryShortage = new System.Windows.Forms.Button();
			this.groupControlInventory = new DevExpress.XtraEditors.GroupControl();
			this.checkBoxEnableInventoryColoring = new System.Windows.Forms.CheckBox();
			((System.ComponentModel.ISupportInitialize)(this.groupControlInventory)).BeginInit();
			this.groupControlInventory.SuspendLayout();
			this.SuspendLayout();
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(23, 47);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(252, 30);
			this.label2.TabIndex = 11;
			this.label2.Text = "Цвет накладной интернет-заказа с истекшим сроком отгрузки";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(23, 12);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(252, 19);
			this.label1.TabIndex = 10;
			this.label1.Text = "Цвет накладной интернет-заказа";
			// 
			// btnColorDelay
			// 
			this.btnColorDelay.Location = new System.Drawing.Point(281, 48);
			this.btnColorDelay.Name = "btnColorDelay";
			this.btnColorDelay.Size = new System.Drawing.Size(75, 23);
			this.btnColorDelay.TabIndex = 1;
			this.btnColorDelay.UseVisualStyleBackColor = true;
			this.btnColorDelay.Click += new System.EventHandler(this.btnColor_Click);
			// 
			// btnColorOrder
			// 
			this.btnColorOrder.Location = new System.Drawing.Point(281, 9);
			this.btnColorOrder.Name = "btnColorOrder";
			this.btnColorOrder.Size = new System.Drawing.Size(75, 23);
			this.btnColorOrder.TabIndex = 0;
			this.btnColorOrder.UseVisualStyleBackColor = true;
			this.btnColorOrder.Click += new System.EventHandler(this.btnColor_Click);
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(23, 86);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(252, 30);
			this.label3.TabIndex = 13;
			this.label3.Text = "Цвет непрокотролированных строк по штрихкоду";
			// 
			// btnColorOfUncontrolledRowsByBarcode
			// 
			this.btnColorOfUncontrolledRowsByBarcode.Location = new System.Drawing.Point(281, 87);
			this.btnColorOfUncontrolledRowsByBarcode.Name = "btnColorOfUncontrolledRowsByBarcode";
			this.btnColorOfUncontrolledRowsByBarcode.Size = new System.Drawing.Size(75, 23);
			this.btnColorOfUncontrolledRowsByBarcode.TabIndex = 2;
			this.btnColorOfUncontrolledRowsByBarcode.UseVisualStyleBackColor = true;
			this.btnColorOfUncontrolledRowsByBarcode.Click += new System.EventHandler(this.btnColor_Click);
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(9, 56);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(227, 13);
			this.label4.TabIndex = 15;
			this.label4.Text = "Излишки в инвентаризационной ведомости";
			// 
			// btnColorInventoryExcess
			// 
			this.btnColorInventoryExcess.BackColor = System.Drawing.Color.PaleGreen;
			this.btnColorInventoryExcess.Location = new System.Drawing.Point(267, 51);
			this.btnColorInventoryExcess.Name = "btnColorInventoryExcess";
			this.btnColorInventoryExcess.Size = new System.Drawing.Size(75, 23);
			this.btnColorInventoryExcess.TabIndex = 1;
			this.btnColorInventoryExcess.UseVisualStyleBackColor = false;
			this.btnColorInventoryExcess.Click += new System.EventHandler(this.btnColor_Click);
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(9, 94);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(238, 13);
			this.label5.TabIndex = 17;
			this.label5.Text = "Недостачи в инвентаризационной ведомости";
			// 
			// btnColorInventoryShortage
			// 
			this.btnColorInventoryShortage.BackColor = System.Drawing.Color.Pink;
			this.btnColorInventoryShortage.Location = new System.Drawing.Point(267, 90);
			this.btnColorInventoryShortage.Name = "btnColorInventoryShortage";
			this.btnColorInventoryShortage.Size = new System.Drawing.Size(75, 23);
			this.btnColorInventoryShortage.TabIndex = 2;
			this.btnColorInventoryShortage.UseVisualStyleBackColor = false;
			this.btnColorInventoryShortage.Click += new System.EventHandler(this.btnColor_Click);
			// 
			// groupControlInventory
			// 
			this.groupControlInventory.Controls.Add(this.checkBoxEnableInventoryColoring);
			this.groupControlInventory.Controls.Add(this.btnColorInventoryExcess);
			this.groupControlInventory.Controls.Add(this.label5);
			this.groupControlInventory.Controls.Add(this.label4);
			this.groupControlInventory.Controls.Add(this.btnColorInventoryShortage);
			this.groupControlInventory.Location = new System.Drawing.Point(14, 126);
			this.groupControlInventory.Name = "groupControlInventory";
			this.groupControlInventory.Size = new System.Drawing.Size(404, 138);
			this.groupControlInventory.TabIndex = 3;
			this.groupControlInventory.Text = "Инвентаризационная ведомость";
			// 
			// checkBoxEnableInventoryColoring
			// 
			this.checkBoxEnableInventoryColoring.AutoSize = true;
			this.checkBoxEnableInventoryColoring.Location = new System.Drawing.Point(12, 24);
			this.checkBoxEnableInventoryColoring.Name = "checkBoxEnableInventoryColoring";
			this.checkBoxEnableInventoryColoring.Size = new System.Drawing.Size(384, 17);
			this.checkBoxEnableInventoryColoring.TabIndex = 0;
			this.checkBoxEnableInventoryColoring.Text = "Использовать цветовое выделение в инвентаризационной ведомости";
			this.checkBoxEnableInventoryColoring.UseVisualStyleBackColor = true;
			// 
			// UCSysOptionInvoiceRowColors
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.groupControlInventory);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.btnColorOfUncontrolledRowsByBarcode);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.btnColorDelay);
			this.Controls.Add(this.btnColorOrder);
			this.Name = "UCSysOptionInvoiceRowColors";
			this.Size = new System.Drawing.Size(439, 279);
			((System.ComponentModel.ISupportInitialize)(this.groupControlInventory)).EndInit();
			this.groupControlInventory.ResumeLayout(false);
			this.groupControlInventory.PerformLayout();
			this.ResumeLayout(false);
		}

		#endregion

		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button btnColorDelay;
		private System.Windows.Forms.Button btnColorOrder;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Button btnColorOfUncontrolledRowsByBarcode;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Button btnColorInventoryExcess;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Button btnColorInventoryShortage;
		private DevExpress.XtraEditors.GroupControl groupControlInventory;
		private System.Windows.Forms.CheckBox checkBoxEnableInventoryColoring;
	}
}
