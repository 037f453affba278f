namespace ralraRex.PriceList.PriceList.Client
{
    partial class ConfigurationImportForm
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

        #region Код, автоматически созданный конструктором форм Windows

        /// <summary> 
        /// Обязательный метод для поддержки конструктора - не изменяйте 
        /// содержимое данного метода при помощи редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            this.ucAPImport = new ralraRex.CommonEx.Controls.MetaPluginDictionarySelectControl();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.ucAPArchive = new ralraRex.CommonEx.Controls.MetaPluginDictionarySelectControl();
            this.ucAPRefusal = new ralraRex.CommonEx.Controls.MetaPluginDictionarySelectControl();
            this.chbAutoFormation = new System.Windows.Forms.CheckBox();
            this.bOK1 = new System.Windows.Forms.Button();
            this.nbQtyDaysReserv = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.tbKey = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.cbFormat = new System.Windows.Forms.ComboBox();
            this.cbChoiceLot = new System.Windows.Forms.ComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.cbPriceSale = new System.Windows.Forms.ComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.mpGroupBuyer = new ralraRex.CommonEx.Controls.MetaPluginDictionarySelectControl();
            this.ucStore = new ralraRex.MetaData.Client.UCPluginMultiSelect();
            this.ucSupplierFarmMarket = new ralraRex.CommonEx.Controls.MetaPluginDictionarySelectControl();
            this.label10 = new System.Windows.Forms.Label();
            this.pBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // bOK
            // 
            this.bOK.Location = new System.Drawing.Point(337, 3);
            // 
            // bCancel
            // 
            this.bCancel.Location = new System.Drawing.Point(412, 3);
            // 
            // bSave
            // 
            this.bSave.Location = new System.Drawing.Point(262, 3);
            // 
            // pBottom
            // 
            this.pBottom.Location = new System.Drawing.Point(0, 393);
            this.pBottom.Size = new System.Drawing.Size(490, 29);
            // 
            // bPrev
            // 
            this.bPrev.Location = new System.Drawing.Point(94, 3);
            // 
            // bNext
            // 
            this.bNext.Location = new System.Drawing.Point(178, 3);
            // 
            // ucAPImport
            // 
            this.ucAPImport.ClearTextOnValidatingIfValueIsEmpty = true;
            this.ucAPImport.ELikeTextOption = ralraRex.MetaData.Core.ELikeTextOption.LeftSide;
            this.ucAPImport.FocusAfterSelectEntity = true;
            this.ucAPImport.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic);
            this.ucAPImport.Location = new System.Drawing.Point(223, 236);
            this.ucAPImport.Name = "ucAPImport";
            this.ucAPImport.PluginMnemocode = "ACCESS_POINT";
            this.ucAPImport.SelectNextControlAfterSelectEntity = false;
            this.ucAPImport.Size = new System.Drawing.Size(263, 20);
            this.ucAPImport.TabIndex = 9;
            this.ucAPImport.UseEnterToOpenPlugin = true;
            this.ucAPImport.UseSpaceToOpenPlugin = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(14, 239);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(195, 13);
            this.label1.TabIndex = 10;
            this.label1.Text = "Точка доступа для импорта заказов:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(14, 265);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(187, 13);
            this.label2.TabIndex = 11;
            this.label2.Text = "Точка доступа для архива заказов:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(14, 291);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(199, 13);
            this.label3.TabIndex = 12;
            this.label3.Text = "Точка доступа для выгрузки отказов:";
            // 
            // ucAPArchive
            // 
            this.ucAPArchive.ClearTextOnValidatingIfValueIsEmpty = true;
            this.ucAPArchive.ELikeTextOption = ralraRex.MetaData.Core.ELikeTextOption.LeftSide;
            this.ucAPArchive.FocusAfterSelectEntity = true;
            this.ucAPArchive.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic);
            this.ucAPArchive.Location = new System.Drawing.Point(223, 262);
            this.ucAPArchive.Name = "ucAPArchive";
            this.ucAPArchive.PluginMnemocode = "ACCESS_POINT";
            this.ucAPArchive.SelectNextControlAfterSelectEntity = false;
            this.ucAPArchive.Size = new System.Drawing.Size(263, 20);
            this.ucAPArchive.TabIndex = 13;
            this.ucAPArchive.UseEnterToOpenPlugin = true;
            this.ucAPArchive.UseSpaceToOpenPlugin = true;
            // 
            // ucAPRefusal
            // 
            this.ucAPRefusal.ClearTextOnValidatingIfValueIsEmpty = true;
            this.ucAPRefusal.ELikeTextOption = ralraRex.MetaData.Core.ELikeTextOption.LeftSide;
            this.ucAPRefusal.FocusAfterSelectEntity = true;
            this.ucAPRefusal.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic);
            this.ucAPRefusal.Location = new System.Drawing.Point(223, 288);
            this.ucAPRefusal.Name = "ucAPRefusal";
            this.ucAPRefusal.PluginMnemocode = "ACCESS_POINT";
            this.ucAPRefusal.SelectNextControlAfterSelectEntity = false;
            this.ucAPRefusal.Size = new System.Drawing.Size(263, 20);
            this.ucAPRefusal.TabIndex = 14;
            this.ucAPRefusal.UseEnterToOpenPlugin = true;
            this.ucAPRefusal.UseSpaceToOpenPlugin = true;
            // 
            // chbAutoFormation
            // 
            this.chbAutoFormation.AutoSize = true;
            this.chbAutoFormation.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chbAutoFormation.Location = new System.Drawing.Point(14, 340);
            this.chbAutoFormation.Name = "chbAutoFormation";
            this.chbAutoFormation.Size = new System.Drawing.Size(201, 17);
            this.chbAutoFormation.TabIndex = 15;
            this.chbAutoFormation.Text = "Автоматически формировать счет";
            this.chbAutoFormation.UseVisualStyleBackColor = true;
            // 
            // bOK1
            // 
            this.bOK1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bOK1.Location = new System.Drawing.Point(415, 396);
            this.bOK1.Name = "bOK1";
            this.bOK1.Size = new System.Drawing.Size(69, 23);
            this.bOK1.TabIndex = 16;
            this.bOK1.Text = "OK";
            this.bOK1.UseVisualStyleBackColor = true;
            // 
            // nbQtyDaysReserv
            // 
            this.nbQtyDaysReserv.DecimalPlaces = 0;
            this.nbQtyDaysReserv.DecimalSeparator = '.';
            this.nbQtyDaysReserv.Location = new System.Drawing.Point(242, 314);
            this.nbQtyDaysReserv.MaxLength = 18;
            this.nbQtyDaysReserv.Name = "nbQtyDaysReserv";
            this.nbQtyDaysReserv.Nullable = false;
            this.nbQtyDaysReserv.Positive = true;
            this.nbQtyDaysReserv.Size = new System.Drawing.Size(86, 20);
            this.nbQtyDaysReserv.TabIndex = 17;
            this.nbQtyDaysReserv.Text = "0";
            this.nbQtyDaysReserv.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nbQtyDaysReserv.ThousandSeparator = ' ';
            this.nbQtyDaysReserv.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Decimal;
            this.nbQtyDaysReserv.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(14, 317);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(221, 13);
            this.label4.TabIndex = 18;
            this.label4.Text = "Количество дней резервирования товара:";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(14, 36);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(36, 13);
            this.label5.TabIndex = 19;
            this.label5.Text = "Ключ:";
            // 
            // tbKey
            // 
            this.tbKey.Location = new System.Drawing.Point(132, 33);
            this.tbKey.Name = "tbKey";
            this.tbKey.Size = new System.Drawing.Size(264, 20);
            this.tbKey.TabIndex = 20;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(12, 9);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(52, 13);
            this.label6.TabIndex = 21;
            this.label6.Text = "Формат:";
            // 
            // cbFormat
            // 
            this.cbFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbFormat.FormattingEnabled = true;
            this.cbFormat.Location = new System.Drawing.Point(132, 6);
            this.cbFormat.Name = "cbFormat";
            this.cbFormat.Size = new System.Drawing.Size(264, 21);
            this.cbFormat.TabIndex = 22;
            this.cbFormat.SelectedIndexChanged += new System.EventHandler(this.cbFormat_SelectedIndexChanged);
            // 
            // cbChoiceLot
            // 
            this.cbChoiceLot.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbChoiceLot.FormattingEnabled = true;
            this.cbChoiceLot.Location = new System.Drawing.Point(132, 59);
            this.cbChoiceLot.Name = "cbChoiceLot";
            this.cbChoiceLot.Size = new System.Drawing.Size(264, 21);
            this.cbChoiceLot.TabIndex = 24;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(14, 62);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(86, 13);
            this.label7.TabIndex = 23;
            this.label7.Text = "Подбор партии:";
            // 
            // cbPriceSale
            // 
            this.cbPriceSale.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPriceSale.FormattingEnabled = true;
            this.cbPriceSale.Location = new System.Drawing.Point(132, 86);
            this.cbPriceSale.Name = "cbPriceSale";
            this.cbPriceSale.Size = new System.Drawing.Size(264, 21);
            this.cbPriceSale.TabIndex = 26;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(14, 89);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(99, 13);
            this.label8.TabIndex = 25;
            this.label8.Text = "Цена реализации:";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(14, 116);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(112, 13);
            this.label9.TabIndex = 28;
            this.label9.Text = "Группа покупателей:";
            // 
            // mpGroupBuyer
            // 
            this.mpGroupBuyer.ClearTextOnValidatingIfValueIsEmpty = true;
            this.mpGroupBuyer.ELikeTextOption = ralraRex.MetaData.Core.ELikeTextOption.LeftSide;
            this.mpGroupBuyer.FocusAfterSelectEntity = true;
            this.mpGroupBuyer.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic);
            this.mpGroupBuyer.Location = new System.Drawing.Point(132, 113);
            this.mpGroupBuyer.Name = "mpGroupBuyer";
            this.mpGroupBuyer.PluginMnemocode = "CONTRACTOR_GROUP";
            this.mpGroupBuyer.SelectNextControlAfterSelectEntity = false;
            this.mpGroupBuyer.Size = new System.Drawing.Size(264, 20);
            this.mpGroupBuyer.TabIndex = 27;
            this.mpGroupBuyer.UseEnterToOpenPlugin = true;
            this.mpGroupBuyer.UseSpaceToOpenPlugin = true;
            // 
            // ucStore
            // 
            this.ucStore.AllowSaveState = false;
            this.ucStore.Caption = "Склады:";
            this.ucStore.Location = new System.Drawing.Point(12, 140);
            this.ucStore.Mnemocode = "STORE";
            this.ucStore.MultiSelect = true;
            this.ucStore.Name = "ucStore";
            this.ucStore.Pinnable = false;
            this.ucStore.Size = new System.Drawing.Size(462, 94);
            this.ucStore.TabIndex = 29;
            // 
            // ucSupplierFarmMarket
            // 
            this.ucSupplierFarmMarket.ClearTextOnValidatingIfValueIsEmpty = true;
            this.ucSupplierFarmMarket.ELikeTextOption = ralraRex.MetaData.Core.ELikeTextOption.LeftSide;
            this.ucSupplierFarmMarket.Enabled = false;
            this.ucSupplierFarmMarket.FocusAfterSelectEntity = true;
            this.ucSupplierFarmMarket.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic);
            this.ucSupplierFarmMarket.Location = new System.Drawing.Point(223, 364);
            this.ucSupplierFarmMarket.Name = "ucSupplierFarmMarket";
            this.ucSupplierFarmMarket.PluginMnemocode = "CONTRACTOR";
            this.ucSupplierFarmMarket.SelectNextControlAfterSelectEntity = false;
            this.ucSupplierFarmMarket.Size = new System.Drawing.Size(263, 20);
            this.ucSupplierFarmMarket.TabIndex = 31;
            this.ucSupplierFarmMarket.UseEnterToOpenPlugin = true;
            this.ucSupplierFarmMarket.UseSpaceToOpenPlugin = true;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(14, 367);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(162, 13);
            this.label10.TabIndex = 30;
            this.label10.Text = "Поставщик (для ФармРынка):";
            // 
            // ConfigurationImportForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(490, 422);
            this.Controls.Add(this.ucSupplierFarmMarket);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.ucStore);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.mpGroupBuyer);
            this.Controls.Add(this.cbPriceSale);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.cbChoiceLot);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.cbFormat);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.tbKey);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.bOK1);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.nbQtyDaysReserv);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.chbAutoFormation);
            this.Controls.Add(this.ucAPRefusal);
            this.Controls.Add(this.ucAPArchive);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.ucAPImport);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ConfigurationImportForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "Настройка импорта заказов";
            this.Controls.SetChildIndex(this.ucAPImport, 0);
            this.Controls.SetChildIndex(this.label2, 0);
            this.Controls.SetChildIndex(this.label3, 0);
            this.Controls.SetChildIndex(this.ucAPArchive, 0);
            this.Controls.SetChildIndex(this.ucAPRefusal, 0);
            this.Controls.SetChildIndex(this.chbAutoFormation, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.nbQtyDaysReserv, 0);
            this.Controls.SetChildIndex(this.label4, 0);
            this.Controls.SetChildIndex(this.bOK1, 0);
            this.Controls.SetChildIndex(this.pBottom, 0);
            this.Controls.SetChildIndex(this.label5, 0);
            this.Controls.SetChildIndex(this.tbKey, 0);
            this.Controls.SetChildIndex(this.label6, 0);
            this.Controls.SetChildIndex(this.cbFormat, 0);
            this.Controls.SetChildIndex(this.label7, 0);
            this.Controls.SetChildIndex(this.cbChoiceLot, 0);
            this.Controls.SetChildIndex(this.label8, 0);
            this.Controls.SetChildIndex(this.cbPriceSale, 0);
            this.Controls.SetChildIndex(this.mpGroupBuyer, 0);
            this.Controls.SetChildIndex(this.label9, 0);
            this.Controls.SetChildIndex(this.ucStore, 0);
            this.Controls.SetChildIndex(this.label10, 0);
            this.Controls.SetChildIndex(this.ucSupplierFarmMarket, 0);
            this.pBottom.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private CommonEx.Controls.MetaPluginDictionarySelectControl ucAPImport;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private CommonEx.Controls.MetaPluginDictionarySelectControl ucAPArchive;
        private CommonEx.Controls.MetaPluginDictionarySelectControl ucAPRefusal;
        private System.Windows.Forms.CheckBox chbAutoFormation;
        private System.Windows.Forms.Button bOK1;
        private CommonEx.Controls.ralraRexNumericBox nbQtyDaysReserv;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox tbKey;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ComboBox cbFormat;
        private System.Windows.Forms.ComboBox cbChoiceLot;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.ComboBox cbPriceSale;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label9;
        private CommonEx.Controls.MetaPluginDictionarySelectControl mpGroupBuyer;
        private MetaData.Client.UCPluginMultiSelect ucStore;
        private CommonEx.Controls.MetaPluginDictionarySelectControl ucSupplierFarmMarket;
        private System.Windows.Forms.Label label10;
    }
}
