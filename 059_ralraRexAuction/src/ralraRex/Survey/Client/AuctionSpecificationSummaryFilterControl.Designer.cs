using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.MetaData.Client;

namespace ralraRex.Survey.Client
{
    partial class AuctionSpecificationSummaryFilterControl
    {
        private System.ComponentModel.IContainer components;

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
            this.components = new System.ComponentModel.Container();
            this.editShowDeleted = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.editPeriod = new ralraRex.MetaData.Client.UCPeriod();
            this.editTaskProgram = new ralraRex.CommonEx.Controls.MetaPluginDictionarySelectControl();
            this.label2 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // editShowDeleted
            // 
            this.editShowDeleted.AutoSize = true;
            this.editShowDeleted.Location = new System.Drawing.Point(672, 5);
            this.editShowDeleted.Name = "editShowDeleted";
            this.editShowDeleted.Size = new System.Drawing.Size(147, 17);
            this.editShowDeleted.TabIndex = 0;
            this.editShowDeleted.Text = "Показывать удаленные";
            this.editShowDeleted.UseVisualStyleBackColor = true;
            this.editShowDeleted.CheckedChanged += new System.EventHandler(this.OnFilterChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(5, 6);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(48, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Период:";
            // 
            // editPeriod
            // 
            this.editPeriod.AutoSize = true;
            this.editPeriod.Location = new System.Drawing.Point(59, 3);
            this.editPeriod.Name = "editPeriod";
            this.editPeriod.Size = new System.Drawing.Size(224, 23);
            this.editPeriod.TabIndex = 3;
            this.editPeriod.ValueChanged += new System.EventHandler(this.OnFilterChanged);
            // 
            // editTaskProgram
            // 
            this.editTaskProgram.ClearTextOnValidatingIfValueIsEmpty = true;
            this.editTaskProgram.ELikeTextOption = ralraRex.MetaData.Core.ELikeTextOption.Disabled;
            this.editTaskProgram.FocusAfterSelectEntity = true;
            this.editTaskProgram.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic);
            this.editTaskProgram.Location = new System.Drawing.Point(410, 3);
            this.editTaskProgram.Margin = new System.Windows.Forms.Padding(4);
            this.editTaskProgram.Name = "editTaskProgram";
            this.editTaskProgram.PluginMnemocode = "TASK_PROGRAM";
            this.editTaskProgram.SelectNextControlAfterSelectEntity = false;
            this.editTaskProgram.Size = new System.Drawing.Size(255, 20);
            this.editTaskProgram.TabIndex = 46;
            this.editTaskProgram.UseEnterToOpenPlugin = true;
            this.editTaskProgram.UseSpaceToOpenPlugin = true;
            this.editTaskProgram.ValueChanged += new System.EventHandler(this.OnFilterChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(289, 6);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(114, 13);
            this.label2.TabIndex = 47;
            this.label2.Text = "Целевая программа:";
            // 
            // AuctionSpecificationSummaryFilterControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label2);
            this.Controls.Add(this.editTaskProgram);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.editPeriod);
            this.Controls.Add(this.editShowDeleted);
            this.Name = "AuctionSpecificationSummaryFilterControl";
            this.Size = new System.Drawing.Size(990, 27);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private CheckBox editShowDeleted;
        private Label label1;
        private UCPeriod editPeriod;
        private CommonEx.Controls.MetaPluginDictionarySelectControl editTaskProgram;
        private Label label2;

    }
}
