using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.Client.Core.Constants
{
    partial class UCProductionItemFormulaControl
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
            this.ucAdpriceSalFormula = new ralraRex.Client.Core.Constants.UCFormula();
            this.ucSumFormula = new ralraRex.Client.Core.Constants.UCFormula();
            this.ucTariffFormula = new ralraRex.Client.Core.Constants.UCFormula();
            this.SuspendLayout();
            // 
            // ucAdpriceSalFormula
            // 
            this.ucAdpriceSalFormula.Caption = "Наценка";
            this.ucAdpriceSalFormula.Dock = System.Windows.Forms.DockStyle.Top;
            this.ucAdpriceSalFormula.Formula = "";
            this.ucAdpriceSalFormula.Location = new System.Drawing.Point(0, 103);
            this.ucAdpriceSalFormula.Members = new string[0];
            this.ucAdpriceSalFormula.Name = "ucAdpriceSalFormula";
            this.ucAdpriceSalFormula.Size = new System.Drawing.Size(716, 103);
            this.ucAdpriceSalFormula.TabIndex = 1;
            // 
            // ucSumFormula
            // 
            this.ucSumFormula.Caption = "СуммаГотовогоЛС";
            this.ucSumFormula.Dock = System.Windows.Forms.DockStyle.Top;
            this.ucSumFormula.Formula = "";
            this.ucSumFormula.Location = new System.Drawing.Point(0, 0);
            this.ucSumFormula.Members = new string[0];
            this.ucSumFormula.Name = "ucSumFormula";
            this.ucSumFormula.Size = new System.Drawing.Size(716, 103);
            this.ucSumFormula.TabIndex = 0;
            // 
            // ucTariffFormula
            // 
            this.ucTariffFormula.Caption = "Тариф";
            this.ucTariffFormula.Dock = System.Windows.Forms.DockStyle.Top;
            this.ucTariffFormula.Formula = "";
            this.ucTariffFormula.Location = new System.Drawing.Point(0, 206);
            this.ucTariffFormula.Members = new string[0];
            this.ucTariffFormula.Name = "ucTariffFormula";
            this.ucTariffFormula.Size = new System.Drawing.Size(716, 103);
            this.ucTariffFormula.TabIndex = 2;
            // 
            // UCProductionItemFormulaControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ucAdpriceSalFormula);
            this.Controls.Add(this.ucSumFormula);
            this.Controls.Add(this.ucTariffFormula);
            this.Name = "UCProductionItemFormulaControl";
            this.Size = new System.Drawing.Size(716, 313);
            this.ResumeLayout(false);

        }

        #endregion

        private UCFormula ucSumFormula;
        private UCFormula ucAdpriceSalFormula;
        private UCFormula ucTariffFormula;
    }
}
