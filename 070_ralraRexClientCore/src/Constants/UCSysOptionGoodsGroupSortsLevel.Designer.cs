namespace ralraRex.Client.Core.Constants
{
  partial class UCSysOptionGoodsGroupSortsLevel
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
      this.tabControl = new System.Windows.Forms.TabControl();
      this.tpGoods = new System.Windows.Forms.TabPage();
      this.tpReplacements = new System.Windows.Forms.TabPage();
      this.tpLots = new System.Windows.Forms.TabPage();
      this.tpRecs = new System.Windows.Forms.TabPage();
      this.tabControl.SuspendLayout();
      this.SuspendLayout();
      // 
      // tabControl
      // 
      this.tabControl.Controls.Add(this.tpGoods);
      this.tabControl.Controls.Add(this.tpReplacements);
      this.tabControl.Controls.Add(this.tpLots);
      this.tabControl.Controls.Add(this.tpRecs);
      this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tabControl.Location = new System.Drawing.Point(0, 0);
      this.tabControl.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
      this.tabControl.Name = "tabControl";
      this.tabControl.SelectedIndex = 0;
      this.tabControl.Size = new System.Drawing.Size(392, 341);
      this.tabControl.TabIndex = 0;
      // 
      // tpGoods
      // 
      this.tpGoods.Location = new System.Drawing.Point(4, 22);
      this.tpGoods.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
      this.tpGoods.Name = "tpGoods";
      this.tpGoods.Padding = new System.Windows.Forms.Padding(2, 2, 2, 2);
      this.tpGoods.Size = new System.Drawing.Size(384, 315);
      this.tpGoods.TabIndex = 0;
      this.tpGoods.Text = "Товары";
      this.tpGoods.UseVisualStyleBackColor = true;
      // 
      // tpReplacements
      // 
      this.tpReplacements.Location = new System.Drawing.Point(4, 22);
      this.tpReplacements.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
      this.tpReplacements.Name = "tpReplacements";
      this.tpReplacements.Padding = new System.Windows.Forms.Padding(2, 2, 2, 2);
      this.tpReplacements.Size = new System.Drawing.Size(384, 315);
      this.tpReplacements.TabIndex = 1;
      this.tpReplacements.Text = "Замены";
      this.tpReplacements.UseVisualStyleBackColor = true;
      // 
      // tpLots
      // 
      this.tpLots.Location = new System.Drawing.Point(4, 22);
      this.tpLots.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
      this.tpLots.Name = "tpLots";
      this.tpLots.Size = new System.Drawing.Size(384, 315);
      this.tpLots.TabIndex = 2;
      this.tpLots.Text = "Партии";
      this.tpLots.UseVisualStyleBackColor = true;
      // 
      // tpRecs
      // 
      this.tpRecs.Location = new System.Drawing.Point(4, 22);
      this.tpRecs.Name = "tpRecs";
      this.tpRecs.Padding = new System.Windows.Forms.Padding(3);
      this.tpRecs.Size = new System.Drawing.Size(384, 315);
      this.tpRecs.TabIndex = 3;
      this.tpRecs.Text = "Рекомендации";
      this.tpRecs.UseVisualStyleBackColor = true;
      // 
      // UCSysOptionGoodsGroupSortsLevel
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.tabControl);
      this.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
      this.Name = "UCSysOptionGoodsGroupSortsLevel";
      this.Size = new System.Drawing.Size(392, 341);
      this.tabControl.ResumeLayout(false);
      this.ResumeLayout(false);

    }

    #endregion

    private System.Windows.Forms.TabControl tabControl;
    private System.Windows.Forms.TabPage tpGoods;
    private System.Windows.Forms.TabPage tpReplacements;
    private System.Windows.Forms.TabPage tpLots;
    private System.Windows.Forms.TabPage tpRecs;
  }
}
