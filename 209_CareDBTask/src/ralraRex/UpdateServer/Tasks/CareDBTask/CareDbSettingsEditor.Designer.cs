namespace ralraRex.UpdateServer.Tasks.CareDBTask
{
    partial class CareDbSettingsEditor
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
            this.cbIsReindex = new System.Windows.Forms.CheckBox();
            this.cbIsShrinkDatabase = new System.Windows.Forms.CheckBox();
            this.chkDiscount2CardLocalAccumulateSumRecalc = new System.Windows.Forms.CheckBox();
            this.cbIsDeleteReplicationSession = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.udOlderThenMonth = new System.Windows.Forms.NumericUpDown();
            this.chkCorrectionUsedScalingRatio = new System.Windows.Forms.CheckBox();
            this.chkTombstoneClear = new System.Windows.Forms.CheckBox();
            this.cbIsClearOldLogOfDeletedDocItem = new System.Windows.Forms.CheckBox();
            this.cbIsMonthExpiriedOfDeletedDocItem = new System.Windows.Forms.NumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.chkSetIsReadyTo1 = new System.Windows.Forms.CheckBox();
            this.numOldesDays = new System.Windows.Forms.NumericUpDown();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.udOlderThenMonth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbIsMonthExpiriedOfDeletedDocItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOldesDays)).BeginInit();
            this.SuspendLayout();
            // 
            // cbIsReindex
            // 
            this.cbIsReindex.AutoSize = true;
            this.cbIsReindex.Location = new System.Drawing.Point(9, 123);
            this.cbIsReindex.Name = "cbIsReindex";
            this.cbIsReindex.Size = new System.Drawing.Size(112, 17);
            this.cbIsReindex.TabIndex = 2;
            this.cbIsReindex.Text = "Переиндексация";
            this.cbIsReindex.UseVisualStyleBackColor = true;
            this.cbIsReindex.CheckedChanged += new System.EventHandler(this.cbIsReindex_CheckedChanged);
            // 
            // cbIsShrinkDatabase
            // 
            this.cbIsShrinkDatabase.AutoSize = true;
            this.cbIsShrinkDatabase.Location = new System.Drawing.Point(9, 103);
            this.cbIsShrinkDatabase.Name = "cbIsShrinkDatabase";
            this.cbIsShrinkDatabase.Size = new System.Drawing.Size(133, 17);
            this.cbIsShrinkDatabase.TabIndex = 3;
            this.cbIsShrinkDatabase.Text = "Сжатие базы данных";
            this.cbIsShrinkDatabase.UseVisualStyleBackColor = true;
            this.cbIsShrinkDatabase.CheckedChanged += new System.EventHandler(this.cbIsShrinkDatabase_CheckedChanged);
            // 
            // chkDiscount2CardLocalAccumulateSumRecalc
            // 
            this.chkDiscount2CardLocalAccumulateSumRecalc.AutoSize = true;
            this.chkDiscount2CardLocalAccumulateSumRecalc.Enabled = false;
            this.chkDiscount2CardLocalAccumulateSumRecalc.Location = new System.Drawing.Point(9, 143);
            this.chkDiscount2CardLocalAccumulateSumRecalc.Name = "chkDiscount2CardLocalAccumulateSumRecalc";
            this.chkDiscount2CardLocalAccumulateSumRecalc.Size = new System.Drawing.Size(310, 17);
            this.chkDiscount2CardLocalAccumulateSumRecalc.TabIndex = 4;
            this.chkDiscount2CardLocalAccumulateSumRecalc.Text = "Кэширование данных по накоплениям дисконтных карт";
            this.chkDiscount2CardLocalAccumulateSumRecalc.UseVisualStyleBackColor = true;
            this.chkDiscount2CardLocalAccumulateSumRecalc.CheckedChanged += new System.EventHandler(this.chkDiscount2CardLocalAccumulateSumRecalc_CheckedChanged);
            // 
            // cbIsDeleteReplicationSession
            // 
            this.cbIsDeleteReplicationSession.AutoSize = true;
            this.cbIsDeleteReplicationSession.Location = new System.Drawing.Point(9, 6);
            this.cbIsDeleteReplicationSession.Name = "cbIsDeleteReplicationSession";
            this.cbIsDeleteReplicationSession.Size = new System.Drawing.Size(171, 17);
            this.cbIsDeleteReplicationSession.TabIndex = 5;
            this.cbIsDeleteReplicationSession.Text = "Удалить сессии репликации";
            this.cbIsDeleteReplicationSession.UseVisualStyleBackColor = true;
            this.cbIsDeleteReplicationSession.CheckedChanged += new System.EventHandler(this.cbIsDeleteReplicationSession_CheckedChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(24, 28);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(211, 13);
            this.label1.TabIndex = 8;
            this.label1.Text = "с даты создания которых прошло более";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(298, 28);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(51, 13);
            this.label2.TabIndex = 9;
            this.label2.Text = "месяцев";
            // 
            // udOlderThenMonth
            // 
            this.udOlderThenMonth.Location = new System.Drawing.Point(238, 24);
            this.udOlderThenMonth.Maximum = new decimal(new int[] {
            999,
            0,
            0,
            0});
            this.udOlderThenMonth.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.udOlderThenMonth.Name = "udOlderThenMonth";
            this.udOlderThenMonth.Size = new System.Drawing.Size(52, 20);
            this.udOlderThenMonth.TabIndex = 10;
            this.udOlderThenMonth.Value = new decimal(new int[] {
            6,
            0,
            0,
            0});
            this.udOlderThenMonth.ValueChanged += new System.EventHandler(this.udOlderThenMonth_ValueChanged);
            // 
            // chkCorrectionUsedScalingRatio
            // 
            this.chkCorrectionUsedScalingRatio.AutoSize = true;
            this.chkCorrectionUsedScalingRatio.Location = new System.Drawing.Point(9, 182);
            this.chkCorrectionUsedScalingRatio.Name = "chkCorrectionUsedScalingRatio";
            this.chkCorrectionUsedScalingRatio.Size = new System.Drawing.Size(202, 17);
            this.chkCorrectionUsedScalingRatio.TabIndex = 11;
            this.chkCorrectionUsedScalingRatio.Text = "Корректировка единиц изменения";
            this.chkCorrectionUsedScalingRatio.UseVisualStyleBackColor = true;
            this.chkCorrectionUsedScalingRatio.CheckedChanged += new System.EventHandler(this.chk_CorrectionUsedScalingRatio_CheckedChanged);
            // 
            // chkTombstoneClear
            // 
            this.chkTombstoneClear.AutoSize = true;
            this.chkTombstoneClear.Location = new System.Drawing.Point(9, 161);
            this.chkTombstoneClear.Name = "chkTombstoneClear";
            this.chkTombstoneClear.Size = new System.Drawing.Size(165, 17);
            this.chkTombstoneClear.TabIndex = 12;
            this.chkTombstoneClear.Text = "Очистка удаленных данных";
            this.chkTombstoneClear.UseVisualStyleBackColor = true;
            this.chkTombstoneClear.CheckedChanged += new System.EventHandler(this.chkTombstoneClear_CheckedChanged);
            // 
            // cbIsClearOldLogOfDeletedDocItem
            // 
            this.cbIsClearOldLogOfDeletedDocItem.AutoSize = true;
            this.cbIsClearOldLogOfDeletedDocItem.Location = new System.Drawing.Point(9, 52);
            this.cbIsClearOldLogOfDeletedDocItem.Name = "cbIsClearOldLogOfDeletedDocItem";
            this.cbIsClearOldLogOfDeletedDocItem.Size = new System.Drawing.Size(345, 17);
            this.cbIsClearOldLogOfDeletedDocItem.TabIndex = 13;
            this.cbIsClearOldLogOfDeletedDocItem.Text = "Удалить устаревшие log записи удаленных item из документов";
            this.cbIsClearOldLogOfDeletedDocItem.UseVisualStyleBackColor = true;
            this.cbIsClearOldLogOfDeletedDocItem.CheckedChanged += new System.EventHandler(this.cbIsClearOldLogOfDeletedDocItem_CheckedChanged);
            // 
            // cbIsMonthExpiriedOfDeletedDocItem
            // 
            this.cbIsMonthExpiriedOfDeletedDocItem.Location = new System.Drawing.Point(238, 70);
            this.cbIsMonthExpiriedOfDeletedDocItem.Maximum = new decimal(new int[] {
            999,
            0,
            0,
            0});
            this.cbIsMonthExpiriedOfDeletedDocItem.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.cbIsMonthExpiriedOfDeletedDocItem.Name = "cbIsMonthExpiriedOfDeletedDocItem";
            this.cbIsMonthExpiriedOfDeletedDocItem.Size = new System.Drawing.Size(52, 20);
            this.cbIsMonthExpiriedOfDeletedDocItem.TabIndex = 16;
            this.cbIsMonthExpiriedOfDeletedDocItem.Value = new decimal(new int[] {
            6,
            0,
            0,
            0});
            this.cbIsMonthExpiriedOfDeletedDocItem.ValueChanged += new System.EventHandler(this.cbIsMonthExpiriedOfDeletedDocItem_ValueChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(298, 74);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(51, 13);
            this.label3.TabIndex = 15;
            this.label3.Text = "месяцев";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(24, 74);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(211, 13);
            this.label4.TabIndex = 14;
            this.label4.Text = "с даты создания которых прошло более";
            // 
            // chkSetIsReadyTo1
            // 
            this.chkSetIsReadyTo1.AutoSize = true;
            this.chkSetIsReadyTo1.Location = new System.Drawing.Point(9, 202);
            this.chkSetIsReadyTo1.Name = "chkSetIsReadyTo1";
            this.chkSetIsReadyTo1.Size = new System.Drawing.Size(154, 17);
            this.chkSetIsReadyTo1.TabIndex = 17;
            this.chkSetIsReadyTo1.Text = "Выставление is_ready в 1";
            this.chkSetIsReadyTo1.UseVisualStyleBackColor = true;
            this.chkSetIsReadyTo1.CheckedChanged += new System.EventHandler(this.chkSetIsReadyTo1_CheckedChanged);
            // 
            // numOldesDays
            // 
            this.numOldesDays.Location = new System.Drawing.Point(238, 220);
            this.numOldesDays.Maximum = new decimal(new int[] {
            999,
            0,
            0,
            0});
            this.numOldesDays.Minimum = new decimal(new int[] {
            7,
            0,
            0,
            0});
            this.numOldesDays.Name = "numOldesDays";
            this.numOldesDays.Size = new System.Drawing.Size(52, 20);
            this.numOldesDays.TabIndex = 18;
            this.numOldesDays.Value = new decimal(new int[] {
            30,
            0,
            0,
            0});
            this.numOldesDays.ValueChanged += new System.EventHandler(this.numOldesDays_ValueChanged);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(296, 222);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(31, 13);
            this.label5.TabIndex = 19;
            this.label5.Text = "дней";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(24, 222);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(211, 13);
            this.label6.TabIndex = 20;
            this.label6.Text = "с даты создания которых прошло более";
            // 
            // CareDbSettingsEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.numOldesDays);
            this.Controls.Add(this.chkSetIsReadyTo1);
            this.Controls.Add(this.cbIsMonthExpiriedOfDeletedDocItem);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.cbIsClearOldLogOfDeletedDocItem);
            this.Controls.Add(this.chkTombstoneClear);
            this.Controls.Add(this.chkCorrectionUsedScalingRatio);
            this.Controls.Add(this.udOlderThenMonth);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cbIsDeleteReplicationSession);
            this.Controls.Add(this.chkDiscount2CardLocalAccumulateSumRecalc);
            this.Controls.Add(this.cbIsShrinkDatabase);
            this.Controls.Add(this.cbIsReindex);
            this.Name = "CareDbSettingsEditor";
            this.Size = new System.Drawing.Size(353, 241);
            ((System.ComponentModel.ISupportInitialize)(this.udOlderThenMonth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbIsMonthExpiriedOfDeletedDocItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOldesDays)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.CheckBox cbIsReindex;
        private System.Windows.Forms.CheckBox cbIsShrinkDatabase;
        private System.Windows.Forms.CheckBox chkDiscount2CardLocalAccumulateSumRecalc;
        private System.Windows.Forms.CheckBox cbIsDeleteReplicationSession;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.NumericUpDown udOlderThenMonth;
        private System.Windows.Forms.CheckBox chkCorrectionUsedScalingRatio;
        private System.Windows.Forms.CheckBox chkTombstoneClear;
        private System.Windows.Forms.CheckBox cbIsClearOldLogOfDeletedDocItem;
        private System.Windows.Forms.NumericUpDown cbIsMonthExpiriedOfDeletedDocItem;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.CheckBox chkSetIsReadyTo1;
        private System.Windows.Forms.NumericUpDown numOldesDays;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;



    }
}
