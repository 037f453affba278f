using ralraRex.ARMBusinessLogic;
namespace ralraRex.ARMCasherNew.Controls
{
    partial class BannerGoodsDay
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.labelPrice = new System.Windows.Forms.Label();
            this.labelSaledToDay = new System.Windows.Forms.Label();
            this.labelControlSaleNecessary = new DevExpress.XtraEditors.LabelControl();
            this.labelSaleNecessary = new System.Windows.Forms.Label();
            this.labelControlBonus = new DevExpress.XtraEditors.LabelControl();
            this.labelBonus = new System.Windows.Forms.Label();
            this.labelSaled = new DevExpress.XtraEditors.LabelControl();
            this.labelSlogan = new DevExpress.XtraEditors.LabelControl();
            this.labelName = new DevExpress.XtraEditors.LabelControl();
            this.SuspendLayout();
            // 
            // labelPrice
            // 
            this.labelPrice.AutoSize = true;
            this.labelPrice.BackColor = System.Drawing.Color.Transparent;
            this.labelPrice.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelPrice.ForeColor = System.Drawing.Color.White;
            this.labelPrice.Location = new System.Drawing.Point(43, 238);
            this.labelPrice.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelPrice.Name = "labelPrice";
            this.labelPrice.Size = new System.Drawing.Size(81, 23);
            this.labelPrice.TabIndex = 2;
            this.labelPrice.Text = "400 руб";
            this.labelPrice.Click += new System.EventHandler(this.BannerGoodsDay_Click);
            // 
            // labelSaledToDay
            // 
            this.labelSaledToDay.AutoSize = true;
            this.labelSaledToDay.BackColor = System.Drawing.Color.Transparent;
            this.labelSaledToDay.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelSaledToDay.ForeColor = System.Drawing.Color.White;
            this.labelSaledToDay.Location = new System.Drawing.Point(135, 313);
            this.labelSaledToDay.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelSaledToDay.Name = "labelSaledToDay";
            this.labelSaledToDay.Size = new System.Drawing.Size(56, 23);
            this.labelSaledToDay.TabIndex = 5;
            this.labelSaledToDay.Text = "2 шт.";
            this.labelSaledToDay.Click += new System.EventHandler(this.BannerGoodsDay_Click);
            // 
            // labelControlSaleNecessary
            // 
            this.labelControlSaleNecessary.Appearance.Font = new System.Drawing.Font("Arial", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelControlSaleNecessary.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(39)))), ((int)(((byte)(130)))));
            this.labelControlSaleNecessary.Appearance.Options.UseFont = true;
            this.labelControlSaleNecessary.Appearance.Options.UseForeColor = true;
            this.labelControlSaleNecessary.Appearance.Options.UseTextOptions = true;
            this.labelControlSaleNecessary.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.labelControlSaleNecessary.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.labelControlSaleNecessary.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.labelControlSaleNecessary.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControlSaleNecessary.Location = new System.Drawing.Point(249, 222);
            this.labelControlSaleNecessary.Margin = new System.Windows.Forms.Padding(4);
            this.labelControlSaleNecessary.Name = "labelControlSaleNecessary";
            this.labelControlSaleNecessary.Size = new System.Drawing.Size(152, 25);
            this.labelControlSaleNecessary.TabIndex = 7;
            this.labelControlSaleNecessary.Text = "Необходимо продать:";
            this.labelControlSaleNecessary.Click += new System.EventHandler(this.BannerGoodsDay_Click);
            // 
            // labelSaleNecessary
            // 
            this.labelSaleNecessary.BackColor = System.Drawing.Color.Transparent;
            this.labelSaleNecessary.Font = new System.Drawing.Font("Arial", 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelSaleNecessary.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(39)))), ((int)(((byte)(130)))));
            this.labelSaleNecessary.Location = new System.Drawing.Point(249, 251);
            this.labelSaleNecessary.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelSaleNecessary.Name = "labelSaleNecessary";
            this.labelSaleNecessary.Size = new System.Drawing.Size(152, 25);
            this.labelSaleNecessary.TabIndex = 8;
            this.labelSaleNecessary.Text = "5 штук";
            this.labelSaleNecessary.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelSaleNecessary.Click += new System.EventHandler(this.BannerGoodsDay_Click);
            // 
            // labelControlBonus
            // 
            this.labelControlBonus.Appearance.Font = new System.Drawing.Font("Arial", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelControlBonus.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(39)))), ((int)(((byte)(130)))));
            this.labelControlBonus.Appearance.Options.UseFont = true;
            this.labelControlBonus.Appearance.Options.UseForeColor = true;
            this.labelControlBonus.Appearance.Options.UseTextOptions = true;
            this.labelControlBonus.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.labelControlBonus.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.labelControlBonus.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControlBonus.Location = new System.Drawing.Point(249, 280);
            this.labelControlBonus.Margin = new System.Windows.Forms.Padding(4);
            this.labelControlBonus.Name = "labelControlBonus";
            this.labelControlBonus.Size = new System.Drawing.Size(152, 25);
            this.labelControlBonus.TabIndex = 9;
            this.labelControlBonus.Text = "Бонус за каждую:";
            this.labelControlBonus.Click += new System.EventHandler(this.BannerGoodsDay_Click);
            // 
            // labelBonus
            // 
            this.labelBonus.BackColor = System.Drawing.Color.Transparent;
            this.labelBonus.Font = new System.Drawing.Font("Arial", 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelBonus.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(39)))), ((int)(((byte)(130)))));
            this.labelBonus.Location = new System.Drawing.Point(252, 309);
            this.labelBonus.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelBonus.Name = "labelBonus";
            this.labelBonus.Size = new System.Drawing.Size(149, 25);
            this.labelBonus.TabIndex = 10;
            this.labelBonus.Text = "10 баллов";
            this.labelBonus.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelBonus.Click += new System.EventHandler(this.BannerGoodsDay_Click);
            // 
            // labelSaled
            // 
            this.labelSaled.Appearance.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelSaled.Appearance.ForeColor = System.Drawing.Color.White;
            this.labelSaled.Appearance.Options.UseFont = true;
            this.labelSaled.Appearance.Options.UseForeColor = true;
            this.labelSaled.Appearance.Options.UseTextOptions = true;
            this.labelSaled.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.labelSaled.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelSaled.Location = new System.Drawing.Point(47, 274);
            this.labelSaled.Margin = new System.Windows.Forms.Padding(4);
            this.labelSaled.Name = "labelSaled";
            this.labelSaled.Size = new System.Drawing.Size(88, 76);
            this.labelSaled.TabIndex = 11;
            this.labelSaled.Text = "Продано сегодня:";
            this.labelSaled.Click += new System.EventHandler(this.BannerGoodsDay_Click);
            // 
            // labelSlogan
            // 
            this.labelSlogan.Appearance.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelSlogan.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(39)))), ((int)(((byte)(130)))));
            this.labelSlogan.Appearance.Options.UseFont = true;
            this.labelSlogan.Appearance.Options.UseForeColor = true;
            this.labelSlogan.Appearance.Options.UseTextOptions = true;
            this.labelSlogan.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.labelSlogan.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.labelSlogan.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelSlogan.Location = new System.Drawing.Point(12, 37);
            this.labelSlogan.Margin = new System.Windows.Forms.Padding(4);
            this.labelSlogan.Name = "labelSlogan";
            this.labelSlogan.Size = new System.Drawing.Size(361, 101);
            this.labelSlogan.TabIndex = 12;
            this.labelSlogan.Text = "\r\n";
            this.labelSlogan.Click += new System.EventHandler(this.BannerGoodsDay_Click);
            // 
            // labelName
            // 
            this.labelName.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.labelName.Appearance.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelName.Appearance.ForeColor = System.Drawing.Color.White;
            this.labelName.Appearance.Options.UseBackColor = true;
            this.labelName.Appearance.Options.UseFont = true;
            this.labelName.Appearance.Options.UseForeColor = true;
            this.labelName.Appearance.Options.UseTextOptions = true;
            this.labelName.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.labelName.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelName.Location = new System.Drawing.Point(47, 145);
            this.labelName.Margin = new System.Windows.Forms.Padding(4);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(184, 89);
            this.labelName.TabIndex = 13;
            this.labelName.Click += new System.EventHandler(this.BannerGoodsDay_Click);
            // 
            // BannerGoodsDay
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = global::ralraRex.ARMCasherNew.Properties.Resources.BannerGoodsDay;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.Controls.Add(this.labelName);
            this.Controls.Add(this.labelSlogan);
            this.Controls.Add(this.labelSaled);
            this.Controls.Add(this.labelBonus);
            this.Controls.Add(this.labelControlBonus);
            this.Controls.Add(this.labelSaleNecessary);
            this.Controls.Add(this.labelControlSaleNecessary);
            this.Controls.Add(this.labelSaledToDay);
            this.Controls.Add(this.labelPrice);
            this.DoubleBuffered = true;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "BannerGoodsDay";
            this.Size = new System.Drawing.Size(405, 374);
            this.Click += new System.EventHandler(this.BannerGoodsDay_Click);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private System.Windows.Forms.Label labelPrice;
        private System.Windows.Forms.Label labelSaledToDay;
        private DevExpress.XtraEditors.LabelControl labelControlSaleNecessary;
        private System.Windows.Forms.Label labelSaleNecessary;
        private DevExpress.XtraEditors.LabelControl labelControlBonus;
        private System.Windows.Forms.Label labelBonus;
        private DevExpress.XtraEditors.LabelControl labelSaled;
        public BANNER_GOODS_DAY BANNER_GOODS_DAY { get; set; }
        private DevExpress.XtraEditors.LabelControl labelSlogan;
        private DevExpress.XtraEditors.LabelControl labelName;
    }
}
