namespace ralraRex.Client.Core.Constants
{
    partial class UCSysOptionInvoiceAutoRevaluation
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
            this.chkEnabled = new System.Windows.Forms.CheckBox();
            this.mpsStores = new ralraRex.MetaData.Client.UCPluginMultiSelect();
            this.mpsExludeGroups = new ralraRex.MetaData.Client.UCPluginMultiSelect();
            this.chkStabVar = new System.Windows.Forms.CheckBox();
            this.nbStabVarMin = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.nbStabVarMax = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
            this.cbUsePrice = new ralraRex.CommonEx.Controls.EnumComboBox();
            this.gbExceptionRevaluation = new System.Windows.Forms.GroupBox();
            this.mpsExludeClassifier = new ralraRex.MetaData.Client.UCPluginMultiSelect();
            this.mpsExludeGoods = new ralraRex.MetaData.Client.UCPluginMultiSelect();
            this.chkGoods = new System.Windows.Forms.CheckBox();
            this.chkClassifier = new System.Windows.Forms.CheckBox();
            this.chkGroup = new System.Windows.Forms.CheckBox();
            this.chkVED = new System.Windows.Forms.CheckBox();
            this.chkStore = new System.Windows.Forms.CheckBox();
            this.chkUsefulTime = new System.Windows.Forms.CheckBox();
            this.nbUsefulDay = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
            this.label3 = new System.Windows.Forms.Label();
            this.nbRangeValSecond = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
            this.label4 = new System.Windows.Forms.Label();
            this.nbRangeValFirst = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
            this.label5 = new System.Windows.Forms.Label();
            this.gbExceptionRevaluation.SuspendLayout();
            this.SuspendLayout();
            // 
            // chkEnabled
            // 
            this.chkEnabled.AutoSize = true;
            this.chkEnabled.Location = new System.Drawing.Point(6, 3);
            this.chkEnabled.Name = "chkEnabled";
            this.chkEnabled.Size = new System.Drawing.Size(222, 17);
            this.chkEnabled.TabIndex = 0;
            this.chkEnabled.Text = "Автоматическая переоценка остатков";
            this.chkEnabled.UseVisualStyleBackColor = true;
            this.chkEnabled.CheckedChanged += new System.EventHandler(this.chkEnabled_CheckedChanged);
            // 
            // mpsStores
            // 
            this.mpsStores.AllowSaveState = false;
            this.mpsStores.Caption = "Склады";
            this.mpsStores.Location = new System.Drawing.Point(6, 84);
            this.mpsStores.Mnemocode = "STORE";
            this.mpsStores.MultiSelect = true;
            this.mpsStores.Name = "mpsStores";
            this.mpsStores.Pinnable = true;
            this.mpsStores.Size = new System.Drawing.Size(384, 103);
            this.mpsStores.TabIndex = 1;
            this.mpsStores.TabStop = false;
            // 
            // mpsExludeGroups
            // 
            this.mpsExludeGroups.AllowSaveState = false;
            this.mpsExludeGroups.Caption = "Исключая товары из групп";
            this.mpsExludeGroups.Location = new System.Drawing.Point(6, 58);
            this.mpsExludeGroups.Mnemocode = "GOODS_GROUP";
            this.mpsExludeGroups.MultiSelect = true;
            this.mpsExludeGroups.Name = "mpsExludeGroups";
            this.mpsExludeGroups.Pinnable = false;
            this.mpsExludeGroups.Size = new System.Drawing.Size(384, 103);
            this.mpsExludeGroups.TabIndex = 2;
            this.mpsExludeGroups.TabStop = false;
            // 
            // chkStabVar
            // 
            this.chkStabVar.AutoSize = true;
            this.chkStabVar.Location = new System.Drawing.Point(6, 238);
            this.chkStabVar.Name = "chkStabVar";
            this.chkStabVar.Size = new System.Drawing.Size(142, 17);
            this.chkStabVar.TabIndex = 3;
            this.chkStabVar.Text = "Коридор стабильности";
            this.chkStabVar.UseVisualStyleBackColor = true;
            this.chkStabVar.CheckedChanged += new System.EventHandler(this.chkStabVar_CheckedChanged);
            // 
            // nbStabVarMin
            // 
            this.nbStabVarMin.DecimalPlaces = 2;
            this.nbStabVarMin.DecimalSeparator = ',';
            this.nbStabVarMin.Location = new System.Drawing.Point(182, 261);
            this.nbStabVarMin.MaxLength = 19;
            this.nbStabVarMin.Name = "nbStabVarMin";
            this.nbStabVarMin.Positive = false;
            this.nbStabVarMin.Size = new System.Drawing.Size(100, 20);
            this.nbStabVarMin.TabIndex = 4;
            this.nbStabVarMin.Text = "0,00";
            this.nbStabVarMin.ThousandSeparator = ' ';
            this.nbStabVarMin.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Comma;
            this.nbStabVarMin.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 264);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(173, 13);
            this.label1.TabIndex = 5;
            this.label1.Text = "Отклонение в меньшую сторону:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(3, 290);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(171, 13);
            this.label2.TabIndex = 7;
            this.label2.Text = "Отклонение в большую сторону:";
            // 
            // nbStabVarMax
            // 
            this.nbStabVarMax.DecimalPlaces = 2;
            this.nbStabVarMax.DecimalSeparator = ',';
            this.nbStabVarMax.Location = new System.Drawing.Point(182, 287);
            this.nbStabVarMax.MaxLength = 19;
            this.nbStabVarMax.Name = "nbStabVarMax";
            this.nbStabVarMax.Positive = false;
            this.nbStabVarMax.Size = new System.Drawing.Size(100, 20);
            this.nbStabVarMax.TabIndex = 6;
            this.nbStabVarMax.Text = "0,00";
            this.nbStabVarMax.ThousandSeparator = ' ';
            this.nbStabVarMax.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Comma;
            this.nbStabVarMax.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // cbUsePrice
            // 
            this.cbUsePrice.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbUsePrice.FormattingEnabled = true;
            this.cbUsePrice.Location = new System.Drawing.Point(6, 26);
            this.cbUsePrice.Name = "cbUsePrice";
            this.cbUsePrice.Size = new System.Drawing.Size(384, 21);
            this.cbUsePrice.TabIndex = 0;
            this.cbUsePrice.SelectedValueChanged += new System.EventHandler(this.cbUsePrice_SelectedValueChanged);
            // 
            // gbExceptionRevaluation
            // 
            this.gbExceptionRevaluation.Controls.Add(this.mpsExludeClassifier);
            this.gbExceptionRevaluation.Controls.Add(this.mpsExludeGoods);
            this.gbExceptionRevaluation.Controls.Add(this.chkGoods);
            this.gbExceptionRevaluation.Controls.Add(this.chkClassifier);
            this.gbExceptionRevaluation.Controls.Add(this.chkGroup);
            this.gbExceptionRevaluation.Controls.Add(this.chkVED);
            this.gbExceptionRevaluation.Controls.Add(this.mpsExludeGroups);
            this.gbExceptionRevaluation.Location = new System.Drawing.Point(414, 26);
            this.gbExceptionRevaluation.Name = "gbExceptionRevaluation";
            this.gbExceptionRevaluation.Size = new System.Drawing.Size(404, 428);
            this.gbExceptionRevaluation.TabIndex = 8;
            this.gbExceptionRevaluation.TabStop = false;
            this.gbExceptionRevaluation.Text = "Исключения из преоценки";
            // 
            // mpsExludeClassifier
            // 
            this.mpsExludeClassifier.AllowSaveState = false;
            this.mpsExludeClassifier.Caption = "Исключая группы аналогов";
            this.mpsExludeClassifier.Location = new System.Drawing.Point(6, 186);
            this.mpsExludeClassifier.Mnemocode = "GOODS_CLASSIFIER";
            this.mpsExludeClassifier.MultiSelect = true;
            this.mpsExludeClassifier.Name = "mpsExludeClassifier";
            this.mpsExludeClassifier.Pinnable = false;
            this.mpsExludeClassifier.Size = new System.Drawing.Size(384, 103);
            this.mpsExludeClassifier.TabIndex = 6;
            this.mpsExludeClassifier.TabStop = false;
            // 
            // mpsExludeGoods
            // 
            this.mpsExludeGoods.AllowSaveState = false;
            this.mpsExludeGoods.Caption = "Исключая товары";
            this.mpsExludeGoods.Location = new System.Drawing.Point(6, 313);
            this.mpsExludeGoods.Mnemocode = "GOODS2";
            this.mpsExludeGoods.MultiSelect = true;
            this.mpsExludeGoods.Name = "mpsExludeGoods";
            this.mpsExludeGoods.Pinnable = false;
            this.mpsExludeGoods.Size = new System.Drawing.Size(384, 103);
            this.mpsExludeGoods.TabIndex = 5;
            this.mpsExludeGoods.TabStop = false;
            // 
            // chkGoods
            // 
            this.chkGoods.AutoSize = true;
            this.chkGoods.Location = new System.Drawing.Point(6, 294);
            this.chkGoods.Name = "chkGoods";
            this.chkGoods.Size = new System.Drawing.Size(65, 17);
            this.chkGoods.TabIndex = 4;
            this.chkGoods.Text = "Товары";
            this.chkGoods.UseVisualStyleBackColor = true;
            this.chkGoods.CheckedChanged += new System.EventHandler(this.chkGoods_CheckedChanged);
            // 
            // chkClassifier
            // 
            this.chkClassifier.AutoSize = true;
            this.chkClassifier.Location = new System.Drawing.Point(6, 167);
            this.chkClassifier.Name = "chkClassifier";
            this.chkClassifier.Size = new System.Drawing.Size(111, 17);
            this.chkClassifier.TabIndex = 3;
            this.chkClassifier.Text = "Группа аналогов";
            this.chkClassifier.UseVisualStyleBackColor = true;
            this.chkClassifier.CheckedChanged += new System.EventHandler(this.chkClassifier_CheckedChanged);
            // 
            // chkGroup
            // 
            this.chkGroup.AutoSize = true;
            this.chkGroup.Location = new System.Drawing.Point(6, 39);
            this.chkGroup.Name = "chkGroup";
            this.chkGroup.Size = new System.Drawing.Size(105, 17);
            this.chkGroup.TabIndex = 2;
            this.chkGroup.Text = "Группа товаров";
            this.chkGroup.UseVisualStyleBackColor = true;
            this.chkGroup.CheckedChanged += new System.EventHandler(this.chkGroup_CheckedChanged);
            // 
            // chkVED
            // 
            this.chkVED.AutoSize = true;
            this.chkVED.Location = new System.Drawing.Point(6, 19);
            this.chkVED.Name = "chkVED";
            this.chkVED.Size = new System.Drawing.Size(101, 17);
            this.chkVED.TabIndex = 1;
            this.chkVED.Text = "Товар ЖНВЛП";
            this.chkVED.UseVisualStyleBackColor = true;
            // 
            // chkStore
            // 
            this.chkStore.AutoSize = true;
            this.chkStore.Location = new System.Drawing.Point(6, 61);
            this.chkStore.Name = "chkStore";
            this.chkStore.Size = new System.Drawing.Size(65, 17);
            this.chkStore.TabIndex = 9;
            this.chkStore.Text = "Склады";
            this.chkStore.UseVisualStyleBackColor = true;
            this.chkStore.CheckedChanged += new System.EventHandler(this.chkStore_CheckedChanged);
            // 
            // chkUsefulTime
            // 
            this.chkUsefulTime.AutoSize = true;
            this.chkUsefulTime.Location = new System.Drawing.Point(6, 193);
            this.chkUsefulTime.Name = "chkUsefulTime";
            this.chkUsefulTime.Size = new System.Drawing.Size(321, 17);
            this.chkUsefulTime.TabIndex = 10;
            this.chkUsefulTime.Text = "Учитывать количество дней до истечения срока годности";
            this.chkUsefulTime.UseVisualStyleBackColor = true;
            this.chkUsefulTime.CheckedChanged += new System.EventHandler(this.chkUsefulTime_CheckedChanged);
            // 
            // nbUsefulDay
            // 
            this.nbUsefulDay.DecimalPlaces = 0;
            this.nbUsefulDay.DecimalSeparator = ',';
            this.nbUsefulDay.Location = new System.Drawing.Point(6, 212);
            this.nbUsefulDay.MaxLength = 19;
            this.nbUsefulDay.Name = "nbUsefulDay";
            this.nbUsefulDay.Positive = false;
            this.nbUsefulDay.Size = new System.Drawing.Size(100, 20);
            this.nbUsefulDay.TabIndex = 11;
            this.nbUsefulDay.Text = "0";
            this.nbUsefulDay.ThousandSeparator = ' ';
            this.nbUsefulDay.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Comma;
            this.nbUsefulDay.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(3, 365);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(67, 13);
            this.label3.TabIndex = 15;
            this.label3.Text = "Значение 2:";
            // 
            // nbRangeValSecond
            // 
            this.nbRangeValSecond.DecimalPlaces = 2;
            this.nbRangeValSecond.DecimalSeparator = ',';
            this.nbRangeValSecond.Location = new System.Drawing.Point(182, 362);
            this.nbRangeValSecond.MaxLength = 19;
            this.nbRangeValSecond.Name = "nbRangeValSecond";
            this.nbRangeValSecond.Positive = false;
            this.nbRangeValSecond.Size = new System.Drawing.Size(100, 20);
            this.nbRangeValSecond.TabIndex = 14;
            this.nbRangeValSecond.Text = "0,00";
            this.nbRangeValSecond.ThousandSeparator = ' ';
            this.nbRangeValSecond.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Comma;
            this.nbRangeValSecond.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(3, 339);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(67, 13);
            this.label4.TabIndex = 13;
            this.label4.Text = "Значение 1:";
            // 
            // nbRangeValFirst
            // 
            this.nbRangeValFirst.DecimalPlaces = 2;
            this.nbRangeValFirst.DecimalSeparator = ',';
            this.nbRangeValFirst.Location = new System.Drawing.Point(182, 336);
            this.nbRangeValFirst.MaxLength = 19;
            this.nbRangeValFirst.Name = "nbRangeValFirst";
            this.nbRangeValFirst.Positive = false;
            this.nbRangeValFirst.Size = new System.Drawing.Size(100, 20);
            this.nbRangeValFirst.TabIndex = 12;
            this.nbRangeValFirst.Text = "0,00";
            this.nbRangeValFirst.ThousandSeparator = ' ';
            this.nbRangeValFirst.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Comma;
            this.nbRangeValFirst.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(3, 320);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(137, 13);
            this.label5.TabIndex = 16;
            this.label5.Text = "Диапазон отклонений, %:";
            // 
            // UCSysOptionInvoiceAutoRevaluation
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.nbRangeValSecond);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.nbRangeValFirst);
            this.Controls.Add(this.nbUsefulDay);
            this.Controls.Add(this.chkUsefulTime);
            this.Controls.Add(this.chkStore);
            this.Controls.Add(this.gbExceptionRevaluation);
            this.Controls.Add(this.cbUsePrice);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.nbStabVarMax);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.nbStabVarMin);
            this.Controls.Add(this.chkStabVar);
            this.Controls.Add(this.mpsStores);
            this.Controls.Add(this.chkEnabled);
            this.Name = "UCSysOptionInvoiceAutoRevaluation";
            this.Size = new System.Drawing.Size(830, 461);
            this.gbExceptionRevaluation.ResumeLayout(false);
            this.gbExceptionRevaluation.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.CheckBox chkEnabled;
        private ralraRex.MetaData.Client.UCPluginMultiSelect mpsStores;
        private ralraRex.MetaData.Client.UCPluginMultiSelect mpsExludeGroups;
        private System.Windows.Forms.CheckBox chkStabVar;
        private ralraRex.CommonEx.Controls.ralraRexNumericBox nbStabVarMin;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private ralraRex.CommonEx.Controls.ralraRexNumericBox nbStabVarMax;
        private ralraRex.CommonEx.Controls.EnumComboBox cbUsePrice;
        private System.Windows.Forms.GroupBox gbExceptionRevaluation;
        private ralraRex.MetaData.Client.UCPluginMultiSelect mpsExludeClassifier;
        private ralraRex.MetaData.Client.UCPluginMultiSelect mpsExludeGoods;
        private System.Windows.Forms.CheckBox chkGoods;
        private System.Windows.Forms.CheckBox chkClassifier;
        private System.Windows.Forms.CheckBox chkGroup;
        private System.Windows.Forms.CheckBox chkVED;
        private System.Windows.Forms.CheckBox chkStore;
        private System.Windows.Forms.CheckBox chkUsefulTime;
        private ralraRex.CommonEx.Controls.ralraRexNumericBox nbUsefulDay;
        private System.Windows.Forms.Label label3;
        private ralraRex.CommonEx.Controls.ralraRexNumericBox nbRangeValSecond;
        private System.Windows.Forms.Label label4;
        private ralraRex.CommonEx.Controls.ralraRexNumericBox nbRangeValFirst;
        private System.Windows.Forms.Label label5;
    }
}
