using ralraRex.Controls.NewControls;

namespace ralraRex.Client.Core.Controls
{
    partial class PriceListGoodsCodePluginComponent
    {
        /// <summary> 
        /// Требуется переменная конструктора.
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
        /// Обязательный метод для поддержки конструктора - не изменяйте 
        /// содержимое данного метода при помощи редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.contractorSelect = new ralraRex.Dictionary.Client.DictionaryControl.ucContractorSelect();
            this.priceListSelect = new ralraRex.Client.Core.Controls.UCPriceListSelectControl();
            this.teGoodsCode = new ralraRex.Controls.NewControls.ralraRexTextEdit(this.components);
            this.teGoodsName = new ralraRex.Controls.NewControls.ralraRexTextEdit(this.components);
            this.producerSelect = new ralraRex.Client.Core.Controls.UCProducerSelectControl();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // contractorSelect
            // 
            this.contractorSelect.ContractorName = "";
            this.contractorSelect.ELikeTextOption = ralraRex.MetaData.Core.ELikeTextOption.LikeFull;
            this.contractorSelect.IdContractor = 0;
            this.contractorSelect.Location = new System.Drawing.Point(96, 8);
            this.contractorSelect.Name = "contractorSelect";
            this.contractorSelect.Size = new System.Drawing.Size(187, 20);
            this.contractorSelect.TabIndex = 1;
            this.contractorSelect.OnValueChanged += new System.EventHandler(this.contractorSelect_OnValueChanged);
            this.contractorSelect.KeyDown += new System.Windows.Forms.KeyEventHandler(this.contractorSelect_KeyDown);
            // 
            // priceListSelect
            // 
            this.priceListSelect.ELikeTextOption = ralraRex.MetaData.Core.ELikeTextOption.LikeFull;
            this.priceListSelect.Location = new System.Drawing.Point(384, 7);
            this.priceListSelect.Name = "priceListSelect";
            this.priceListSelect.Size = new System.Drawing.Size(210, 20);
            this.priceListSelect.TabIndex = 3;
            this.priceListSelect.OnValueChanged += new System.EventHandler(this.contractorSelect_OnValueChanged);
            this.priceListSelect.KeyDown += new System.Windows.Forms.KeyEventHandler(this.contractorSelect_KeyDown);
            // 
            // teGoodsCode
            // 
            this.teGoodsCode.BackColor = System.Drawing.SystemColors.Window;
            this.teGoodsCode.DataMember = null;
            this.teGoodsCode.EnterMoveNextControl = false;
            this.teGoodsCode.Location = new System.Drawing.Point(96, 34);
            this.teGoodsCode.Name = "teGoodsCode";
            this.teGoodsCode.NumericOnly = false;
            this.teGoodsCode.Size = new System.Drawing.Size(187, 20);
            this.teGoodsCode.TabIndex = 5;
            this.teGoodsCode.Value = "";
            this.teGoodsCode.Validated += new System.EventHandler(this.teGoodsCode_Validated);
            this.teGoodsCode.KeyDown += new System.Windows.Forms.KeyEventHandler(this.teGoodsCode_KeyDown);
            // 
            // teGoodsName
            // 
            this.teGoodsName.BackColor = System.Drawing.SystemColors.Window;
            this.teGoodsName.DataMember = null;
            this.teGoodsName.EnterMoveNextControl = false;
            this.teGoodsName.Location = new System.Drawing.Point(96, 63);
            this.teGoodsName.Name = "teGoodsName";
            this.teGoodsName.NumericOnly = false;
            this.teGoodsName.Size = new System.Drawing.Size(498, 20);
            this.teGoodsName.TabIndex = 9;
            this.teGoodsName.Value = "";
            this.teGoodsName.Validated += new System.EventHandler(this.teGoodsCode_Validated);
            this.teGoodsName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.teGoodsCode_KeyDown);
            // 
            // producerSelect
            // 
            this.producerSelect.ELikeTextOption = ralraRex.MetaData.Core.ELikeTextOption.LikeFull;
            this.producerSelect.Location = new System.Drawing.Point(384, 34);
            this.producerSelect.Name = "producerSelect";
            this.producerSelect.Size = new System.Drawing.Size(210, 20);
            this.producerSelect.TabIndex = 7;
            this.producerSelect.OnValueChanged += new System.EventHandler(this.contractorSelect_OnValueChanged);
            this.producerSelect.KeyDown += new System.Windows.Forms.KeyEventHandler(this.contractorSelect_KeyDown);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(4, 10);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(68, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Поставщик:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(4, 37);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(67, 13);
            this.label2.TabIndex = 4;
            this.label2.Text = "Код товара:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(310, 11);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(68, 13);
            this.label3.TabIndex = 2;
            this.label3.Text = "Прайс-лист:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(4, 67);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(86, 13);
            this.label4.TabIndex = 8;
            this.label4.Text = "Наименование:";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(289, 37);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(89, 13);
            this.label5.TabIndex = 6;
            this.label5.Text = "Производитель:";
            // 
            // PriceListGoodsCodePluginComponent
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.contractorSelect);
            this.Controls.Add(this.priceListSelect);
            this.Controls.Add(this.teGoodsCode);
            this.Controls.Add(this.teGoodsName);
            this.Controls.Add(this.producerSelect);
            this.Name = "PriceListGoodsCodePluginComponent";
            this.Size = new System.Drawing.Size(602, 92);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private ralraRex.Dictionary.Client.DictionaryControl.ucContractorSelect contractorSelect;
        private UCPriceListSelectControl priceListSelect;
        private ralraRexTextEdit teGoodsCode;
        private ralraRexTextEdit teGoodsName;
        private UCProducerSelectControl producerSelect;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
    }
}
