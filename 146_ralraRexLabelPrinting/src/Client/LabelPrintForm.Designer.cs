namespace ralraRex.LabelPrinting.Client
{
    partial class LabelPrintForm
    {
        /// <summary>
        /// Обязательная переменная конструктора.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Освободить все используемые ресурсы.
        /// </summary>
        /// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
        protected override void Dispose( bool disposing )
        {
            if ( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Код, автоматически созданный конструктором форм Windows

        /// <summary>
        /// Требуемый метод для поддержки конструктора - не изменяйте 
        /// содержимое этого метода с помощью редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LabelPrintForm));
            this.panel3 = new System.Windows.Forms.Panel();
            this.bPrint = new System.Windows.Forms.Button();
            this.bClose = new System.Windows.Forms.Button();
            this.tsSelectOptions = new System.Windows.Forms.ToolStrip();
            this.tsbSelectAll = new System.Windows.Forms.ToolStripButton();
            this.tsbSelectNone = new System.Windows.Forms.ToolStripButton();
            this.tsbSelectInvert = new System.Windows.Forms.ToolStripButton();
            this.tsbHideUnchecked = new System.Windows.Forms.ToolStripButton();
            this.tsbCustom = new System.Windows.Forms.ToolStripDropDownButton();
            this.tsmiDeselectNoExternalBarcode = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDeselectMultiScalings = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSelectNotPrinted = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSelectWithIncreasedPrice = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSelectWithDecreasedPrice = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDeSelectSelectWithKiz = new System.Windows.Forms.ToolStripMenuItem();
            this.tslGoodsBox = new System.Windows.Forms.ToolStripLabel();
            this.comboGoodsBox = new System.Windows.Forms.ToolStripComboBox();
            this.panelTopFilters = new System.Windows.Forms.Panel();
            this.LimitNUD = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.bScenSettings = new System.Windows.Forms.Button();
            this.cbScenList = new System.Windows.Forms.ComboBox();
            this.ucExtendedFilter = new ralraRex.CommonEx.Controls.MetaPluginDictionarySelectControl();
            this.label1 = new System.Windows.Forms.Label();
            this.AdFilterLable = new System.Windows.Forms.Label();
            this.panelDescription = new System.Windows.Forms.Panel();
            this.ucScenarioDescription1 = new ralraRex.LabelPrinting.Client.ucScenarioDescription();
            this.panelLabelPrintItems = new System.Windows.Forms.Panel();
            this.tecItems = new ralraRex.MetaData.Core.MetaGe.TableEditorControl();
            this.panel3.SuspendLayout();
            this.tsSelectOptions.SuspendLayout();
            this.panelTopFilters.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.LimitNUD)).BeginInit();
            this.panelDescription.SuspendLayout();
            this.panelLabelPrintItems.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.bPrint);
            this.panel3.Controls.Add(this.bClose);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel3.Location = new System.Drawing.Point(0, 468);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(1008, 29);
            this.panel3.TabIndex = 1;
            // 
            // bPrint
            // 
            this.bPrint.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bPrint.Location = new System.Drawing.Point(849, 3);
            this.bPrint.Name = "bPrint";
            this.bPrint.Size = new System.Drawing.Size(75, 23);
            this.bPrint.TabIndex = 0;
            this.bPrint.Text = "Печать";
            this.bPrint.UseVisualStyleBackColor = true;
            this.bPrint.Click += new System.EventHandler(this.bPrint_Click);
            // 
            // bClose
            // 
            this.bClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bClose.Location = new System.Drawing.Point(930, 3);
            this.bClose.Name = "bClose";
            this.bClose.Size = new System.Drawing.Size(75, 23);
            this.bClose.TabIndex = 1;
            this.bClose.Text = "Закрыть";
            this.bClose.UseVisualStyleBackColor = true;
            this.bClose.Click += new System.EventHandler(this.bClose_Click);
            // 
            // tsSelectOptions
            // 
            this.tsSelectOptions.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbSelectAll,
            this.tsbSelectNone,
            this.tsbSelectInvert,
            this.tsbHideUnchecked,
            this.tsbCustom,
            this.tslGoodsBox,
            this.comboGoodsBox});
            this.tsSelectOptions.Location = new System.Drawing.Point(0, 0);
            this.tsSelectOptions.Name = "tsSelectOptions";
            this.tsSelectOptions.Size = new System.Drawing.Size(1008, 25);
            this.tsSelectOptions.TabIndex = 2;
            this.tsSelectOptions.Text = "toolStrip1";
            // 
            // tsbSelectAll
            // 
            this.tsbSelectAll.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbSelectAll.Image = ((System.Drawing.Image)(resources.GetObject("tsbSelectAll.Image")));
            this.tsbSelectAll.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbSelectAll.Name = "tsbSelectAll";
            this.tsbSelectAll.Size = new System.Drawing.Size(23, 22);
            this.tsbSelectAll.Text = "Выделить все";
            this.tsbSelectAll.ToolTipText = "Выделить все";
            this.tsbSelectAll.Click += new System.EventHandler(this.tsbSelectAll_Click);
            // 
            // tsbSelectNone
            // 
            this.tsbSelectNone.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbSelectNone.Image = ((System.Drawing.Image)(resources.GetObject("tsbSelectNone.Image")));
            this.tsbSelectNone.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbSelectNone.Name = "tsbSelectNone";
            this.tsbSelectNone.Size = new System.Drawing.Size(23, 22);
            this.tsbSelectNone.Text = "Убрать выделение";
            this.tsbSelectNone.ToolTipText = "Убрать выделение";
            this.tsbSelectNone.Click += new System.EventHandler(this.tsbSelectNone_Click);
            // 
            // tsbSelectInvert
            // 
            this.tsbSelectInvert.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbSelectInvert.Image = ((System.Drawing.Image)(resources.GetObject("tsbSelectInvert.Image")));
            this.tsbSelectInvert.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbSelectInvert.Name = "tsbSelectInvert";
            this.tsbSelectInvert.Size = new System.Drawing.Size(23, 22);
            this.tsbSelectInvert.Text = "Инвертировать выделение";
            this.tsbSelectInvert.ToolTipText = "Инвертировать выделение";
            this.tsbSelectInvert.Click += new System.EventHandler(this.tsbSelectInvert_Click);
            // 
            // tsbHideUnchecked
            // 
            this.tsbHideUnchecked.CheckOnClick = true;
            this.tsbHideUnchecked.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbHideUnchecked.Image = ((System.Drawing.Image)(resources.GetObject("tsbHideUnchecked.Image")));
            this.tsbHideUnchecked.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbHideUnchecked.Name = "tsbHideUnchecked";
            this.tsbHideUnchecked.Size = new System.Drawing.Size(23, 22);
            this.tsbHideUnchecked.Text = "Скрыть невыделенное";
            this.tsbHideUnchecked.Click += new System.EventHandler(this.tsbHideSelected_Click);
            // 
            // tsbCustom
            // 
            this.tsbCustom.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbCustom.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiDeselectNoExternalBarcode,
            this.tsmiDeselectMultiScalings,
            this.tsmiSelectNotPrinted,
            this.tsmiSelectWithIncreasedPrice,
            this.tsmiSelectWithDecreasedPrice,
            this.tsmiDeSelectSelectWithKiz});
            this.tsbCustom.Image = ((System.Drawing.Image)(resources.GetObject("tsbCustom.Image")));
            this.tsbCustom.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbCustom.Name = "tsbCustom";
            this.tsbCustom.Size = new System.Drawing.Size(108, 22);
            this.tsbCustom.Text = "Дополнительно";
            // 
            // tsmiDeselectNoExternalBarcode
            // 
            this.tsmiDeselectNoExternalBarcode.Name = "tsmiDeselectNoExternalBarcode";
            this.tsmiDeselectNoExternalBarcode.Size = new System.Drawing.Size(423, 22);
            this.tsmiDeselectNoExternalBarcode.Text = "Отметить товары не имеющие внешнего ШК";
            this.tsmiDeselectNoExternalBarcode.Click += new System.EventHandler(this.tsmiDeselectNoExternalBarcode_Click);
            // 
            // tsmiDeselectMultiScalings
            // 
            this.tsmiDeselectMultiScalings.Name = "tsmiDeselectMultiScalings";
            this.tsmiDeselectMultiScalings.Size = new System.Drawing.Size(423, 22);
            this.tsmiDeselectMultiScalings.Text = "Снять отметку с товаров с несколькими единицами измерения";
            this.tsmiDeselectMultiScalings.Click += new System.EventHandler(this.tsmiDeselectMultiScalings_Click);
            // 
            // tsmiSelectNotPrinted
            // 
            this.tsmiSelectNotPrinted.Name = "tsmiSelectNotPrinted";
            this.tsmiSelectNotPrinted.Size = new System.Drawing.Size(423, 22);
            this.tsmiSelectNotPrinted.Text = "Отметить партии, которые еще не печатались";
            this.tsmiSelectNotPrinted.Click += new System.EventHandler(this.tsmiSelectNotPrinted_Click);
            // 
            // tsmiSelectWithIncreasedPrice
            // 
            this.tsmiSelectWithIncreasedPrice.Name = "tsmiSelectWithIncreasedPrice";
            this.tsmiSelectWithIncreasedPrice.Size = new System.Drawing.Size(423, 22);
            this.tsmiSelectWithIncreasedPrice.Text = "Отметить партии с увеличением цены после переоценки";
            this.tsmiSelectWithIncreasedPrice.Click += new System.EventHandler(this.tsmiSelectWithIncreasedPrice_Click);
            // 
            // tsmiSelectWithDecreasedPrice
            // 
            this.tsmiSelectWithDecreasedPrice.Name = "tsmiSelectWithDecreasedPrice";
            this.tsmiSelectWithDecreasedPrice.Size = new System.Drawing.Size(423, 22);
            this.tsmiSelectWithDecreasedPrice.Text = "Отметить партии с уменьшением цены после переоценки";
            this.tsmiSelectWithDecreasedPrice.Click += new System.EventHandler(this.tsmiSelectWithDecreasedPrice_Click);
            // 
            // tsmiDeSelectSelectWithKiz
            // 
            this.tsmiDeSelectSelectWithKiz.Name = "tsmiDeSelectSelectWithKiz";
            this.tsmiDeSelectSelectWithKiz.Size = new System.Drawing.Size(423, 22);
            this.tsmiDeSelectSelectWithKiz.Text = "Снять отметку с маркированных товаров";
            this.tsmiDeSelectSelectWithKiz.Click += new System.EventHandler(this.tsmiDeSelectSelectWithKiz_Click);
            // 
            // tslGoodsBox
            // 
            this.tslGoodsBox.Name = "tslGoodsBox";
            this.tslGoodsBox.Size = new System.Drawing.Size(45, 22);
            this.tslGoodsBox.Text = "Короб:";
            // 
            // comboGoodsBox
            // 
            this.comboGoodsBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboGoodsBox.Items.AddRange(new object[] {
            "<пустой фильтр>"});
            this.comboGoodsBox.Name = "comboGoodsBox";
            this.comboGoodsBox.Size = new System.Drawing.Size(121, 25);
            this.comboGoodsBox.SelectedIndexChanged += new System.EventHandler(this.comboGoodsBox_SelectedIndexChanged);
            // 
            // panelTopFilters
            // 
            this.panelTopFilters.Controls.Add(this.LimitNUD);
            this.panelTopFilters.Controls.Add(this.label2);
            this.panelTopFilters.Controls.Add(this.bScenSettings);
            this.panelTopFilters.Controls.Add(this.cbScenList);
            this.panelTopFilters.Controls.Add(this.ucExtendedFilter);
            this.panelTopFilters.Controls.Add(this.label1);
            this.panelTopFilters.Controls.Add(this.AdFilterLable);
            this.panelTopFilters.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTopFilters.Location = new System.Drawing.Point(0, 25);
            this.panelTopFilters.Name = "panelTopFilters";
            this.panelTopFilters.Size = new System.Drawing.Size(1008, 64);
            this.panelTopFilters.TabIndex = 3;
            // 
            // LimitNUD
            // 
            this.LimitNUD.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.LimitNUD.Location = new System.Drawing.Point(879, 35);
            this.LimitNUD.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.LimitNUD.Name = "LimitNUD";
            this.LimitNUD.Size = new System.Drawing.Size(120, 20);
            this.LimitNUD.TabIndex = 3;
            this.LimitNUD.ValueChanged += new System.EventHandler(this.LimitNUD_ValueChanged);
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(783, 39);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(90, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "Не более, штук: ";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // bScenSettings
            // 
            this.bScenSettings.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bScenSettings.Location = new System.Drawing.Point(621, 32);
            this.bScenSettings.Name = "bScenSettings";
            this.bScenSettings.Size = new System.Drawing.Size(156, 24);
            this.bScenSettings.TabIndex = 2;
            this.bScenSettings.Text = "Управление сценариями";
            this.bScenSettings.UseVisualStyleBackColor = true;
            this.bScenSettings.Click += new System.EventHandler(this.bScenSettings_Click);
            // 
            // cbScenList
            // 
            this.cbScenList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.cbScenList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbScenList.FormattingEnabled = true;
            this.cbScenList.ItemHeight = 13;
            this.cbScenList.Location = new System.Drawing.Point(114, 34);
            this.cbScenList.MinimumSize = new System.Drawing.Size(50, 0);
            this.cbScenList.Name = "cbScenList";
            this.cbScenList.Size = new System.Drawing.Size(499, 21);
            this.cbScenList.TabIndex = 1;
            this.cbScenList.SelectedIndexChanged += new System.EventHandler(this.cbScenList_SelectedIndexChanged);
            // 
            // ucExtendedFilter
            // 
            this.ucExtendedFilter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.ucExtendedFilter.ClearTextOnValidatingIfValueIsEmpty = true;
            this.ucExtendedFilter.ELikeTextOption = ralraRex.MetaData.Core.ELikeTextOption.NoSearch;
            this.ucExtendedFilter.FocusAfterSelectEntity = true;
            this.ucExtendedFilter.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic);
            this.ucExtendedFilter.Location = new System.Drawing.Point(114, 7);
            this.ucExtendedFilter.MinimumSize = new System.Drawing.Size(50, 4);
            this.ucExtendedFilter.Name = "ucExtendedFilter";
            this.ucExtendedFilter.PluginMnemocode = "STOCK_FILTER_EX";
            this.ucExtendedFilter.SelectNextControlAfterSelectEntity = false;
            this.ucExtendedFilter.Size = new System.Drawing.Size(499, 20);
            this.ucExtendedFilter.TabIndex = 0;
            this.ucExtendedFilter.UseEnterToOpenPlugin = true;
            this.ucExtendedFilter.UseSpaceToOpenPlugin = true;
            this.ucExtendedFilter.ValueChanged += new System.EventHandler(this.ucExtendedFilter_ValueChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 37);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(96, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Сценарий печати:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // AdFilterLable
            // 
            this.AdFilterLable.AutoSize = true;
            this.AdFilterLable.Location = new System.Drawing.Point(12, 9);
            this.AdFilterLable.Name = "AdFilterLable";
            this.AdFilterLable.Size = new System.Drawing.Size(71, 13);
            this.AdFilterLable.TabIndex = 5;
            this.AdFilterLable.Text = "Доп. фильтр";
            this.AdFilterLable.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panelDescription
            // 
            this.panelDescription.Controls.Add(this.ucScenarioDescription1);
            this.panelDescription.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelDescription.Location = new System.Drawing.Point(0, 89);
            this.panelDescription.Name = "panelDescription";
            this.panelDescription.Size = new System.Drawing.Size(1008, 81);
            this.panelDescription.TabIndex = 6;
            // 
            // ucScenarioDescription1
            // 
            this.ucScenarioDescription1.BackColor = System.Drawing.SystemColors.ButtonShadow;
            this.ucScenarioDescription1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucScenarioDescription1.Location = new System.Drawing.Point(0, 0);
            this.ucScenarioDescription1.Name = "ucScenarioDescription1";
            this.ucScenarioDescription1.Size = new System.Drawing.Size(1008, 81);
            this.ucScenarioDescription1.TabIndex = 2;
            // 
            // panelLabelPrintItems
            // 
            this.panelLabelPrintItems.Controls.Add(this.tecItems);
            this.panelLabelPrintItems.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelLabelPrintItems.Location = new System.Drawing.Point(0, 170);
            this.panelLabelPrintItems.Name = "panelLabelPrintItems";
            this.panelLabelPrintItems.Size = new System.Drawing.Size(1008, 298);
            this.panelLabelPrintItems.TabIndex = 7;
            // 
            // tecItems
            // 
            this.tecItems.ColumnHeaderCharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.tecItems.DataSource = null;
            this.tecItems.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tecItems.DoNotUseCustomRowHeader = false;
            this.tecItems.Location = new System.Drawing.Point(0, 0);
            this.tecItems.Mnemocode = "LABEL_PRINT_ITEM";
            this.tecItems.Name = "tecItems";
            this.tecItems.ObjectList = null;
            this.tecItems.SearchingEnabled = true;
            this.tecItems.Size = new System.Drawing.Size(1008, 298);
            this.tecItems.SupportsSorting = true;
            this.tecItems.TabIndex = 0;
            // 
            // LabelPrintForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1008, 497);
            this.Controls.Add(this.panelLabelPrintItems);
            this.Controls.Add(this.panelDescription);
            this.Controls.Add(this.panelTopFilters);
            this.Controls.Add(this.tsSelectOptions);
            this.Controls.Add(this.panel3);
            this.MinimumSize = new System.Drawing.Size(623, 344);
            this.Name = "LabelPrintForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Расширенная печать ценников и этикеток";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.LabelPrintForm_FormClosed);
            this.Load += new System.EventHandler(this.LabelPrintForm_Load);
            this.panel3.ResumeLayout(false);
            this.tsSelectOptions.ResumeLayout(false);
            this.tsSelectOptions.PerformLayout();
            this.panelTopFilters.ResumeLayout(false);
            this.panelTopFilters.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.LimitNUD)).EndInit();
            this.panelDescription.ResumeLayout(false);
            this.panelLabelPrintItems.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Button bPrint;
        private System.Windows.Forms.Button bClose;
        private System.Windows.Forms.ToolStrip tsSelectOptions;
        private System.Windows.Forms.Panel panelTopFilters;
        private ralraRex.MetaData.Core.MetaGe.TableEditorControl tecItems;
        private System.Windows.Forms.ToolStripButton tsbSelectAll;
        private System.Windows.Forms.ToolStripButton tsbSelectNone;
        private System.Windows.Forms.ToolStripButton tsbSelectInvert;
        private System.Windows.Forms.ToolStripDropDownButton tsbCustom;
        private System.Windows.Forms.ToolStripMenuItem tsmiDeselectNoExternalBarcode;
        private System.Windows.Forms.ToolStripMenuItem tsmiDeselectMultiScalings;
        private System.Windows.Forms.ToolStripMenuItem tsmiSelectNotPrinted;
        private System.Windows.Forms.ToolStripLabel tslGoodsBox;
        private System.Windows.Forms.ToolStripComboBox comboGoodsBox;
        private System.Windows.Forms.ToolStripButton tsbHideUnchecked;
        private System.Windows.Forms.ToolStripMenuItem tsmiSelectWithIncreasedPrice;
        private System.Windows.Forms.ToolStripMenuItem tsmiSelectWithDecreasedPrice;
        private ucScenarioDescription ucScenarioDescription1;
        private System.Windows.Forms.ComboBox cbScenList;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button bScenSettings;
        private System.Windows.Forms.Label AdFilterLable;
        private CommonEx.Controls.MetaPluginDictionarySelectControl ucExtendedFilter;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.NumericUpDown LimitNUD;
        private System.Windows.Forms.ToolStripMenuItem tsmiDeSelectSelectWithKiz;
        private System.Windows.Forms.Panel panelDescription;
        private System.Windows.Forms.Panel panelLabelPrintItems;
    }
}
