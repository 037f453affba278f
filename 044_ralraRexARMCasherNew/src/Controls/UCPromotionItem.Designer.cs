using System.Windows.Forms;

namespace ralraRex.ARMCasherNew.Controls
{
    partial class UCPromotionItem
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
            this.panelBonusMain = new System.Windows.Forms.Panel();
            this.panelBonusChild = new System.Windows.Forms.Panel();
            this.labelControlBonus = new DevExpress.XtraEditors.LabelControl();
            this.panelGoods = new System.Windows.Forms.Panel();
            this.labelControlName = new DevExpress.XtraEditors.LabelControl();
            this.labelControlPrice = new DevExpress.XtraEditors.LabelControl();
            this.panelBonusMain.SuspendLayout();
            this.panelBonusChild.SuspendLayout();
            this.panelGoods.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelBonusMain
            // 
            this.panelBonusMain.BackColor = System.Drawing.Color.Transparent;
            this.panelBonusMain.Controls.Add(this.panelBonusChild);
            this.panelBonusMain.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelBonusMain.Location = new System.Drawing.Point(0, 75);
            this.panelBonusMain.Name = "panelBonusMain";
            this.panelBonusMain.Size = new System.Drawing.Size(172, 47);
            this.panelBonusMain.TabIndex = 14;
            this.panelBonusMain.Click += new System.EventHandler(this.Banner_Click);
            this.panelBonusMain.MouseEnter += new System.EventHandler(this.panelBonusMain_MouseEnter);
            this.panelBonusMain.MouseLeave += new System.EventHandler(this.panelBonusMain_MouseLeave);
            // 
            // panelBonusChild
            // 
            this.panelBonusChild.BackgroundImage = ralraRex.ARMCasherNew.Properties.Resources.BannerPromotionBonus;
            this.panelBonusChild.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.panelBonusChild.Controls.Add(this.labelControlBonus);
            this.panelBonusChild.Location = new System.Drawing.Point(3, 0);
            this.panelBonusChild.Name = "panelBonusChild";
            this.panelBonusChild.Size = new System.Drawing.Size(166, 36);
            this.panelBonusChild.TabIndex = 0;
            this.panelBonusChild.Click += new System.EventHandler(this.Banner_Click);
            this.panelBonusChild.MouseEnter += new System.EventHandler(this.panelBonusChild_MouseEnter);
            this.panelBonusChild.MouseLeave += new System.EventHandler(this.panelBonusChild_MouseLeave);
            // 
            // labelControlBonus
            // 
            this.labelControlBonus.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.labelControlBonus.Appearance.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelControlBonus.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(40)))), ((int)(((byte)(130)))));
            this.labelControlBonus.Appearance.Options.UseBackColor = true;
            this.labelControlBonus.Appearance.Options.UseFont = true;
            this.labelControlBonus.Appearance.Options.UseForeColor = true;
            this.labelControlBonus.Appearance.Options.UseTextOptions = true;
            this.labelControlBonus.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.labelControlBonus.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.labelControlBonus.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.labelControlBonus.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControlBonus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelControlBonus.Location = new System.Drawing.Point(0, 0);
            this.labelControlBonus.Name = "labelControlBonus";
            this.labelControlBonus.Size = new System.Drawing.Size(166, 36);
            this.labelControlBonus.TabIndex = 15;
            this.labelControlBonus.Click += new System.EventHandler(this.Banner_Click);
            this.labelControlBonus.MouseEnter += new System.EventHandler(this.labelControlBonus_MouseEnter);
            this.labelControlBonus.MouseLeave += new System.EventHandler(this.labelControlBonus_MouseLeave);
            // 
            // panelGoods
            // 
            this.panelGoods.BackColor = System.Drawing.Color.Transparent;
            this.panelGoods.Controls.Add(this.labelControlName);
            this.panelGoods.Controls.Add(this.labelControlPrice);
            this.panelGoods.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelGoods.Location = new System.Drawing.Point(0, 0);
            this.panelGoods.Name = "panelGoods";
            this.panelGoods.Size = new System.Drawing.Size(172, 75);
            this.panelGoods.TabIndex = 15;
            // 
            // labelControlName
            // 
            this.labelControlName.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.labelControlName.Appearance.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelControlName.Appearance.ForeColor = System.Drawing.Color.White;
            this.labelControlName.Appearance.Options.UseBackColor = true;
            this.labelControlName.Appearance.Options.UseFont = true;
            this.labelControlName.Appearance.Options.UseForeColor = true;
            this.labelControlName.Appearance.Options.UseTextOptions = true;
            this.labelControlName.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.labelControlName.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.labelControlName.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.labelControlName.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControlName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelControlName.Location = new System.Drawing.Point(0, 0);
            this.labelControlName.Name = "labelControlName";
            this.labelControlName.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.labelControlName.Size = new System.Drawing.Size(172, 49);
            this.labelControlName.TabIndex = 15;
            this.labelControlName.Click += new System.EventHandler(this.Banner_Click);
            this.labelControlName.MouseEnter += new System.EventHandler(this.labelControlName_MouseEnter);
            this.labelControlName.MouseLeave += new System.EventHandler(this.labelControlName_MouseLeave);
            // 
            // labelControlPrice
            // 
            this.labelControlPrice.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.labelControlPrice.Appearance.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelControlPrice.Appearance.ForeColor = System.Drawing.Color.White;
            this.labelControlPrice.Appearance.Options.UseBackColor = true;
            this.labelControlPrice.Appearance.Options.UseFont = true;
            this.labelControlPrice.Appearance.Options.UseForeColor = true;
            this.labelControlPrice.Appearance.Options.UseTextOptions = true;
            this.labelControlPrice.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.labelControlPrice.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.labelControlPrice.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.labelControlPrice.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControlPrice.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.labelControlPrice.Location = new System.Drawing.Point(0, 49);
            this.labelControlPrice.Name = "labelControlPrice";
            this.labelControlPrice.Size = new System.Drawing.Size(172, 26);
            this.labelControlPrice.TabIndex = 14;
            this.labelControlPrice.Click += new System.EventHandler(this.Banner_Click);
            this.labelControlPrice.MouseEnter += new System.EventHandler(this.labelControlPrice_MouseEnter);
            this.labelControlPrice.MouseLeave += new System.EventHandler(this.labelControlPrice_MouseLeave);
            // 
            // UCPromotionItem
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = ralraRex.ARMCasherNew.Properties.Resources.BannerPromotionBlue;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.Controls.Add(this.panelGoods);
            this.Controls.Add(this.panelBonusMain);
            this.DoubleBuffered = true;
            this.Margin = new System.Windows.Forms.Padding(2, 0, 2, 2);
            this.Name = "UCPromotionItem";
            this.Size = new System.Drawing.Size(172, 122);
            this.panelBonusMain.ResumeLayout(false);
            this.panelBonusChild.ResumeLayout(false);
            this.panelGoods.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        private Panel panelBonusMain;
        private Panel panelBonusChild;
        private DevExpress.XtraEditors.LabelControl labelControlBonus;
        private Panel panelGoods;
        private DevExpress.XtraEditors.LabelControl labelControlName;
        private DevExpress.XtraEditors.LabelControl labelControlPrice;
    }
}
