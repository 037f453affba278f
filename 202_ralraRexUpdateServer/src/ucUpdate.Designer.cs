namespace ralraRex.UpdateServer
{
	partial class ucUpdate
	{
		private System.ComponentModel.IContainer components;
		private ucUpdateDescription updateDescription;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Button bUpdate;
		private System.Windows.Forms.Button bAdditional;
		private System.Windows.Forms.ContextMenuStrip cmsAdditional;
		private System.Windows.Forms.ToolStripMenuItem tsmiServerVersion;
		private System.Windows.Forms.Button bCheck4Updates;

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.panel1 = new System.Windows.Forms.Panel();
			this.bCheck4Updates = new System.Windows.Forms.Button();
			this.bAdditional = new System.Windows.Forms.Button();
			this.bUpdate = new System.Windows.Forms.Button();
			this.cmsAdditional = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.tsmiServerVersion = new System.Windows.Forms.ToolStripMenuItem();
			this.updateDescription = new ucUpdateDescription();
			this.panel1.SuspendLayout();
			this.cmsAdditional.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.bCheck4Updates);
			this.panel1.Controls.Add(this.bAdditional);
			this.panel1.Controls.Add(this.bUpdate);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel1.Location = new System.Drawing.Point(0, 191);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(450, 28);
			this.panel1.TabIndex = 1;
			// 
			// bCheck4Updates
			// 
			this.bCheck4Updates.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.bCheck4Updates.Location = new System.Drawing.Point(291, 3);
			this.bCheck4Updates.Name = "bCheck4Updates";
			this.bCheck4Updates.Size = new System.Drawing.Size(74, 23);
			this.bCheck4Updates.TabIndex = 2;
			this.bCheck4Updates.Text = "Проверить";
			this.bCheck4Updates.UseVisualStyleBackColor = true;
			this.bCheck4Updates.Click += new System.EventHandler(this.bCheck4Updates_Click);
			// 
			// bAdditional
			// 
			this.bAdditional.Location = new System.Drawing.Point(3, 3);
			this.bAdditional.Name = "bAdditional";
			this.bAdditional.Size = new System.Drawing.Size(103, 23);
			this.bAdditional.TabIndex = 1;
			this.bAdditional.Text = "Дополнительно";
			this.bAdditional.UseVisualStyleBackColor = true;
			this.bAdditional.Visible = false;
			this.bAdditional.Click += new System.EventHandler(this.bAdditional_Click);
			// 
			// bUpdate
			// 
			this.bUpdate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.bUpdate.Location = new System.Drawing.Point(371, 3);
			this.bUpdate.Name = "bUpdate";
			this.bUpdate.Size = new System.Drawing.Size(76, 23);
			this.bUpdate.TabIndex = 0;
			this.bUpdate.Text = "Применить";
			this.bUpdate.UseVisualStyleBackColor = true;
			this.bUpdate.Click += new System.EventHandler(this.bUpdate_Click);
			// 
			// cmsAdditional
			// 
			this.cmsAdditional.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.tsmiServerVersion});
			this.cmsAdditional.Name = "cmsAdditional";
			this.cmsAdditional.Size = new System.Drawing.Size(221, 26);
			// 
			// tsmiServerVersion
			// 
			this.tsmiServerVersion.Name = "tsmiServerVersion";
			this.tsmiServerVersion.Size = new System.Drawing.Size(220, 22);
			this.tsmiServerVersion.Text = "Изменить версию сервера";
			this.tsmiServerVersion.Click += new System.EventHandler(this.tsmiServerVersion_Click);
			// 
			// updateDescription
			// 
			this.updateDescription.Dock = System.Windows.Forms.DockStyle.Fill;
			this.updateDescription.Location = new System.Drawing.Point(0, 0);
			this.updateDescription.Name = "updateDescription";
			this.updateDescription.Size = new System.Drawing.Size(450, 191);
			this.updateDescription.TabIndex = 0;
			// 
			// ucUpdate
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.updateDescription);
			this.Controls.Add(this.panel1);
			this.Name = "ucUpdate";
			this.Size = new System.Drawing.Size(450, 219);
			this.panel1.ResumeLayout(false);
			this.cmsAdditional.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
