namespace ralraRex.Dictionary.Client.GoodsDuplicates
{
    partial class GoodsDuplicatesForm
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

        #region Код, автоматически созданный конструктором форм Windows

        /// <summary>
        /// Необходимый метод для поддержки конструктора - не изменяйте 
        /// содержимое этого метода с помощью редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panel1 = new System.Windows.Forms.Panel();
            this.AlgorithmGroupBox = new System.Windows.Forms.GroupBox();
            this.chkSortChars = new System.Windows.Forms.CheckBox();
            this.DescriptionLabel = new System.Windows.Forms.Label();
            this.JaroWinklerButton = new System.Windows.Forms.RadioButton();
            this.LevensteinButton = new System.Windows.Forms.RadioButton();
            this.FilterGroupBox = new System.Windows.Forms.GroupBox();
            this.mpdProducer = new ralraRex.CommonEx.Controls.MetaPluginDictionarySelectControl();
            this.label4 = new System.Windows.Forms.Label();
            this.UpdateButton = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.numericPercent = new System.Windows.Forms.NumericUpDown();
            this.chkUseInLots = new System.Windows.Forms.CheckBox();
            this.chkUseContains = new System.Windows.Forms.CheckBox();
            this.txtName = new ralraRex.Controls.NewControls.ralraRexTextEdit(this.components);
            this.label1 = new System.Windows.Forms.Label();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.panel3 = new System.Windows.Forms.Panel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.gridEtalons = new ralraRex.MetaData.Core.MetaGe.TableEditorControl();
            this.panel5 = new System.Windows.Forms.Panel();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.gridDuplicates = new ralraRex.MetaData.Core.MetaGe.TableEditorControl();
            this.pBottom.SuspendLayout();
            this.panel1.SuspendLayout();
            this.AlgorithmGroupBox.SuspendLayout();
            this.FilterGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericPercent)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.panel5.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // bOK
            // 
            this.bOK.Location = new System.Drawing.Point(702, 3);
            this.bOK.TabIndex = 11;
            this.bOK.Text = "Свернуть";
            // 
            // bCancel
            // 
            this.bCancel.Location = new System.Drawing.Point(777, 3);
            this.bCancel.TabIndex = 12;
            this.bCancel.Text = "Выход";
            // 
            // bSave
            // 
            this.bSave.Location = new System.Drawing.Point(627, 3);
            this.bSave.TabIndex = 13;
            this.bSave.Visible = false;
            // 
            // pBottom
            // 
            this.pBottom.Location = new System.Drawing.Point(0, 494);
            this.pBottom.Size = new System.Drawing.Size(855, 29);
            // 
            // bPrev
            // 
            this.bPrev.Location = new System.Drawing.Point(459, 3);
            this.bPrev.TabIndex = 15;
            // 
            // bNext
            // 
            this.bNext.Location = new System.Drawing.Point(543, 3);
            this.bNext.TabIndex = 14;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.AlgorithmGroupBox);
            this.panel1.Controls.Add(this.FilterGroupBox);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(855, 111);
            this.panel1.TabIndex = 1;
            // 
            // AlgorithmGroupBox
            // 
            this.AlgorithmGroupBox.Controls.Add(this.chkSortChars);
            this.AlgorithmGroupBox.Controls.Add(this.DescriptionLabel);
            this.AlgorithmGroupBox.Controls.Add(this.JaroWinklerButton);
            this.AlgorithmGroupBox.Controls.Add(this.LevensteinButton);
            this.AlgorithmGroupBox.Location = new System.Drawing.Point(458, 3);
            this.AlgorithmGroupBox.Name = "AlgorithmGroupBox";
            this.AlgorithmGroupBox.Size = new System.Drawing.Size(391, 101);
            this.AlgorithmGroupBox.TabIndex = 6;
            this.AlgorithmGroupBox.TabStop = false;
            this.AlgorithmGroupBox.Text = "Алгоритм";
            // 
            // chkSortChars
            // 
            this.chkSortChars.AutoSize = true;
            this.chkSortChars.Checked = true;
            this.chkSortChars.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkSortChars.Location = new System.Drawing.Point(6, 74);
            this.chkSortChars.Name = "chkSortChars";
            this.chkSortChars.Size = new System.Drawing.Size(130, 17);
            this.chkSortChars.TabIndex = 8;
            this.chkSortChars.Text = "Расширенный поиск";
            this.chkSortChars.UseVisualStyleBackColor = true;
            // 
            // DescriptionLabel
            // 
            this.DescriptionLabel.Location = new System.Drawing.Point(140, 16);
            this.DescriptionLabel.Name = "DescriptionLabel";
            this.DescriptionLabel.Size = new System.Drawing.Size(245, 75);
            this.DescriptionLabel.TabIndex = 2;
            // 
            // JaroWinklerButton
            // 
            this.JaroWinklerButton.AutoSize = true;
            this.JaroWinklerButton.Checked = true;
            this.JaroWinklerButton.Location = new System.Drawing.Point(6, 46);
            this.JaroWinklerButton.Name = "JaroWinklerButton";
            this.JaroWinklerButton.Size = new System.Drawing.Size(112, 17);
            this.JaroWinklerButton.TabIndex = 7;
            this.JaroWinklerButton.TabStop = true;
            this.JaroWinklerButton.Text = "Джаро-Винклера";
            this.JaroWinklerButton.UseVisualStyleBackColor = true;
            this.JaroWinklerButton.CheckedChanged += new System.EventHandler(this.JaroWinklerButton_CheckedChanged);
            // 
            // LevensteinButton
            // 
            this.LevensteinButton.AutoSize = true;
            this.LevensteinButton.Location = new System.Drawing.Point(6, 20);
            this.LevensteinButton.Name = "LevensteinButton";
            this.LevensteinButton.Size = new System.Drawing.Size(94, 17);
            this.LevensteinButton.TabIndex = 6;
            this.LevensteinButton.Text = "Левенштейна";
            this.LevensteinButton.UseVisualStyleBackColor = true;
            this.LevensteinButton.CheckedChanged += new System.EventHandler(this.LevensteinButton_CheckedChanged);
            // 
            // FilterGroupBox
            // 
            this.FilterGroupBox.Controls.Add(this.mpdProducer);
            this.FilterGroupBox.Controls.Add(this.label4);
            this.FilterGroupBox.Controls.Add(this.UpdateButton);
            this.FilterGroupBox.Controls.Add(this.label2);
            this.FilterGroupBox.Controls.Add(this.numericPercent);
            this.FilterGroupBox.Controls.Add(this.chkUseInLots);
            this.FilterGroupBox.Controls.Add(this.chkUseContains);
            this.FilterGroupBox.Controls.Add(this.txtName);
            this.FilterGroupBox.Controls.Add(this.label1);
            this.FilterGroupBox.Location = new System.Drawing.Point(3, 3);
            this.FilterGroupBox.Name = "FilterGroupBox";
            this.FilterGroupBox.Size = new System.Drawing.Size(449, 101);
            this.FilterGroupBox.TabIndex = 5;
            this.FilterGroupBox.TabStop = false;
            this.FilterGroupBox.Text = "Фильтр";
            // 
            // mpdProducer
            // 
            this.mpdProducer.ClearTextOnValidatingIfValueIsEmpty = true;
            this.mpdProducer.ELikeTextOption = ralraRex.MetaData.Core.ELikeTextOption.Start;
            this.mpdProducer.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic);
            this.mpdProducer.Location = new System.Drawing.Point(137, 45);
            this.mpdProducer.Name = "mpdProducer";
            this.mpdProducer.PluginMnemocode = "PRODUCER";
            this.mpdProducer.SelectNextControlAfterSelectEntity = false;
            this.mpdProducer.Size = new System.Drawing.Size(217, 20);
            this.mpdProducer.TabIndex = 1;
            this.mpdProducer.UseEnterToOpenPlugin = true;
            this.mpdProducer.UseSpaceToOpenPlugin = true;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(10, 48);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(86, 13);
            this.label4.TabIndex = 11;
            this.label4.Text = "Производитель";
            // 
            // UpdateButton
            // 
            this.UpdateButton.Location = new System.Drawing.Point(368, 17);
            this.UpdateButton.Name = "UpdateButton";
            this.UpdateButton.Size = new System.Drawing.Size(75, 23);
            this.UpdateButton.TabIndex = 3;
            this.UpdateButton.Text = "Обновить";
            this.UpdateButton.UseVisualStyleBackColor = true;
            this.UpdateButton.Click += new System.EventHandler(this.UpdateButton_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(9, 73);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(122, 13);
            this.label2.TabIndex = 8;
            this.label2.Text = "Процент соответствия";
            // 
            // numericPercent
            // 
            this.numericPercent.Location = new System.Drawing.Point(137, 71);
            this.numericPercent.Name = "numericPercent";
            this.numericPercent.Size = new System.Drawing.Size(71, 20);
            this.numericPercent.TabIndex = 2;
            this.numericPercent.Value = new decimal(new int[] {
            80,
            0,
            0,
            0});
            this.numericPercent.KeyDown += new System.Windows.Forms.KeyEventHandler(this.numericPercent_KeyDown);
            // 
            // chkUseInLots
            // 
            this.chkUseInLots.AutoSize = true;
            this.chkUseInLots.Location = new System.Drawing.Point(251, 72);
            this.chkUseInLots.Name = "chkUseInLots";
            this.chkUseInLots.Size = new System.Drawing.Size(162, 17);
            this.chkUseInLots.TabIndex = 5;
            this.chkUseInLots.Text = "Существует партия товара";
            this.chkUseInLots.UseVisualStyleBackColor = true;
            // 
            // chkUseContains
            // 
            this.chkUseContains.AutoSize = true;
            this.chkUseContains.Location = new System.Drawing.Point(251, 21);
            this.chkUseContains.Name = "chkUseContains";
            this.chkUseContains.Size = new System.Drawing.Size(103, 17);
            this.chkUseContains.TabIndex = 4;
            this.chkUseContains.Text = "По входимости";
            this.chkUseContains.UseVisualStyleBackColor = true;
            // 
            // txtName
            // 
            this.txtName.BackColor = System.Drawing.SystemColors.Window;
            this.txtName.DataMember = null;
            this.txtName.EnterMoveNextControl = true;
            this.txtName.Location = new System.Drawing.Point(137, 19);
            this.txtName.MaxLength = 40;
            this.txtName.Name = "txtName";
            this.txtName.NumericOnly = false;
            this.txtName.Size = new System.Drawing.Size(108, 20);
            this.txtName.TabIndex = 0;
            this.txtName.Value = "";
            this.txtName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtName_KeyDown);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(10, 22);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(121, 13);
            this.label1.TabIndex = 4;
            this.label1.Text = "Наименование товара";
            // 
            // splitContainer1
            // 
            this.splitContainer1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainer1.Location = new System.Drawing.Point(0, 110);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.panel3);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.panel5);
            this.splitContainer1.Size = new System.Drawing.Size(852, 381);
            this.splitContainer1.SplitterDistance = 169;
            this.splitContainer1.TabIndex = 3;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.groupBox1);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(852, 169);
            this.panel3.TabIndex = 9;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.gridEtalons);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Margin = new System.Windows.Forms.Padding(5);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(852, 169);
            this.groupBox1.TabIndex = 8;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Список номенклатуры";
            // 
            // gridEtalons
            // 
            this.gridEtalons.DataSource = null;
            this.gridEtalons.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridEtalons.Location = new System.Drawing.Point(3, 16);
            this.gridEtalons.Mnemocode = "ETALON_GOODS";
            this.gridEtalons.Name = "gridEtalons";
            this.gridEtalons.ObjectList = null;
            this.gridEtalons.SearchingEnabled = true;
            this.gridEtalons.Size = new System.Drawing.Size(846, 150);
            this.gridEtalons.TabIndex = 16;
            this.gridEtalons.Load += new System.EventHandler(this.gridEtalons_Load);
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.groupBox2);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel5.Location = new System.Drawing.Point(0, 0);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(852, 208);
            this.panel5.TabIndex = 10;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.gridDuplicates);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox2.Location = new System.Drawing.Point(0, 0);
            this.groupBox2.Margin = new System.Windows.Forms.Padding(5);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(852, 208);
            this.groupBox2.TabIndex = 9;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Список потенциальных дубликатов";
            // 
            // gridDuplicates
            // 
            this.gridDuplicates.DataSource = null;
            this.gridDuplicates.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridDuplicates.Location = new System.Drawing.Point(3, 16);
            this.gridDuplicates.Mnemocode = "DUPLICATE_GOODS";
            this.gridDuplicates.Name = "gridDuplicates";
            this.gridDuplicates.ObjectList = null;
            this.gridDuplicates.SearchingEnabled = true;
            this.gridDuplicates.Size = new System.Drawing.Size(846, 189);
            this.gridDuplicates.TabIndex = 17;
            this.gridDuplicates.Load += new System.EventHandler(this.gridDuplicates_Load);
            // 
            // GoodsDuplicatesForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(855, 523);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.splitContainer1);
            this.Name = "GoodsDuplicatesForm";
            this.Text = "GoodsDuplicatesForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.GoodsDuplicatesForm_FormClosing);
            this.Controls.SetChildIndex(this.splitContainer1, 0);
            this.Controls.SetChildIndex(this.panel1, 0);
            this.Controls.SetChildIndex(this.pBottom, 0);
            this.pBottom.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.AlgorithmGroupBox.ResumeLayout(false);
            this.AlgorithmGroupBox.PerformLayout();
            this.FilterGroupBox.ResumeLayout(false);
            this.FilterGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericPercent)).EndInit();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.panel5.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label1;
        private ralraRex.Controls.NewControls.ralraRexTextEdit txtName;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private ralraRex.MetaData.Core.MetaGe.TableEditorControl gridEtalons;
        private ralraRex.MetaData.Core.MetaGe.TableEditorControl gridDuplicates;
        private System.Windows.Forms.GroupBox FilterGroupBox;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.NumericUpDown numericPercent;
        private System.Windows.Forms.CheckBox chkUseInLots;
        private System.Windows.Forms.CheckBox chkUseContains;
        private System.Windows.Forms.Button UpdateButton;
        private System.Windows.Forms.GroupBox AlgorithmGroupBox;
        private System.Windows.Forms.RadioButton JaroWinklerButton;
        private System.Windows.Forms.RadioButton LevensteinButton;
        private System.Windows.Forms.Label DescriptionLabel;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label4;
        private ralraRex.CommonEx.Controls.MetaPluginDictionarySelectControl mpdProducer;
        private System.Windows.Forms.CheckBox chkSortChars;
    }
}
