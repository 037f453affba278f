using System.ComponentModel;
using System.Windows.Forms;

namespace ralraRex.CollapseDb.Client
{
	partial class DocTypeSelectForm
	{
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
            this.tecDocTypes = new ralraRex.MetaData.Core.MetaGe.TableEditorControl();
            this.bOK = new System.Windows.Forms.Button();
            this.bCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // tecDocTypes
            // 
            this.tecDocTypes.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tecDocTypes.DataSource = null;
            this.tecDocTypes.Location = new System.Drawing.Point(12, 12);
            this.tecDocTypes.Mnemocode = "COLLAPSE_DB_DOC_TYPE_SELECT";
            this.tecDocTypes.Name = "tecDocTypes";
            this.tecDocTypes.ObjectList = null;
            this.tecDocTypes.SearchingEnabled = true;
            this.tecDocTypes.Size = new System.Drawing.Size(497, 426);
            this.tecDocTypes.TabIndex = 2;
            // 
            // bOK
            // 
            this.bOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bOK.Location = new System.Drawing.Point(353, 446);
            this.bOK.Name = "bOK";
            this.bOK.Size = new System.Drawing.Size(75, 23);
            this.bOK.TabIndex = 4;
            this.bOK.Text = "OK";
            this.bOK.UseVisualStyleBackColor = true;
            this.bOK.Click += new System.EventHandler(this.bOK_Click);
            // 
            // bCancel
            // 
            this.bCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bCancel.Location = new System.Drawing.Point(434, 446);
            this.bCancel.Name = "bCancel";
            this.bCancel.Size = new System.Drawing.Size(75, 23);
            this.bCancel.TabIndex = 3;
            this.bCancel.Text = "Отмена";
            this.bCancel.UseVisualStyleBackColor = true;
            this.bCancel.Click += new System.EventHandler(this.bCancel_Click);
            // 
            // DocTypeSelectForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(521, 479);
            this.Controls.Add(this.bOK);
            this.Controls.Add(this.bCancel);
            this.Controls.Add(this.tecDocTypes);
            this.Name = "DocTypeSelectForm";
            this.Text = "Типы объектов для свёртки";
            this.ResumeLayout(false);
		}
        private IContainer components;
        private ralraRex.MetaData.Core.MetaGe.TableEditorControl tecDocTypes;
        private Button bOK;
        private Button bCancel;
    }
}
