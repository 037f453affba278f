namespace ralraRex.Client.Core.Constants
{
	partial class UCSysOptionInternetOrderGardeliaParameters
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
            this.label1 = new System.Windows.Forms.Label();
            this.cbProductSelectionPriority = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.cbForOnlinePrepayment = new System.Windows.Forms.CheckBox();
            this.cbForWithoutOnlinePrepayment = new System.Windows.Forms.CheckBox();
            this.cbDisableAddNewGoods = new System.Windows.Forms.CheckBox();
            this.cbDisableIncreaseQuantity = new System.Windows.Forms.CheckBox();
            this.mpsEnableAddToChequePrepayOnline = new ralraRex.MetaData.Client.UCPluginMultiSelect();
            this.mpsEnableAddToChequePrepayOffline = new ralraRex.MetaData.Client.UCPluginMultiSelect();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(17, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(331, 28);
            this.label1.TabIndex = 0;
            this.label1.Text = "Приоритет подбора  позиций при предварительном резервировании товаров по интернет" +
    "-заказам";
            // 
            // cbProductSelectionPriority
            // 
            this.cbProductSelectionPriority.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbProductSelectionPriority.FormattingEnabled = true;
            this.cbProductSelectionPriority.Items.AddRange(new object[] {
            "по возрастанию цены;",
            "по убыванию цены",
            "по возрастанию срока годности",
            "по убыванию срока годности"});
            this.cbProductSelectionPriority.Location = new System.Drawing.Point(20, 47);
            this.cbProductSelectionPriority.Name = "cbProductSelectionPriority";
            this.cbProductSelectionPriority.Size = new System.Drawing.Size(328, 21);
            this.cbProductSelectionPriority.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(17, 93);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(533, 44);
            this.label2.TabIndex = 2;
            this.label2.Text = "Запрет добавления новых товаров и увеличения количества имеющихся товаров  при сб" +
    "орке и отпуске интернет-заказов, кроме товаров выбранных групп";
            // 
            // cbForOnlinePrepayment
            // 
            this.cbForOnlinePrepayment.AutoSize = true;
            this.cbForOnlinePrepayment.Location = new System.Drawing.Point(20, 180);
            this.cbForOnlinePrepayment.Name = "cbForOnlinePrepayment";
            this.cbForOnlinePrepayment.Size = new System.Drawing.Size(139, 17);
            this.cbForOnlinePrepayment.TabIndex = 3;
            this.cbForOnlinePrepayment.Text = "с онлайн-предоплатой";
            this.cbForOnlinePrepayment.UseVisualStyleBackColor = true;
            // 
            // cbForWithoutOnlinePrepayment
            // 
            this.cbForWithoutOnlinePrepayment.AutoSize = true;
            this.cbForWithoutOnlinePrepayment.Location = new System.Drawing.Point(20, 300);
            this.cbForWithoutOnlinePrepayment.Name = "cbForWithoutOnlinePrepayment";
            this.cbForWithoutOnlinePrepayment.Size = new System.Drawing.Size(147, 17);
            this.cbForWithoutOnlinePrepayment.TabIndex = 4;
            this.cbForWithoutOnlinePrepayment.Text = "без онлайн-предоплаты";
            this.cbForWithoutOnlinePrepayment.UseVisualStyleBackColor = true;
            // 
            // cbDisableAddNewGoods
            // 
            this.cbDisableAddNewGoods.AutoSize = true;
            this.cbDisableAddNewGoods.Location = new System.Drawing.Point(20, 140);
            this.cbDisableAddNewGoods.Name = "cbDisableAddNewGoods";
            this.cbDisableAddNewGoods.Size = new System.Drawing.Size(165, 17);
            this.cbDisableAddNewGoods.TabIndex = 5;
            this.cbDisableAddNewGoods.Text = "добавление новых позиций";
            this.cbDisableAddNewGoods.UseVisualStyleBackColor = true;
            // 
            // cbDisableIncreaseQuantity
            // 
            this.cbDisableIncreaseQuantity.AutoSize = true;
            this.cbDisableIncreaseQuantity.Location = new System.Drawing.Point(191, 140);
            this.cbDisableIncreaseQuantity.Name = "cbDisableIncreaseQuantity";
            this.cbDisableIncreaseQuantity.Size = new System.Drawing.Size(145, 17);
            this.cbDisableIncreaseQuantity.TabIndex = 6;
            this.cbDisableIncreaseQuantity.Text = "увеличение количества";
            this.cbDisableIncreaseQuantity.UseVisualStyleBackColor = true;
            // 
            // mpsEnableAddToChequePrepayOnline
            // 
            this.mpsEnableAddToChequePrepayOnline.AllowSaveState = false;
            this.mpsEnableAddToChequePrepayOnline.Caption = "Разрешено добавлять в чек";
            this.mpsEnableAddToChequePrepayOnline.Location = new System.Drawing.Point(166, 180);
            this.mpsEnableAddToChequePrepayOnline.Mnemocode = "GOODS_GROUP";
            this.mpsEnableAddToChequePrepayOnline.MultiSelect = true;
            this.mpsEnableAddToChequePrepayOnline.Name = "mpsEnableAddToChequePrepayOnline";
            this.mpsEnableAddToChequePrepayOnline.Pinnable = false;
            this.mpsEnableAddToChequePrepayOnline.Size = new System.Drawing.Size(384, 103);
            this.mpsEnableAddToChequePrepayOnline.TabIndex = 7;
            this.mpsEnableAddToChequePrepayOnline.TabStop = false;
            // 
            // mpsEnableAddToChequePrepayOffline
            // 
            this.mpsEnableAddToChequePrepayOffline.AllowSaveState = false;
            this.mpsEnableAddToChequePrepayOffline.Caption = "Разрешено добавлять в чек";
            this.mpsEnableAddToChequePrepayOffline.Location = new System.Drawing.Point(166, 289);
            this.mpsEnableAddToChequePrepayOffline.Mnemocode = "GOODS_GROUP";
            this.mpsEnableAddToChequePrepayOffline.MultiSelect = true;
            this.mpsEnableAddToChequePrepayOffline.Name = "mpsEnableAddToChequePrepayOffline";
            this.mpsEnableAddToChequePrepayOffline.Pinnable = false;
            this.mpsEnableAddToChequePrepayOffline.Size = new System.Drawing.Size(384, 103);
            this.mpsEnableAddToChequePrepayOffline.TabIndex = 8;
            this.mpsEnableAddToChequePrepayOffline.TabStop = false;
            // 
            // UCSysOptionInternetOrderGardeliaParameters
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mpsEnableAddToChequePrepayOffline);
            this.Controls.Add(this.mpsEnableAddToChequePrepayOnline);
            this.Controls.Add(this.cbDisableIncreaseQuantity);
            this.Controls.Add(this.cbDisableAddNewGoods);
            this.Controls.Add(this.cbForWithoutOnlinePrepayment);
            this.Controls.Add(this.cbForOnlinePrepayment);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.cbProductSelectionPriority);
            this.Controls.Add(this.label1);
            this.Name = "UCSysOptionInternetOrderGardeliaParameters";
            this.Size = new System.Drawing.Size(556, 401);
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		#endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cbProductSelectionPriority;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.CheckBox cbForOnlinePrepayment;
        private System.Windows.Forms.CheckBox cbForWithoutOnlinePrepayment;
        private System.Windows.Forms.CheckBox cbDisableAddNewGoods;
        private System.Windows.Forms.CheckBox cbDisableIncreaseQuantity;
        private MetaData.Client.UCPluginMultiSelect mpsEnableAddToChequePrepayOnline;
        private MetaData.Client.UCPluginMultiSelect mpsEnableAddToChequePrepayOffline;
	}
}
