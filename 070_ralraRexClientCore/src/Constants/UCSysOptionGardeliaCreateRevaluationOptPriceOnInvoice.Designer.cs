using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ralraRex.Client.Core.Constants
{
    partial class UCSysOptionGardeliaCreateRevaluationOptPriceOnInvoice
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
            this.cbIsEnabled = new System.Windows.Forms.CheckBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStrip2 = new System.Windows.Forms.ToolStrip();
            this.btnAddContractorGroup = new System.Windows.Forms.ToolStripButton();
            this.btnRemoveContractorGroup = new System.Windows.Forms.ToolStripButton();
            this.btnAddGoodsGroup = new System.Windows.Forms.ToolStripButton();
            this.btnRemoveGoodsGroup = new System.Windows.Forms.ToolStripButton();
            this.gridContractors = new System.Windows.Forms.DataGridView();
            this.gridGoods = new System.Windows.Forms.DataGridView();
            this.colGoods = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colContractor = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tableLayoutPanel1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.toolStrip2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridContractors)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridGoods)).BeginInit();
            this.SuspendLayout();
            // 
            // cbIsEnabled
            // 
            this.cbIsEnabled.AutoSize = true;
            this.tableLayoutPanel1.SetColumnSpan(this.cbIsEnabled, 2);
            this.cbIsEnabled.Location = new System.Drawing.Point(3, 3);
            this.cbIsEnabled.Name = "cbIsEnabled";
            this.cbIsEnabled.Size = new System.Drawing.Size(341, 17);
            this.cbIsEnabled.TabIndex = 0;
            this.cbIsEnabled.Text = "Создавать Акт переоценки по оптимальной цене при приходе";
            this.cbIsEnabled.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Controls.Add(this.cbIsEnabled, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.toolStrip1, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.toolStrip2, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.gridContractors, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.gridGoods, 1, 2);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Left;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(500, 464);
            this.tableLayoutPanel1.TabIndex = 1;
            // 
            // toolStrip1
            // 
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnAddContractorGroup,
            this.btnRemoveContractorGroup});
            this.toolStrip1.Location = new System.Drawing.Point(0, 24);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(250, 25);
            this.toolStrip1.TabIndex = 1;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStrip2
            // 
            this.toolStrip2.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnAddGoodsGroup,
            this.btnRemoveGoodsGroup});
            this.toolStrip2.Location = new System.Drawing.Point(250, 24);
            this.toolStrip2.Name = "toolStrip2";
            this.toolStrip2.Size = new System.Drawing.Size(250, 25);
            this.toolStrip2.TabIndex = 2;
            this.toolStrip2.Text = "toolStrip2";
            // 
            // btnAddContractorGroup
            // 
            this.btnAddContractorGroup.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnAddContractorGroup.Image = global::ralraRex.Client.Core.Properties.Resources.add;
            this.btnAddContractorGroup.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnAddContractorGroup.Name = "btnAddContractorGroup";
            this.btnAddContractorGroup.Size = new System.Drawing.Size(23, 22);
            this.btnAddContractorGroup.Text = "Добавить группу контрагентов";
            // 
            // btnRemoveContractorGroup
            // 
            this.btnRemoveContractorGroup.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnRemoveContractorGroup.Image = global::ralraRex.Client.Core.Properties.Resources.delete;
            this.btnRemoveContractorGroup.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnRemoveContractorGroup.Name = "btnRemoveContractorGroup";
            this.btnRemoveContractorGroup.Size = new System.Drawing.Size(23, 22);
            this.btnRemoveContractorGroup.Text = "Удалить группу контрагентов";
            // 
            // btnAddGoodsGroup
            // 
            this.btnAddGoodsGroup.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnAddGoodsGroup.Image = global::ralraRex.Client.Core.Properties.Resources.add;
            this.btnAddGoodsGroup.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnAddGoodsGroup.Name = "btnAddGoodsGroup";
            this.btnAddGoodsGroup.Size = new System.Drawing.Size(23, 22);
            this.btnAddGoodsGroup.Text = "Добавить группу товаров";
            // 
            // btnRemoveGoodsGroup
            // 
            this.btnRemoveGoodsGroup.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnRemoveGoodsGroup.Image = global::ralraRex.Client.Core.Properties.Resources.delete;
            this.btnRemoveGoodsGroup.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnRemoveGoodsGroup.Name = "btnRemoveGoodsGroup";
            this.btnRemoveGoodsGroup.Size = new System.Drawing.Size(23, 22);
            this.btnRemoveGoodsGroup.Text = "Удалить группу товаровэ";
            // 
            // gridContractors
            // 
            this.gridContractors.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridContractors.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colContractor});
            this.gridContractors.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridContractors.Location = new System.Drawing.Point(3, 57);
            this.gridContractors.Name = "gridContractors";
            this.gridContractors.Size = new System.Drawing.Size(244, 404);
            this.gridContractors.TabIndex = 3;
            // 
            // gridGoods
            // 
            this.gridGoods.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridGoods.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colGoods});
            this.gridGoods.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridGoods.Location = new System.Drawing.Point(253, 57);
            this.gridGoods.Name = "gridGoods";
            this.gridGoods.Size = new System.Drawing.Size(244, 404);
            this.gridGoods.TabIndex = 4;
            // 
            // colGoods
            // 
            this.colGoods.DataPropertyName = "Text";
            this.colGoods.HeaderText = "Группа товаров";
            this.colGoods.Name = "colGoods";
            this.colGoods.Width = 200;
            // 
            // colContractor
            // 
            this.colContractor.DataPropertyName = "Text";
            this.colContractor.HeaderText = "Группа контрагентов";
            this.colContractor.Name = "colContractor";
            this.colContractor.Width = 200;
            // 
            // UCSysOptionGardeliaCreateRevaluationOptPriceOnInvoice
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "UCSysOptionGardeliaCreateRevaluationOptPriceOnInvoice";
            this.Size = new System.Drawing.Size(535, 464);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.toolStrip2.ResumeLayout(false);
            this.toolStrip2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridContractors)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridGoods)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.CheckBox cbIsEnabled;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStrip toolStrip2;
        private System.Windows.Forms.ToolStripButton btnAddContractorGroup;
        private System.Windows.Forms.ToolStripButton btnRemoveContractorGroup;
        private System.Windows.Forms.ToolStripButton btnAddGoodsGroup;
        private System.Windows.Forms.ToolStripButton btnRemoveGoodsGroup;
        private System.Windows.Forms.DataGridView gridContractors;
        private System.Windows.Forms.DataGridView gridGoods;
        private System.Windows.Forms.DataGridViewTextBoxColumn colGoods;
        private System.Windows.Forms.DataGridViewTextBoxColumn colContractor;
    }
}
