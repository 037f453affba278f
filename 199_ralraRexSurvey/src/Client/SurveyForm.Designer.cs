namespace ralraRex.Survey.Client
{
    partial class SurveyForm
    {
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Требуемый метод для поддержки конструктора — не изменяйте 
        /// содержимое этого метода с помощью редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SurveyForm));
            this.labelInfo = new System.Windows.Forms.Label();
            this.QuestionLabel = new System.Windows.Forms.Label();
            this.AnswersList = new System.Windows.Forms.CheckedListBox();
            this.SuspendLayout();
            // 
            // labelInfo
            // 
            this.labelInfo.BackColor = System.Drawing.SystemColors.Info;
            this.labelInfo.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelInfo.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelInfo.Location = new System.Drawing.Point(0, 0);
            this.labelInfo.Margin = new System.Windows.Forms.Padding(5);
            this.labelInfo.Name = "labelInfo";
            this.labelInfo.Padding = new System.Windows.Forms.Padding(5);
            this.labelInfo.Size = new System.Drawing.Size(717, 84);
            this.labelInfo.TabIndex = 2;
            this.labelInfo.Text = resources.GetString("labelInfo.Text");
            // 
            // QuestionLabel
            // 
            this.QuestionLabel.BackColor = System.Drawing.SystemColors.HighlightText;
            this.QuestionLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.QuestionLabel.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.QuestionLabel.Location = new System.Drawing.Point(0, 84);
            this.QuestionLabel.Margin = new System.Windows.Forms.Padding(5);
            this.QuestionLabel.Name = "QuestionLabel";
            this.QuestionLabel.Padding = new System.Windows.Forms.Padding(5);
            this.QuestionLabel.Size = new System.Drawing.Size(717, 121);
            this.QuestionLabel.TabIndex = 11;
            this.QuestionLabel.Text = "Текст вопроса";
            // 
            // AnswersList
            // 
            this.AnswersList.CheckOnClick = true;
            this.AnswersList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.AnswersList.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.AnswersList.FormattingEnabled = true;
            this.AnswersList.Location = new System.Drawing.Point(0, 205);
            this.AnswersList.Name = "AnswersList";
            this.AnswersList.Size = new System.Drawing.Size(717, 406);
            this.AnswersList.TabIndex = 12;
            this.AnswersList.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.AnswersList_ItemCheck);
            this.AnswersList.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.AnswersList_Format);
            this.AnswersList.SelectedValueChanged += new System.EventHandler(this.AnswersList_SelectedValueChanged);
            // 
            // SurveyForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(717, 611);
            this.ControlBox = false;
            this.Controls.Add(this.AnswersList);
            this.Controls.Add(this.QuestionLabel);
            this.Controls.Add(this.labelInfo);
            this.DoubleBuffered = true;
            this.KeyPreview = true;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(16, 450);
            this.Name = "SurveyForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Опрос";
            this.TopMost = true;
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmSurvey_FormClosing);
            this.Load += new System.EventHandler(this.SurveyForm_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FrmSurvey_KeyDown);
            this.ResumeLayout(false);

        }

        #endregion

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label labelInfo;
        private System.Windows.Forms.Label QuestionLabel;
        private System.Windows.Forms.CheckedListBox AnswersList;
    }
}
