namespace ralraRex.Dictionary.Client.MarketContractFD
{
    partial class MarketEventConditionControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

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
            this.tableLayoutPanelGround = new System.Windows.Forms.TableLayoutPanel();
            this.groupBoxParticipants = new System.Windows.Forms.GroupBox();
            this.checkBoxExtendDepartments = new System.Windows.Forms.CheckBox();
            this.labelMemberTypeValue = new System.Windows.Forms.Label();
            this.labelMemberTypeTitle = new System.Windows.Forms.Label();
            this.groupBoxGoods = new System.Windows.Forms.GroupBox();
            this.labelGoodsPriorityValue = new System.Windows.Forms.Label();
            this.labelGoodsPriorityTitle = new System.Windows.Forms.Label();
            this.labelCompletedTypeValue = new System.Windows.Forms.Label();
            this.labelCompletedTypeTitle = new System.Windows.Forms.Label();
            this.tableLayoutPanelRight = new System.Windows.Forms.TableLayoutPanel();
            this.flowLayoutPanelRight = new System.Windows.Forms.FlowLayoutPanel();
            this.checkBoxNeedAllEventsCompleted = new System.Windows.Forms.CheckBox();
            this.checkBoxBonusLimited = new System.Windows.Forms.CheckBox();
            this.groupBoxBonusTheshold = new System.Windows.Forms.GroupBox();
            this.labelInflatorValue = new System.Windows.Forms.Label();
            this.labelDeflatorValue = new System.Windows.Forms.Label();
            this.labelInflatorTitle = new System.Windows.Forms.Label();
            this.labelDeflatorTitle = new System.Windows.Forms.Label();
            this.labelMaxBonusThresholdPercentValue = new System.Windows.Forms.Label();
            this.checkBoxHaveMaxBonusThreshold = new System.Windows.Forms.CheckBox();
            this.labelMinBonusThresholdPercentValue = new System.Windows.Forms.Label();
            this.checkBoxHaveMinBonusThreshold = new System.Windows.Forms.CheckBox();
            this.labelFullBonusThresholdPercentValue = new System.Windows.Forms.Label();
            this.labelFullBonusThresholdPercentTitle = new System.Windows.Forms.Label();
            this.tableLayoutPanelGround.SuspendLayout();
            this.groupBoxParticipants.SuspendLayout();
            this.groupBoxGoods.SuspendLayout();
            this.tableLayoutPanelRight.SuspendLayout();
            this.flowLayoutPanelRight.SuspendLayout();
            this.groupBoxBonusTheshold.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanelGround
            // 
            this.tableLayoutPanelGround.ColumnCount = 2;
            this.tableLayoutPanelGround.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanelGround.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanelGround.Controls.Add(this.groupBoxParticipants, 0, 0);
            this.tableLayoutPanelGround.Controls.Add(this.groupBoxGoods, 0, 1);
            this.tableLayoutPanelGround.Controls.Add(this.tableLayoutPanelRight, 1, 0);
            this.tableLayoutPanelGround.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelGround.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanelGround.Name = "tableLayoutPanelGround";
            this.tableLayoutPanelGround.RowCount = 2;
            this.tableLayoutPanelGround.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 45.50265F));
            this.tableLayoutPanelGround.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 54.49735F));
            this.tableLayoutPanelGround.Size = new System.Drawing.Size(741, 189);
            this.tableLayoutPanelGround.TabIndex = 0;
            // 
            // groupBoxParticipants
            // 
            this.groupBoxParticipants.Controls.Add(this.checkBoxExtendDepartments);
            this.groupBoxParticipants.Controls.Add(this.labelMemberTypeValue);
            this.groupBoxParticipants.Controls.Add(this.labelMemberTypeTitle);
            this.groupBoxParticipants.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxParticipants.Location = new System.Drawing.Point(3, 3);
            this.groupBoxParticipants.Name = "groupBoxParticipants";
            this.groupBoxParticipants.Size = new System.Drawing.Size(364, 80);
            this.groupBoxParticipants.TabIndex = 0;
            this.groupBoxParticipants.TabStop = false;
            this.groupBoxParticipants.Text = "Участники";
            // 
            // checkBoxExtendDepartments
            // 
            this.checkBoxExtendDepartments.AutoCheck = false;
            this.checkBoxExtendDepartments.AutoSize = true;
            this.checkBoxExtendDepartments.Location = new System.Drawing.Point(23, 52);
            this.checkBoxExtendDepartments.Name = "checkBoxExtendDepartments";
            this.checkBoxExtendDepartments.Size = new System.Drawing.Size(202, 17);
            this.checkBoxExtendDepartments.TabIndex = 2;
            this.checkBoxExtendDepartments.Text = "Расширять список подразделений";
            this.checkBoxExtendDepartments.UseVisualStyleBackColor = true;
            // 
            // labelMemberTypeValue
            // 
            this.labelMemberTypeValue.AutoSize = true;
            this.labelMemberTypeValue.Location = new System.Drawing.Point(109, 25);
            this.labelMemberTypeValue.Name = "labelMemberTypeValue";
            this.labelMemberTypeValue.Size = new System.Drawing.Size(0, 13);
            this.labelMemberTypeValue.TabIndex = 1;
            // 
            // labelMemberTypeTitle
            // 
            this.labelMemberTypeTitle.AutoSize = true;
            this.labelMemberTypeTitle.Location = new System.Drawing.Point(20, 25);
            this.labelMemberTypeTitle.Name = "labelMemberTypeTitle";
            this.labelMemberTypeTitle.Size = new System.Drawing.Size(83, 13);
            this.labelMemberTypeTitle.TabIndex = 0;
            this.labelMemberTypeTitle.Text = "Тип участника:";
            // 
            // groupBoxGoods
            // 
            this.groupBoxGoods.Controls.Add(this.labelGoodsPriorityValue);
            this.groupBoxGoods.Controls.Add(this.labelGoodsPriorityTitle);
            this.groupBoxGoods.Controls.Add(this.labelCompletedTypeValue);
            this.groupBoxGoods.Controls.Add(this.labelCompletedTypeTitle);
            this.groupBoxGoods.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxGoods.Location = new System.Drawing.Point(3, 89);
            this.groupBoxGoods.Name = "groupBoxGoods";
            this.groupBoxGoods.Size = new System.Drawing.Size(364, 97);
            this.groupBoxGoods.TabIndex = 1;
            this.groupBoxGoods.TabStop = false;
            this.groupBoxGoods.Text = "Товары";
            // 
            // labelGoodsPriorityValue
            // 
            this.labelGoodsPriorityValue.AutoSize = true;
            this.labelGoodsPriorityValue.Location = new System.Drawing.Point(120, 60);
            this.labelGoodsPriorityValue.Name = "labelGoodsPriorityValue";
            this.labelGoodsPriorityValue.Size = new System.Drawing.Size(0, 13);
            this.labelGoodsPriorityValue.TabIndex = 3;
            // 
            // labelGoodsPriorityTitle
            // 
            this.labelGoodsPriorityTitle.AutoSize = true;
            this.labelGoodsPriorityTitle.Location = new System.Drawing.Point(20, 60);
            this.labelGoodsPriorityTitle.Name = "labelGoodsPriorityTitle";
            this.labelGoodsPriorityTitle.Size = new System.Drawing.Size(94, 13);
            this.labelGoodsPriorityTitle.TabIndex = 2;
            this.labelGoodsPriorityTitle.Text = "Приоритет в ММ:";
            // 
            // labelCompletedTypeValue
            // 
            this.labelCompletedTypeValue.AutoSize = true;
            this.labelCompletedTypeValue.Location = new System.Drawing.Point(120, 29);
            this.labelCompletedTypeValue.Name = "labelCompletedTypeValue";
            this.labelCompletedTypeValue.Size = new System.Drawing.Size(0, 13);
            this.labelCompletedTypeValue.TabIndex = 1;
            // 
            // labelCompletedTypeTitle
            // 
            this.labelCompletedTypeTitle.AutoSize = true;
            this.labelCompletedTypeTitle.Location = new System.Drawing.Point(20, 29);
            this.labelCompletedTypeTitle.Name = "labelCompletedTypeTitle";
            this.labelCompletedTypeTitle.Size = new System.Drawing.Size(94, 13);
            this.labelCompletedTypeTitle.TabIndex = 0;
            this.labelCompletedTypeTitle.Text = "Тип выполнения:";
            // 
            // tableLayoutPanelRight
            // 
            this.tableLayoutPanelRight.ColumnCount = 2;
            this.tableLayoutPanelRight.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanelRight.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanelRight.Controls.Add(this.flowLayoutPanelRight, 0, 0);
            this.tableLayoutPanelRight.Controls.Add(this.groupBoxBonusTheshold, 0, 1);
            this.tableLayoutPanelRight.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelRight.Location = new System.Drawing.Point(373, 3);
            this.tableLayoutPanelRight.Name = "tableLayoutPanelRight";
            this.tableLayoutPanelRight.RowCount = 2;
            this.tableLayoutPanelGround.SetRowSpan(this.tableLayoutPanelRight, 2);
            this.tableLayoutPanelRight.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 29.5082F));
            this.tableLayoutPanelRight.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 70.49181F));
            this.tableLayoutPanelRight.Size = new System.Drawing.Size(365, 183);
            this.tableLayoutPanelRight.TabIndex = 2;
            // 
            // flowLayoutPanelRight
            // 
            this.tableLayoutPanelRight.SetColumnSpan(this.flowLayoutPanelRight, 2);
            this.flowLayoutPanelRight.Controls.Add(this.checkBoxNeedAllEventsCompleted);
            this.flowLayoutPanelRight.Controls.Add(this.checkBoxBonusLimited);
            this.flowLayoutPanelRight.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanelRight.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flowLayoutPanelRight.Location = new System.Drawing.Point(3, 3);
            this.flowLayoutPanelRight.Name = "flowLayoutPanelRight";
            this.flowLayoutPanelRight.Size = new System.Drawing.Size(359, 47);
            this.flowLayoutPanelRight.TabIndex = 0;
            // 
            // checkBoxNeedAllEventsCompleted
            // 
            this.checkBoxNeedAllEventsCompleted.AutoCheck = false;
            this.checkBoxNeedAllEventsCompleted.AutoSize = true;
            this.checkBoxNeedAllEventsCompleted.Location = new System.Drawing.Point(3, 3);
            this.checkBoxNeedAllEventsCompleted.Name = "checkBoxNeedAllEventsCompleted";
            this.checkBoxNeedAllEventsCompleted.Size = new System.Drawing.Size(310, 17);
            this.checkBoxNeedAllEventsCompleted.TabIndex = 0;
            this.checkBoxNeedAllEventsCompleted.Text = "Обязательное выполнение всех мероприятий договора";
            this.checkBoxNeedAllEventsCompleted.UseVisualStyleBackColor = true;
            // 
            // checkBoxBonusLimited
            // 
            this.checkBoxBonusLimited.AutoCheck = false;
            this.checkBoxBonusLimited.AutoSize = true;
            this.checkBoxBonusLimited.Location = new System.Drawing.Point(3, 26);
            this.checkBoxBonusLimited.Name = "checkBoxBonusLimited";
            this.checkBoxBonusLimited.Size = new System.Drawing.Size(130, 17);
            this.checkBoxBonusLimited.TabIndex = 1;
            this.checkBoxBonusLimited.Text = "Ограничения бонуса";
            this.checkBoxBonusLimited.UseVisualStyleBackColor = true;
            // 
            // groupBoxBonusTheshold
            // 
            this.tableLayoutPanelRight.SetColumnSpan(this.groupBoxBonusTheshold, 2);
            this.groupBoxBonusTheshold.Controls.Add(this.labelInflatorValue);
            this.groupBoxBonusTheshold.Controls.Add(this.labelDeflatorValue);
            this.groupBoxBonusTheshold.Controls.Add(this.labelInflatorTitle);
            this.groupBoxBonusTheshold.Controls.Add(this.labelDeflatorTitle);
            this.groupBoxBonusTheshold.Controls.Add(this.labelMaxBonusThresholdPercentValue);
            this.groupBoxBonusTheshold.Controls.Add(this.checkBoxHaveMaxBonusThreshold);
            this.groupBoxBonusTheshold.Controls.Add(this.labelMinBonusThresholdPercentValue);
            this.groupBoxBonusTheshold.Controls.Add(this.checkBoxHaveMinBonusThreshold);
            this.groupBoxBonusTheshold.Controls.Add(this.labelFullBonusThresholdPercentValue);
            this.groupBoxBonusTheshold.Controls.Add(this.labelFullBonusThresholdPercentTitle);
            this.groupBoxBonusTheshold.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxBonusTheshold.Location = new System.Drawing.Point(3, 56);
            this.groupBoxBonusTheshold.Name = "groupBoxBonusTheshold";
            this.groupBoxBonusTheshold.Size = new System.Drawing.Size(359, 124);
            this.groupBoxBonusTheshold.TabIndex = 1;
            this.groupBoxBonusTheshold.TabStop = false;
            this.groupBoxBonusTheshold.Text = "Порог бонуса";
            // 
            // labelInflatorValue
            // 
            this.labelInflatorValue.AutoSize = true;
            this.labelInflatorValue.Location = new System.Drawing.Point(293, 96);
            this.labelInflatorValue.Name = "labelInflatorValue";
            this.labelInflatorValue.Size = new System.Drawing.Size(0, 13);
            this.labelInflatorValue.TabIndex = 9;
            // 
            // labelDeflatorValue
            // 
            this.labelDeflatorValue.AutoSize = true;
            this.labelDeflatorValue.Location = new System.Drawing.Point(293, 56);
            this.labelDeflatorValue.Name = "labelDeflatorValue";
            this.labelDeflatorValue.Size = new System.Drawing.Size(0, 13);
            this.labelDeflatorValue.TabIndex = 8;
            // 
            // labelInflatorTitle
            // 
            this.labelInflatorTitle.AutoSize = true;
            this.labelInflatorTitle.Location = new System.Drawing.Point(226, 96);
            this.labelInflatorTitle.Name = "labelInflatorTitle";
            this.labelInflatorTitle.Size = new System.Drawing.Size(61, 13);
            this.labelInflatorTitle.TabIndex = 7;
            this.labelInflatorTitle.Text = "Инфлятор:";
            // 
            // labelDeflatorTitle
            // 
            this.labelDeflatorTitle.AutoSize = true;
            this.labelDeflatorTitle.Location = new System.Drawing.Point(225, 56);
            this.labelDeflatorTitle.Name = "labelDeflatorTitle";
            this.labelDeflatorTitle.Size = new System.Drawing.Size(62, 13);
            this.labelDeflatorTitle.TabIndex = 6;
            this.labelDeflatorTitle.Text = "Дефлятор:";
            // 
            // labelMaxBonusThresholdPercentValue
            // 
            this.labelMaxBonusThresholdPercentValue.AutoSize = true;
            this.labelMaxBonusThresholdPercentValue.Location = new System.Drawing.Point(161, 96);
            this.labelMaxBonusThresholdPercentValue.Name = "labelMaxBonusThresholdPercentValue";
            this.labelMaxBonusThresholdPercentValue.Size = new System.Drawing.Size(0, 13);
            this.labelMaxBonusThresholdPercentValue.TabIndex = 5;
            // 
            // checkBoxHaveMaxBonusThreshold
            // 
            this.checkBoxHaveMaxBonusThreshold.AutoCheck = false;
            this.checkBoxHaveMaxBonusThreshold.Location = new System.Drawing.Point(3, 86);
            this.checkBoxHaveMaxBonusThreshold.Name = "checkBoxHaveMaxBonusThreshold";
            this.checkBoxHaveMaxBonusThreshold.Size = new System.Drawing.Size(152, 34);
            this.checkBoxHaveMaxBonusThreshold.TabIndex = 4;
            this.checkBoxHaveMaxBonusThreshold.Text = "Порог для начисления увеличенного бонуса";
            this.checkBoxHaveMaxBonusThreshold.UseVisualStyleBackColor = true;
            // 
            // labelMinBonusThresholdPercentValue
            // 
            this.labelMinBonusThresholdPercentValue.AutoSize = true;
            this.labelMinBonusThresholdPercentValue.Location = new System.Drawing.Point(161, 56);
            this.labelMinBonusThresholdPercentValue.Name = "labelMinBonusThresholdPercentValue";
            this.labelMinBonusThresholdPercentValue.Size = new System.Drawing.Size(0, 13);
            this.labelMinBonusThresholdPercentValue.TabIndex = 3;
            // 
            // checkBoxHaveMinBonusThreshold
            // 
            this.checkBoxHaveMinBonusThreshold.AutoCheck = false;
            this.checkBoxHaveMinBonusThreshold.Location = new System.Drawing.Point(3, 46);
            this.checkBoxHaveMinBonusThreshold.Name = "checkBoxHaveMinBonusThreshold";
            this.checkBoxHaveMinBonusThreshold.Size = new System.Drawing.Size(152, 34);
            this.checkBoxHaveMinBonusThreshold.TabIndex = 2;
            this.checkBoxHaveMinBonusThreshold.Text = "Порог для начисления уменьшенного бонуса";
            this.checkBoxHaveMinBonusThreshold.UseVisualStyleBackColor = true;
            // 
            // labelFullBonusThresholdPercentValue
            // 
            this.labelFullBonusThresholdPercentValue.AutoSize = true;
            this.labelFullBonusThresholdPercentValue.Location = new System.Drawing.Point(212, 22);
            this.labelFullBonusThresholdPercentValue.Name = "labelFullBonusThresholdPercentValue";
            this.labelFullBonusThresholdPercentValue.Size = new System.Drawing.Size(0, 13);
            this.labelFullBonusThresholdPercentValue.TabIndex = 1;
            // 
            // labelFullBonusThresholdPercentTitle
            // 
            this.labelFullBonusThresholdPercentTitle.AutoSize = true;
            this.labelFullBonusThresholdPercentTitle.Location = new System.Drawing.Point(0, 22);
            this.labelFullBonusThresholdPercentTitle.Name = "labelFullBonusThresholdPercentTitle";
            this.labelFullBonusThresholdPercentTitle.Size = new System.Drawing.Size(206, 13);
            this.labelFullBonusThresholdPercentTitle.TabIndex = 0;
            this.labelFullBonusThresholdPercentTitle.Text = "Порог для начисления полного бонуса:";
            // 
            // MarketEventConditionControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanelGround);
            this.Name = "MarketEventConditionControl";
            this.Size = new System.Drawing.Size(741, 189);
            this.tableLayoutPanelGround.ResumeLayout(false);
            this.groupBoxParticipants.ResumeLayout(false);
            this.groupBoxParticipants.PerformLayout();
            this.groupBoxGoods.ResumeLayout(false);
            this.groupBoxGoods.PerformLayout();
            this.tableLayoutPanelRight.ResumeLayout(false);
            this.flowLayoutPanelRight.ResumeLayout(false);
            this.flowLayoutPanelRight.PerformLayout();
            this.groupBoxBonusTheshold.ResumeLayout(false);
            this.groupBoxBonusTheshold.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelGround;
        private System.Windows.Forms.GroupBox groupBoxParticipants;
        private System.Windows.Forms.CheckBox checkBoxExtendDepartments;
        private System.Windows.Forms.Label labelMemberTypeValue;
        private System.Windows.Forms.Label labelMemberTypeTitle;
        private System.Windows.Forms.GroupBox groupBoxGoods;
        private System.Windows.Forms.Label labelGoodsPriorityValue;
        private System.Windows.Forms.Label labelGoodsPriorityTitle;
        private System.Windows.Forms.Label labelCompletedTypeValue;
        private System.Windows.Forms.Label labelCompletedTypeTitle;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelRight;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanelRight;
        private System.Windows.Forms.CheckBox checkBoxNeedAllEventsCompleted;
        private System.Windows.Forms.CheckBox checkBoxBonusLimited;
        private System.Windows.Forms.GroupBox groupBoxBonusTheshold;
        private System.Windows.Forms.Label labelMaxBonusThresholdPercentValue;
        private System.Windows.Forms.CheckBox checkBoxHaveMaxBonusThreshold;
        private System.Windows.Forms.Label labelMinBonusThresholdPercentValue;
        private System.Windows.Forms.CheckBox checkBoxHaveMinBonusThreshold;
        private System.Windows.Forms.Label labelFullBonusThresholdPercentValue;
        private System.Windows.Forms.Label labelFullBonusThresholdPercentTitle;
        private System.Windows.Forms.Label labelInflatorValue;
        private System.Windows.Forms.Label labelDeflatorValue;
        private System.Windows.Forms.Label labelInflatorTitle;
        private System.Windows.Forms.Label labelDeflatorTitle;
    }
}
