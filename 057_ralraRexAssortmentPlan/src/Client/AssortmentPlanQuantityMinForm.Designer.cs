namespace ralraRex.AssortmentPlan.Client
{
    partial class AssortmentPlanQuantityMinForm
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panel1 = new System.Windows.Forms.Panel();
            this.nbLimCreateRequest = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
            this.label5 = new System.Windows.Forms.Label();
            this.nbMaxRest = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
            this.label4 = new System.Windows.Forms.Label();
            this.mpContractor = new ralraRex.CommonEx.Controls.MetaPluginDictionarySelectControl();
            this.lContractor = new System.Windows.Forms.Label();
            this.bCalc = new System.Windows.Forms.Button();
            this.nbDays = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.rbSelected = new System.Windows.Forms.RadioButton();
            this.rbAll = new System.Windows.Forms.RadioButton();
            this.chkOpCodeInvoiceOut = new System.Windows.Forms.CheckBox();
            this.chkOpCodeCheque = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.ucPeriod = new ralraRex.MetaData.Controls.UCSmartPeriod();
            this.panel3 = new System.Windows.Forms.Panel();
            this.tecGoods = new ralraRex.MetaData.Core.MetaGe.TableEditorControl();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.tsbCalc = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbClear = new System.Windows.Forms.ToolStripButton();
            this.panel2 = new System.Windows.Forms.Panel();
            this.rbNoFilter = new System.Windows.Forms.RadioButton();
            this.rbEmpty = new System.Windows.Forms.RadioButton();
            this.rbFilled = new System.Windows.Forms.RadioButton();
            this.bRefresh = new System.Windows.Forms.Button();
            this.lAssortmentPlan = new System.Windows.Forms.Label();
            this.btnReport = new System.Windows.Forms.Button();
            this.pBottom.SuspendLayout();
            this.panel1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // bOK
            // 
            this.bOK.Location = new System.Drawing.Point(403, 3);
            // 
            // bCancel
            // 
            this.bCancel.Location = new System.Drawing.Point(478, 3);
            // 
            // bSave
            // 
            this.bSave.Location = new System.Drawing.Point(328, 3);
            // 
            // pBottom
            // 
            this.pBottom.Controls.Add(this.btnReport);
            this.pBottom.Location = new System.Drawing.Point(0, 390);
            this.pBottom.Size = new System.Drawing.Size(556, 29);
            this.pBottom.TabIndex = 2;
            this.pBottom.Controls.SetChildIndex(this.btnReport, 0);
            this.pBottom.Controls.SetChildIndex(this.bCancel, 0);
            this.pBottom.Controls.SetChildIndex(this.bOK, 0);
            this.pBottom.Controls.SetChildIndex(this.bSave, 0);
            this.pBottom.Controls.SetChildIndex(this.bNext, 0);
            this.pBottom.Controls.SetChildIndex(this.bPrev, 0);
            // 
            // bPrev
            // 
            this.bPrev.Location = new System.Drawing.Point(160, 3);
            // 
            // bNext
            // 
            this.bNext.Location = new System.Drawing.Point(244, 3);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.nbLimCreateRequest);
            this.panel1.Controls.Add(this.label5);
            this.panel1.Controls.Add(this.nbMaxRest);
            this.panel1.Controls.Add(this.label4);
            this.panel1.Controls.Add(this.mpContractor);
            this.panel1.Controls.Add(this.lContractor);
            this.panel1.Controls.Add(this.bCalc);
            this.panel1.Controls.Add(this.nbDays);
            this.panel1.Controls.Add(this.groupBox1);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.ucPeriod);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(556, 193);
            this.panel1.TabIndex = 0;
            // 
            // nbLimCreateRequest
            // 
            this.nbLimCreateRequest.DecimalPlaces = 2;
            this.nbLimCreateRequest.DecimalSeparator = '.';
            this.nbLimCreateRequest.Location = new System.Drawing.Point(146, 116);
            this.nbLimCreateRequest.MaxLength = 18;
            this.nbLimCreateRequest.Name = "nbLimCreateRequest";
            this.nbLimCreateRequest.Nullable = false;
            this.nbLimCreateRequest.Positive = true;
            this.nbLimCreateRequest.Size = new System.Drawing.Size(207, 20);
            this.nbLimCreateRequest.TabIndex = 32;
            this.nbLimCreateRequest.Text = "0.00";
            this.nbLimCreateRequest.ThousandSeparator = ' ';
            this.nbLimCreateRequest.TypingMode = default(ralraRex.CommonEx.Controls.TypingMode);
            this.nbLimCreateRequest.Value = new decimal(new int[] { 0, 0, 0, 131072 });
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(12, 119);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(120, 13);
            this.label5.TabIndex = 31;
            this.label5.Text = "Порог формирования:";
            // 
            // nbMaxRest
            // 
            this.nbMaxRest.DecimalPlaces = 2;
            this.nbMaxRest.DecimalSeparator = '.';
            this.nbMaxRest.Location = new System.Drawing.Point(146, 90);
            this.nbMaxRest.MaxLength = 18;
            this.nbMaxRest.Name = "nbMaxRest";
            this.nbMaxRest.Nullable = false;
            this.nbMaxRest.Positive = true;
            this.nbMaxRest.Size = new System.Drawing.Size(208, 20);
            this.nbMaxRest.TabIndex = 30;
            this.nbMaxRest.Text = "0.00";
            this.nbMaxRest.ThousandSeparator = ' ';
            this.nbMaxRest.TypingMode = default(ralraRex.CommonEx.Controls.TypingMode);
            this.nbMaxRest.Value = new decimal(new int[] { 0, 0, 0, 131072 });
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 93);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(132, 13);
            this.label4.TabIndex = 10;
            this.label4.Text = "Максимальный остаток:";
            // 
            // mpContractor
            // 
            this.mpContractor.ClearTextOnValidatingIfValueIsEmpty = true;
            this.mpContractor.ELikeTextOption = default(ralraRex.MetaData.Core.ELikeTextOption);
            this.mpContractor.Enabled = false;
            this.mpContractor.FocusAfterSelectEntity = true;
            this.mpContractor.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic);
            this.mpContractor.Location = new System.Drawing.Point(146, 64);
            this.mpContractor.Name = "mpContractor";
            this.mpContractor.PluginMnemocode = "CONTRACTOR";
            this.mpContractor.SelectNextControlAfterSelectEntity = false;
            this.mpContractor.Size = new System.Drawing.Size(208, 20);
            this.mpContractor.TabIndex = 1;
            this.mpContractor.UseEnterToOpenPlugin = true;
            this.mpContractor.UseSpaceToOpenPlugin = true;
            // 
            // lContractor
            // 
            this.lContractor.AutoSize = true;
            this.lContractor.Location = new System.Drawing.Point(12, 67);
            this.lContractor.Name = "lContractor";
            this.lContractor.Size = new System.Drawing.Size(46, 13);
            this.lContractor.TabIndex = 0;
            this.lContractor.Text = "Аптека:";
            // 
            // bCalc
            // 
            this.bCalc.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.bCalc.Location = new System.Drawing.Point(278, 140);
            this.bCalc.Name = "bCalc";
            this.bCalc.Size = new System.Drawing.Size(75, 23);
            this.bCalc.TabIndex = 5;
            this.bCalc.Text = "Рассчитать";
            this.bCalc.UseVisualStyleBackColor = true;
            this.bCalc.Click += new System.EventHandler(this.bCalc_Click);
            // 
            // nbDays
            // 
            this.nbDays.DecimalPlaces = 0;
            this.nbDays.DecimalSeparator = '.';
            this.nbDays.Location = new System.Drawing.Point(146, 38);
            this.nbDays.MaxLength = 3;
            this.nbDays.Name = "nbDays";
            this.nbDays.Nullable = false;
            this.nbDays.Positive = true;
            this.nbDays.Size = new System.Drawing.Size(64, 20);
            this.nbDays.TabIndex = 4;
            this.nbDays.Text = "3";
            this.nbDays.ThousandSeparator = ' ';
            this.nbDays.TypingMode = default(ralraRex.CommonEx.Controls.TypingMode);
            this.nbDays.Value = new decimal(new int[] { 3, 0, 0, 0 });
            this.nbDays.ValueChanged += new System.EventHandler(this.nbDays_ValueChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.rbSelected);
            this.groupBox1.Controls.Add(this.rbAll);
            this.groupBox1.Controls.Add(this.chkOpCodeInvoiceOut);
            this.groupBox1.Controls.Add(this.chkOpCodeCheque);
            this.groupBox1.Location = new System.Drawing.Point(369, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(182, 112);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Виды расхода товара";
            // 
            // rbSelected
            // 
            this.rbSelected.AutoSize = true;
            this.rbSelected.Location = new System.Drawing.Point(12, 38);
            this.rbSelected.Name = "rbSelected";
            this.rbSelected.Size = new System.Drawing.Size(157, 17);
            this.rbSelected.TabIndex = 7;
            this.rbSelected.Text = "Выбранные виды расхода";
            this.rbSelected.UseVisualStyleBackColor = true;
            this.rbSelected.CheckedChanged += new System.EventHandler(this.rbSelected_CheckedChanged);
            // 
            // rbAll
            // 
            this.rbAll.AutoSize = true;
            this.rbAll.Location = new System.Drawing.Point(12, 16);
            this.rbAll.Name = "rbAll";
            this.rbAll.Size = new System.Drawing.Size(117, 17);
            this.rbAll.TabIndex = 6;
            this.rbAll.Text = "Все виды расхода";
            this.rbAll.UseVisualStyleBackColor = true;
            this.rbAll.CheckedChanged += new System.EventHandler(this.rbAll_CheckedChanged);
            // 
            // chkOpCodeInvoiceOut
            // 
            this.chkOpCodeInvoiceOut.AutoSize = true;
            this.chkOpCodeInvoiceOut.Location = new System.Drawing.Point(26, 82);
            this.chkOpCodeInvoiceOut.Name = "chkOpCodeInvoiceOut";
            this.chkOpCodeInvoiceOut.Size = new System.Drawing.Size(141, 17);
            this.chkOpCodeInvoiceOut.TabIndex = 2;
            this.chkOpCodeInvoiceOut.Text = "Расходные накладные";
            this.chkOpCodeInvoiceOut.UseVisualStyleBackColor = true;
            this.chkOpCodeInvoiceOut.CheckedChanged += new System.EventHandler(this.chkOpCodeInvoiceOut_CheckedChanged);
            // 
            // chkOpCodeCheque
            // 
            this.chkOpCodeCheque.AutoSize = true;
            this.chkOpCodeCheque.Location = new System.Drawing.Point(26, 60);
            this.chkOpCodeCheque.Name = "chkOpCodeCheque";
            this.chkOpCodeCheque.Size = new System.Drawing.Size(52, 17);
            this.chkOpCodeCheque.TabIndex = 1;
            this.chkOpCodeCheque.Text = "Чеки";
            this.chkOpCodeCheque.UseVisualStyleBackColor = true;
            this.chkOpCodeCheque.CheckedChanged += new System.EventHandler(this.chkOpCodeCheque_CheckedChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 9);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(114, 13);
            this.label3.TabIndex = 1;
            this.label3.Text = "Период для анализа:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 41);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(96, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "Страховой запас:";
            // 
            // ucPeriod
            // 
            this.ucPeriod.Location = new System.Drawing.Point(132, 6);
            this.ucPeriod.Name = "ucPeriod";
            this.ucPeriod.Size = new System.Drawing.Size(222, 21);
            this.ucPeriod.TabIndex = 2;
            this.ucPeriod.ValueChanged += new System.EventHandler(this.ucPeriod_ValueChanged);
            // 
            // panel3
            // 
            this.panel3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel3.Controls.Add(this.tecGoods);
            this.panel3.Controls.Add(this.toolStrip1);
            this.panel3.Controls.Add(this.panel2);
            this.panel3.Controls.Add(this.lAssortmentPlan);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(0, 193);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(556, 197);
            this.panel3.TabIndex = 1;
            // 
            // tecGoods
            // 
            this.tecGoods.ColumnHeaderCharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.tecGoods.DataSource = null;
            this.tecGoods.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tecGoods.Location = new System.Drawing.Point(0, 43);
            this.tecGoods.Mnemocode = "ASSORTMENT_PLAN_QUANTITY_MIN_TABLE";
            this.tecGoods.Name = "tecGoods";
            this.tecGoods.ObjectList = null;
            this.tecGoods.SearchingEnabled = true;
            this.tecGoods.Size = new System.Drawing.Size(530, 152);
            this.tecGoods.TabIndex = 1;
            this.tecGoods.Load += new System.EventHandler(this.tecGoods_Load);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.Right;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbCalc,
            this.toolStripSeparator1,
            this.tsbClear});
            this.toolStrip1.Location = new System.Drawing.Point(530, 43);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(24, 152);
            this.toolStrip1.TabIndex = 2;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // tsbCalc
            // 
            this.tsbCalc.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbCalc.Image = global::ralraRex.AssortmentPlan.Properties.Resources.mn16_refresh;
            this.tsbCalc.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbCalc.Name = "tsbCalc";
            this.tsbCalc.Size = new System.Drawing.Size(21, 20);
            this.tsbCalc.Text = "Рассчитать мин. количество";
            this.tsbCalc.Click += new System.EventHandler(this.tsbCalc_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(21, 6);
            // 
            // tsbClear
            // 
            this.tsbClear.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbClear.Image = global::ralraRex.AssortmentPlan.Properties.Resources.mn16_remove;
            this.tsbClear.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbClear.Name = "tsbClear";
            this.tsbClear.Size = new System.Drawing.Size(21, 20);
            this.tsbClear.Text = "toolStripButton1";
            this.tsbClear.ToolTipText = "Очистить";
            this.tsbClear.Click += new System.EventHandler(this.tsbClear_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.rbNoFilter);
            this.panel2.Controls.Add(this.rbEmpty);
            this.panel2.Controls.Add(this.rbFilled);
            this.panel2.Controls.Add(this.bRefresh);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 13);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(554, 30);
            this.panel2.TabIndex = 3;
            // 
            // rbNoFilter
            // 
            this.rbNoFilter.AutoSize = true;
            this.rbNoFilter.Checked = true;
            this.rbNoFilter.Location = new System.Drawing.Point(297, 6);
            this.rbNoFilter.Name = "rbNoFilter";
            this.rbNoFilter.Size = new System.Drawing.Size(44, 17);
            this.rbNoFilter.TabIndex = 9;
            this.rbNoFilter.TabStop = true;
            this.rbNoFilter.Text = "Все";
            this.rbNoFilter.UseVisualStyleBackColor = true;
            this.rbNoFilter.CheckedChanged += new System.EventHandler(this.rbNoFilter_CheckedChanged);
            // 
            // rbEmpty
            // 
            this.rbEmpty.AutoSize = true;
            this.rbEmpty.Location = new System.Drawing.Point(184, 6);
            this.rbEmpty.Name = "rbEmpty";
            this.rbEmpty.Size = new System.Drawing.Size(107, 17);
            this.rbEmpty.TabIndex = 8;
            this.rbEmpty.Text = "Незаполненные";
            this.rbEmpty.UseVisualStyleBackColor = true;
            this.rbEmpty.CheckedChanged += new System.EventHandler(this.rbEmpty_CheckedChanged);
            // 
            // rbFilled
            // 
            this.rbFilled.AutoSize = true;
            this.rbFilled.BackColor = System.Drawing.Color.LightGreen;
            this.rbFilled.Location = new System.Drawing.Point(84, 6);
            this.rbFilled.Name = "rbFilled";
            this.rbFilled.Size = new System.Drawing.Size(94, 17);
            this.rbFilled.TabIndex = 7;
            this.rbFilled.Text = "Заполненные";
            this.rbFilled.UseVisualStyleBackColor = false;
            this.rbFilled.CheckedChanged += new System.EventHandler(this.rbFilled_CheckedChanged);
            // 
            // bRefresh
            // 
            this.bRefresh.Location = new System.Drawing.Point(3, 3);
            this.bRefresh.Name = "bRefresh";
            this.bRefresh.Size = new System.Drawing.Size(75, 23);
            this.bRefresh.TabIndex = 6;
            this.bRefresh.Text = "Обновить";
            this.bRefresh.UseVisualStyleBackColor = true;
            this.bRefresh.Click += new System.EventHandler(this.bRefresh_Click);
            // 
            // lAssortmentPlan
            // 
            this.lAssortmentPlan.AutoSize = true;
            this.lAssortmentPlan.Dock = System.Windows.Forms.DockStyle.Top;
            this.lAssortmentPlan.Location = new System.Drawing.Point(0, 0);
            this.lAssortmentPlan.Name = "lAssortmentPlan";
            this.lAssortmentPlan.Size = new System.Drawing.Size(168, 13);
            this.lAssortmentPlan.TabIndex = 0;
            this.lAssortmentPlan.Text = "Базовый ассортиментный план";
            // 
            // btnReport
            // 
            this.btnReport.Location = new System.Drawing.Point(6, 3);
            this.btnReport.Name = "btnReport";
            this.btnReport.Size = new System.Drawing.Size(75, 23);
            this.btnReport.TabIndex = 5;
            this.btnReport.Text = "Печать";
            this.btnReport.UseVisualStyleBackColor = true;
            this.btnReport.Click += new System.EventHandler(this.btnReport_Click);
            // 
            // AssortmentPlanQuantityMinForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(556, 419);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel1);
            this.MinimumSize = new System.Drawing.Size(527, 39);
            this.Name = "AssortmentPlanQuantityMinForm";
            this.Text = "AssortmentPlanQuantityMinForm";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.AssortmentPlanQuantityMinForm_FormClosed);
            this.Load += new System.EventHandler(this.AssortmentPlanQuantityMinForm_Load);
            this.Controls.SetChildIndex(this.panel1, 0);
            this.Controls.SetChildIndex(this.pBottom, 0);
            this.Controls.SetChildIndex(this.panel3, 0);
            this.pBottom.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel3;
        private ralraRex.MetaData.Core.MetaGe.TableEditorControl tecGoods;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton tsbCalc;
        private System.Windows.Forms.Label lAssortmentPlan;
        private System.Windows.Forms.Label lContractor;
        private ralraRex.CommonEx.Controls.MetaPluginDictionarySelectControl mpContractor;
        private ralraRex.CommonEx.Controls.ralraRexNumericBox nbDays;
        private System.Windows.Forms.Label label2;
        private ralraRex.MetaData.Controls.UCSmartPeriod ucPeriod;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.CheckBox chkOpCodeInvoiceOut;
        private System.Windows.Forms.CheckBox chkOpCodeCheque;
        private System.Windows.Forms.Button bCalc;
        private System.Windows.Forms.RadioButton rbAll;
        private System.Windows.Forms.RadioButton rbSelected;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton tsbClear;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button bRefresh;
        private System.Windows.Forms.RadioButton rbEmpty;
        private System.Windows.Forms.RadioButton rbFilled;
        private System.Windows.Forms.RadioButton rbNoFilter;
        private System.Windows.Forms.Label label4;
        private ralraRex.CommonEx.Controls.ralraRexNumericBox nbLimCreateRequest;
        private System.Windows.Forms.Label label5;
        private ralraRex.CommonEx.Controls.ralraRexNumericBox nbMaxRest;
        private System.Windows.Forms.Button btnReport;
    }
}
