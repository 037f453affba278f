namespace ralraRex.Survey.Client
{
    partial class SurveyQuestionFilterComponent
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
            this.editShowExpired = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // editShowExpired
            // 
            this.editShowExpired.AutoSize = true;
            this.editShowExpired.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.editShowExpired.Location = new System.Drawing.Point(4, 4);
            this.editShowExpired.Margin = new System.Windows.Forms.Padding(4);
            this.editShowExpired.Name = "editShowExpired";
            this.editShowExpired.Size = new System.Drawing.Size(181, 21);
            this.editShowExpired.TabIndex = 8;
            this.editShowExpired.Text = "Показывать истёкшие ";
            this.editShowExpired.UseVisualStyleBackColor = true;
            this.editShowExpired.CheckedChanged += new System.EventHandler(this.OnCheckedChanged);
            // 
            // SurveyQuestionFilterComponent
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.editShowExpired);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "SurveyQuestionFilterComponent";
            this.Size = new System.Drawing.Size(194, 27);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.CheckBox editShowExpired;


    }
}
