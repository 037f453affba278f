namespace ralraRex.Client.Core
{
    partial class MultiCompanyForm
    {
        /// <summary> 
        /// Требуемая переменная конструктора.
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
        /// Требуемый метод для поддержки конструктора — не изменяйте 
        /// содержимое этого метода с помощью редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            this.ucMultiCompany = new ralraRex.MetaData.Client.UCPluginMultiSelect();
            this.pBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // bOK
            // 
            this.bOK.Location = new System.Drawing.Point(131, 3);
            // 
            // bCancel
            // 
            this.bCancel.Location = new System.Drawing.Point(206, 3);
            // 
            // bSave
            // 
            this.bSave.Location = new System.Drawing.Point(56, 3);
            // 
            // pBottom
            // 
            this.pBottom.Location = new System.Drawing.Point(0, 236);
            this.pBottom.Size = new System.Drawing.Size(284, 29);
            // 
            // bPrev
            // 
            this.bPrev.Location = new System.Drawing.Point(-112, 3);
            // 
            // bNext
            // 
            this.bNext.Location = new System.Drawing.Point(-28, 3);
            // 
            // ucMultiCompany
            // 
            this.ucMultiCompany.AllowSaveState = false;
            this.ucMultiCompany.Caption = "";
            this.ucMultiCompany.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucMultiCompany.Location = new System.Drawing.Point(0, 0);
            this.ucMultiCompany.Mnemocode = "CONTRACTOR";
            this.ucMultiCompany.Name = "ucMultiCompany";
            this.ucMultiCompany.Pinnable = false;
            this.ucMultiCompany.Size = new System.Drawing.Size(284, 265);
            this.ucMultiCompany.TabIndex = 1;
            // 
            // MultiCompanyForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 265);
            this.Controls.Add(this.ucMultiCompany);
            this.Name = "MultiCompanyForm";
            this.Text = "Многофирменный учет";
            this.Controls.SetChildIndex(this.ucMultiCompany, 0);
            this.Controls.SetChildIndex(this.pBottom, 0);
            this.pBottom.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private ralraRex.MetaData.Client.UCPluginMultiSelect ucMultiCompany;


    }
}
