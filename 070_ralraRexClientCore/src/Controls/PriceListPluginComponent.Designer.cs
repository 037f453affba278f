namespace ralraRex.Client.Core.Controls
{
    partial class PriceListPluginComponent
    {
        /// <summary> 
        /// Требуемая переменная конструктора.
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
            this.components = new System.ComponentModel.Container();
            this.label4 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.contractorSelect = new ralraRex.Dictionary.Client.DictionaryControl.ucContractorSelect();
            this.tePriceListName = new ralraRex.Controls.NewControls.ralraRexTextEdit(this.components);
            this.SuspendLayout();
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(3, 32);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(86, 13);
            this.label4.TabIndex = 12;
            this.label4.Text = "Наименование:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 6);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(68, 13);
            this.label1.TabIndex = 10;
            this.label1.Text = "Поставщик:";
            // 
            // contractorSelect
            // 
            this.contractorSelect.ContractorName = "";
            this.contractorSelect.ELikeTextOption = ralraRex.MetaData.Core.ELikeTextOption.None;
            this.contractorSelect.IdContractor = 0;
            this.contractorSelect.Location = new System.Drawing.Point(93, 3);
            this.contractorSelect.Name = "contractorSelect";
            this.contractorSelect.Size = new System.Drawing.Size(450, 20);
            this.contractorSelect.TabIndex = 11;
            this.contractorSelect.OnValueChanged += new System.EventHandler(this.contractorSelect_OnValueChanged);
            this.contractorSelect.KeyDown += new System.Windows.Forms.KeyEventHandler(this.contractorSelect_KeyDown);
            // 
            // tePriceListName
            // 
            this.tePriceListName.BackColor = System.Drawing.SystemColors.Window;
            this.tePriceListName.DataMember = null;
            this.tePriceListName.EnterMoveNextControl = false;
            this.tePriceListName.Location = new System.Drawing.Point(93, 29);
            this.tePriceListName.Name = "tePriceListName";
            this.tePriceListName.NumericOnly = false;
            this.tePriceListName.Size = new System.Drawing.Size(450, 20);
            this.tePriceListName.TabIndex = 13;
            this.tePriceListName.Value = "";
            this.tePriceListName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tePriceListName_KeyDown);
            // 
            // PriceListPluginComponent
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.contractorSelect);
            this.Controls.Add(this.tePriceListName);
            this.Name = "PriceListPluginComponent";
            this.Size = new System.Drawing.Size(546, 55);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label1;
        private ralraRex.Dictionary.Client.DictionaryControl.ucContractorSelect contractorSelect;
        private ralraRex.Controls.NewControls.ralraRexTextEdit tePriceListName;
    }
}
