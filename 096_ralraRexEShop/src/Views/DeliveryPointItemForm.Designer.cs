namespace ralraRex.EShop.Views
{
    partial class DeliveryPointItemForm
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DeliveryPointItemForm));
            this.ucRegion = new ralraRex.CommonEx.Controls.MetaPluginDictionarySelectControl();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.ucContractor = new ralraRex.CommonEx.Controls.MetaPluginDictionarySelectControl();
            this.label3 = new System.Windows.Forms.Label();
            this.workingWeek = new ralraRex.Dictionary.Client.Controls.WorkingWeek();
            this.cbActive = new System.Windows.Forms.CheckBox();
            this.label4 = new System.Windows.Forms.Label();
            this.cbVisibilityOnSite = new System.Windows.Forms.CheckBox();
            this.pBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // bOK
            // 
            this.bOK.Location = new System.Drawing.Point(594, 3);
            // 
            // bCancel
            // 
            this.bCancel.Location = new System.Drawing.Point(669, 3);
            // 
            // bSave
            // 
            this.bSave.Location = new System.Drawing.Point(519, 3);
            // 
            // pBottom
            // 
            this.pBottom.Location = new System.Drawing.Point(0, 283);
            this.pBottom.Size = new System.Drawing.Size(747, 29);
            // 
            // bPrev
            // 
            this.bPrev.Location = new System.Drawing.Point(351, 3);
            // 
            // bNext
            // 
            this.bNext.Location = new System.Drawing.Point(435, 3);
            // 
            // ucRegion
            // 
            this.ucRegion.ClearTextOnValidatingIfValueIsEmpty = true;
            this.ucRegion.ELikeTextOption = ralraRex.MetaData.Core.ELikeTextOption.LeftStartsWith;
            this.ucRegion.FocusAfterSelectEntity = true;
            this.ucRegion.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ucRegion.Location = new System.Drawing.Point(99, 35);
            this.ucRegion.Name = "ucRegion";
            this.ucRegion.PluginMnemocode = "REGIONS";
            this.ucRegion.SelectNextControlAfterSelectEntity = false;
            this.ucRegion.Size = new System.Drawing.Size(636, 20);
            this.ucRegion.TabIndex = 12;
            this.ucRegion.UseEnterToOpenPlugin = true;
            this.ucRegion.UseSpaceToOpenPlugin = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(13, 38);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(46, 13);
            this.label1.TabIndex = 13;
            this.label1.Text = "Регион:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(13, 62);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(80, 13);
            this.label2.TabIndex = 15;
            this.label2.Text = "Пункт выдачи:";
            // 
            // ucContractor
            // 
            this.ucContractor.ClearTextOnValidatingIfValueIsEmpty = true;
            this.ucContractor.ELikeTextOption = ralraRex.MetaData.Core.ELikeTextOption.LeftStartsWith;
            this.ucContractor.FocusAfterSelectEntity = true;
            this.ucContractor.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ucContractor.Location = new System.Drawing.Point(99, 59);
            this.ucContractor.Name = "ucContractor";
            this.ucContractor.PluginMnemocode = "CONTRACTOR";
            this.ucContractor.SelectNextControlAfterSelectEntity = false;
            this.ucContractor.Size = new System.Drawing.Size(636, 20);
            this.ucContractor.TabIndex = 14;
            this.ucContractor.UseEnterToOpenPlugin = true;
            this.ucContractor.UseSpaceToOpenPlugin = true;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(335, 91);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(82, 13);
            this.label3.TabIndex = 17;
            this.label3.Text = "Режим работы";
            // 
            // workingWeek
            // 
            this.workingWeek.BackColor = System.Drawing.SystemColors.Control;
            this.workingWeek.Location = new System.Drawing.Point(11, 107);
            this.workingWeek.Name = "workingWeek";
            this.workingWeek.Size = new System.Drawing.Size(746, 170);
            this.workingWeek.TabIndex = 16;
            // 
            // cbActive
            // 
            this.cbActive.AutoSize = true;
            this.cbActive.Checked = true;
            this.cbActive.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbActive.Location = new System.Drawing.Point(16, 12);
            this.cbActive.Name = "cbActive";
            this.cbActive.Size = new System.Drawing.Size(68, 17);
            this.cbActive.TabIndex = 18;
            this.cbActive.Text = "Активен";
            this.cbActive.UseVisualStyleBackColor = true;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(272, 12);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(0, 13);
            this.label4.TabIndex = 19;
            // 
            // cbVisibilityOnSite
            // 
            this.cbVisibilityOnSite.AutoSize = true;
            this.cbVisibilityOnSite.Checked = true;
            this.cbVisibilityOnSite.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbVisibilityOnSite.Location = new System.Drawing.Point(99, 12);
            this.cbVisibilityOnSite.Name = "cbVisibilityOnSite";
            this.cbVisibilityOnSite.Size = new System.Drawing.Size(129, 17);
            this.cbVisibilityOnSite.TabIndex = 20;
            this.cbVisibilityOnSite.Text = "Видимость на сайте";
            this.cbVisibilityOnSite.UseVisualStyleBackColor = true;
            // 
            // DeliveryPointItemForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(747, 312);
            this.Controls.Add(this.cbVisibilityOnSite);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.cbActive);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.workingWeek);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.ucContractor);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.ucRegion);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DeliveryPointItemForm";
            this.ShowInTaskbar = true;
            this.Text = "Новый пункт выдачи";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.DeliveryPointItemForm_Paint);
            this.Controls.SetChildIndex(this.ucRegion, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.ucContractor, 0);
            this.Controls.SetChildIndex(this.label2, 0);
            this.Controls.SetChildIndex(this.workingWeek, 0);
            this.Controls.SetChildIndex(this.label3, 0);
            this.Controls.SetChildIndex(this.cbActive, 0);
            this.Controls.SetChildIndex(this.label4, 0);
            this.Controls.SetChildIndex(this.cbVisibilityOnSite, 0);
            this.Controls.SetChildIndex(this.pBottom, 0);
            this.pBottom.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private CommonEx.Controls.MetaPluginDictionarySelectControl ucRegion;
        private CommonEx.Controls.MetaPluginDictionarySelectControl ucContractor;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private Dictionary.Client.Controls.WorkingWeek workingWeek;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.CheckBox cbActive;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.CheckBox cbVisibilityOnSite;
    }
}
