/*
 * A print-setup dialog: a choice of ordinary or thermal printer, a label-size combo box and
 * vertical and horizontal gap spinners, all created and laid out when the form is constructed.
 */
using System.Windows.Forms;
using System.Drawing;

namespace ralraRex.InternalBarcoding.PrintMaster
{
  public class FrmSelectPrinterType : Form
  {
    private System.ComponentModel.IContainer components;
    private GroupBox gpbPrinterType;
    /// <summary>
    /// Checked in InitializeComponent, so thermal is the initial printer type.
    /// </summary>
    private RadioButton rbtnThermoPrinter;
    private RadioButton rbtnCommonPrinter;
    private GroupBox gpbPageSetup;
    private System.Windows.Forms.Label lblLabelSize;
    private ComboBox cmbLabelSize;
    private GroupBox gpbLabelGap;
    private System.Windows.Forms.Label lblHorizGap;
    /// <summary>
    /// No Minimum, Maximum or DecimalPlaces are set, so both gap spinners keep the NumericUpDown
    /// defaults of whole numbers 0 to 100.
    /// </summary>
    private NumericUpDown numHorizGap;
    private System.Windows.Forms.Label lblVerticalGap;
    private NumericUpDown numVerticalGap;
    private Button btnOk;
    private Button btnCancel;

    public FrmSelectPrinterType()
    {
      InitializeComponent();
    }

    protected override void Dispose( bool disposing )
    {
      // InitializeComponent never assigns components, so this check skips the call while it stays
      // null.
      if( disposing && ( components != null ) )
      {
        components.Dispose();
      }
      base.Dispose( disposing );
    }

    #region Windows 窗体设计器生成的代码

    /// <summary>
    /// 设计器支持所需的方法 - 不要
    /// 使用代码编辑器修改此方法的内容。
    /// </summary>
    private void InitializeComponent()
    {
      this.gpbPrinterType = new System.Windows.Forms.GroupBox();
      this.rbtnThermoPrinter = new System.Windows.Forms.RadioButton();
      this.rbtnCommonPrinter = new System.Windows.Forms.RadioButton();
      this.gpbPageSetup = new System.Windows.Forms.GroupBox();
      this.lblLabelSize = new System.Windows.Forms.Label();
      this.cmbLabelSize = new System.Windows.Forms.ComboBox();
      this.numVerticalGap = new System.Windows.Forms.NumericUpDown();
      this.gpbLabelGap = new System.Windows.Forms.GroupBox();
      this.lblVerticalGap = new System.Windows.Forms.Label();
      this.numHorizGap = new System.Windows.Forms.NumericUpDown();
      this.lblHorizGap = new System.Windows.Forms.Label();
      this.btnOk = new System.Windows.Forms.Button();
      this.btnCancel = new System.Windows.Forms.Button();
      this.gpbPrinterType.SuspendLayout();
      this.gpbPageSetup.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.numVerticalGap)).BeginInit();
      this.gpbLabelGap.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.numHorizGap)).BeginInit();
      this.SuspendLayout();
      // 
      // gpbPrinterType
      // 
      this.gpbPrinterType.Controls.Add(this.rbtnThermoPrinter);
      this.gpbPrinterType.Controls.Add(this.rbtnCommonPrinter);
      this.gpbPrinterType.Location = new System.Drawing.Point(4, 0);
      this.gpbPrinterType.Name = "gpbPrinterType";
      this.gpbPrinterType.Size = new System.Drawing.Size(149, 70);
      this.gpbPrinterType.TabIndex = 0;
      this.gpbPrinterType.TabStop = false;
      this.gpbPrinterType.Text = "Тип принтера";
      // 
      // rbtnThermoPrinter
      // 
      this.rbtnThermoPrinter.AutoSize = true;
      this.rbtnThermoPrinter.Checked = true;
      this.rbtnThermoPrinter.Location = new System.Drawing.Point(9, 43);
      this.rbtnThermoPrinter.Name = "rbtnThermoPrinter";
      this.rbtnThermoPrinter.Size = new System.Drawing.Size(102, 17);
      this.rbtnThermoPrinter.TabIndex = 0;
      this.rbtnThermoPrinter.TabStop = true;
      this.rbtnThermoPrinter.Text = "Термо принтер";
      this.rbtnThermoPrinter.UseVisualStyleBackColor = true;
      // 
      // rbtnCommonPrinter
      // 
      this.rbtnCommonPrinter.AutoSize = true;
      this.rbtnCommonPrinter.Location = new System.Drawing.Point(9, 20);
      this.rbtnCommonPrinter.Name = "rbtnCommonPrinter";
      this.rbtnCommonPrinter.Size = new System.Drawing.Size(116, 17);
      this.rbtnCommonPrinter.TabIndex = 0;
      this.rbtnCommonPrinter.Text = "Обычный принтер";
      this.rbtnCommonPrinter.UseVisualStyleBackColor = true;
      // 
      // gpbPageSetup
      // 
      this.gpbPageSetup.Controls.Add(this.gpbLabelGap);
      this.gpbPageSetup.Controls.Add(this.lblLabelSize);
      this.gpbPageSetup.Controls.Add(this.cmbLabelSize);
      this.gpbPageSetup.Location = new System.Drawing.Point(4, 76);
      this.gpbPageSetup.Name = "gpbPageSetup";
      this.gpbPageSetup.Size = new System.Drawing.Size(559, 181);
      this.gpbPageSetup.TabIndex = 1;
      this.gpbPageSetup.TabStop = false;
      this.gpbPageSetup.Text = "Параметры страницы";
      // 
      // lblLabelSize
      // 
      this.lblLabelSize.AutoSize = true;
      this.lblLabelSize.Location = new System.Drawing.Point(9, 20);
      this.lblLabelSize.Name = "lblLabelSize";
      this.lblLabelSize.Size = new System.Drawing.Size(98, 13);
      this.lblLabelSize.TabIndex = 1;
      this.lblLabelSize.Text = "Размер этикетки:";
      // 
      // cmbLabelSize
      // 
      this.cmbLabelSize.FormattingEnabled = true;
      this.cmbLabelSize.Location = new System.Drawing.Point(12, 36);
      this.cmbLabelSize.Name = "cmbLabelSize";
      this.cmbLabelSize.Size = new System.Drawing.Size(160, 21);
      this.cmbLabelSize.TabIndex = 0;
      // 
      // numVerticalGap
      // 
      this.numVerticalGap.Location = new System.Drawing.Point(10, 36);
      this.numVerticalGap.Name = "numVerticalGap";
      this.numVerticalGap.Size = new System.Drawing.Size(120, 20);
      this.numVerticalGap.TabIndex = 2;
      this.numVerticalGap.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      // 
      // gpbLabelGap
      // 
      this.gpbLabelGap.Controls.Add(this.lblHorizGap);
      this.gpbLabelGap.Controls.Add(this.numHorizGap);
      this.gpbLabelGap.Controls.Add(this.lblVerticalGap);
      this.gpbLabelGap.Controls.Add(this.numVerticalGap);
      this.gpbLabelGap.Location = new System.Drawing.Point(12, 63);
      this.gpbLabelGap.Name = "gpbLabelGap";
      this.gpbLabelGap.Size = new System.Drawing.Size(160, 107);
      this.gpbLabelGap.TabIndex = 3;
      this.gpbLabelGap.TabStop = false;
      this.gpbLabelGap.Text = "Зазоры между этикетками";
      // 
      // lblVerticalGap
      // 
      this.lblVerticalGap.AutoSize = true;
      this.lblVerticalGap.Location = new System.Drawing.Point(7, 20);
      this.lblVerticalGap.Name = "lblVerticalGap";
      this.lblVerticalGap.Size = new System.Drawing.Size(117, 13);
      this.lblVerticalGap.TabIndex = 3;
      this.lblVerticalGap.Text = "Вертикальный зазор:";
      // 
      // numHorizGap
      // 
      this.numHorizGap.Location = new System.Drawing.Point(10, 75);
      this.numHorizGap.Name = "numHorizGap";
      this.numHorizGap.Size = new System.Drawing.Size(120, 20);
      this.numHorizGap.TabIndex = 2;
      this.numHorizGap.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      // 
      // lblHorizGap
      // 
      this.lblHorizGap.AutoSize = true;
      this.lblHorizGap.Location = new System.Drawing.Point(7, 59);
      this.lblHorizGap.Name = "lblHorizGap";
      this.lblHorizGap.Size = new System.Drawing.Size(128, 13);
      this.lblHorizGap.TabIndex = 3;
      this.lblHorizGap.Text = "Горизонтальный зазор:";
      // 
      // btnOk
      // 
      this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.btnOk.Location = new System.Drawing.Point(407, 263);
      this.btnOk.Name = "btnOk";
      this.btnOk.Size = new System.Drawing.Size(75, 23);
      this.btnOk.TabIndex = 2;
      this.btnOk.Text = "ОК";
      this.btnOk.UseVisualStyleBackColor = true;
      // 
      // btnCancel
      // 
      this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.btnCancel.Location = new System.Drawing.Point(488, 263);
      this.btnCancel.Name = "btnCancel";
      this.btnCancel.Size = new System.Drawing.Size(75, 23);
      this.btnCancel.TabIndex = 2;
      this.btnCancel.Text = "Отмена";
      this.btnCancel.UseVisualStyleBackColor = true;
      // 
      // FrmSelectPrinterType
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(568, 292);
      this.Controls.Add(this.btnCancel);
      this.Controls.Add(this.btnOk);
      this.Controls.Add(this.gpbPageSetup);
      this.Controls.Add(this.gpbPrinterType);
      this.Name = "FrmSelectPrinterType";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "Настройка печати";
      this.gpbPrinterType.ResumeLayout(false);
      this.gpbPrinterType.PerformLayout();
      this.gpbPageSetup.ResumeLayout(false);
      this.gpbPageSetup.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.numVerticalGap)).EndInit();
      this.gpbLabelGap.ResumeLayout(false);
      this.gpbLabelGap.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.numHorizGap)).EndInit();
      this.ResumeLayout(false);

    }

    #endregion
  }
}
