/*
 * Shows a modal dialog that asks the cashier for a buyer's sex and age bracket, picked either with
 * the mouse or with function keys (F1 and F2 for sex, F5 to F8 for age). Each key press and each
 * radio button change runs CheckData, which closes the dialog with OK as soon as both groups have
 * a selection, so there is no confirm button. ShowForm creates and disposes the form, then reads
 * the Sex and Age properties, which map the checked buttons to enum values.
 */
using ralraRex.ARMBusinessLogic;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace ralraRex.ARMCasherNew.Forms {

  /// <summary>
  /// Окно получения информации о покупателе.
  /// </summary>
  public class FrmBuyerInfo : Form {

    /// <summary>
    /// Показать окно.
    /// </summary>
    /// <param name="parent">Родительское окно.</param>
    /// <returns>Пол и возраст покупателя.</returns>
    public static Tuple<CHEQUE_BUYER_INFO.BuyerSex, CHEQUE_BUYER_INFO.BuyerAge> ShowForm(IWin32Window parent) {
      using (var frm = new FrmBuyerInfo()) {
        if (frm.ShowDialog(parent) == DialogResult.OK) {
          // Value cannot fail here, because in this form DialogResult.OK is set only by CheckData,
          // and only after both Sex and Age are non-null.
          return new Tuple<CHEQUE_BUYER_INFO.BuyerSex, CHEQUE_BUYER_INFO.BuyerAge>(frm.Sex.Value, frm.Age.Value);
        }
      }
      // Any result other than OK returns null, so callers must check for null before using the
      // tuple.
      return null;
    }

    #region Generated Code

    /// <summary>
    /// Private constructor
    /// </summary>
    private FrmBuyerInfo() {
	    InitializeComponent();
	    this.TabIndex = 0;
      // Keeps the dialog above other windows while it waits for input.
      TopMost = true;
    }

    /// <summary>
    /// The designer sets KeyPreview to true, so the form sees these keys even when a radio button
    /// has focus.
    /// </summary>
    private void FrmBuyerInfo_KeyDown(object sender, KeyEventArgs e) {
      switch (e.KeyCode) {
        case Keys.F1:
          radioButtonWoman.Checked = true;
          break;
        case Keys.F2:
          radioButtonMen.Checked = true;
          break;
        case Keys.F5:
          radioButtonLessThan30.Checked = true;
          break;
        case Keys.F6:
          radioButtonBetween30And50.Checked = true;
          break;
        case Keys.F7:
          radioButtonBetween50And70.Checked = true;
          break;
        case Keys.F8:
          radioButtonMoreThan70.Checked = true;
          break;
      }
      // Setting Checked already raises CheckedChanged, but pressing the key of a button that is
      // already checked raises no event, so this call still completes the check.
      CheckData();
    }

    /// <summary>
    /// For example, pressing F1 and then F6 works like this: after F1, Sex is WOMAN and Age is
    /// null, so the dialog stays open; after F6, both are set and the dialog closes.
    /// </summary>
    private void CheckData() {
      if (Sex != null) {
        if (Age != null) {
          // On a modal form, assigning DialogResult hides the form and ends ShowDialog with this
          // value.
          DialogResult = DialogResult.OK;
        }
      }
    }

    /// <summary>
    /// Пол покупателя.
    /// </summary>
    public CHEQUE_BUYER_INFO.BuyerSex? Sex {
      get {
        if (radioButtonWoman.Checked) {
          return CHEQUE_BUYER_INFO.BuyerSex.WOMAN;
        }
        if (radioButtonMen.Checked) {
          return CHEQUE_BUYER_INFO.BuyerSex.MAN;
        }
        // Returns null until one of the two sex buttons is checked.
        return null;
      }
    }

    /// <summary>
    /// Возраст покупателя.
    /// </summary>
    public CHEQUE_BUYER_INFO.BuyerAge? Age {
      get {
        if (radioButtonLessThan30.Checked) {
          return CHEQUE_BUYER_INFO.BuyerAge.LESS_THAN_30;
        }
        if (radioButtonBetween30And50.Checked) {
          return CHEQUE_BUYER_INFO.BuyerAge.BETWEEN_30_AND_50;
        }
        if (radioButtonBetween50And70.Checked) {
          return CHEQUE_BUYER_INFO.BuyerAge.BETWEEN_50_AND_70;
        }
        if (radioButtonMoreThan70.Checked) {
          return CHEQUE_BUYER_INFO.BuyerAge.MORE_THAN_70;
        }
        return null;
      }
    }

    /// <summary>
    /// Runs on both checking and unchecking; the unchecked side of a pair simply fails the test in
    /// CheckData.
    /// </summary>
    private void radioButtonWoman_CheckedChanged(object sender, EventArgs e) {
      CheckData();
    }

    private void radioButtonMen_CheckedChanged(object sender, EventArgs e) {
      CheckData();
    }

    private void radioButtonLessThan30_CheckedChanged(object sender, EventArgs e) {
      CheckData();
    }

    private void radioButtonBetween30And50_CheckedChanged(object sender, EventArgs e) {
      CheckData();
    }

    private void radioButtonBetween50And70_CheckedChanged(object sender, EventArgs e) {
      CheckData();
    }

    private void radioButtonMoreThan70_CheckedChanged(object sender, EventArgs e) {
      CheckData();
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing) {
      if (disposing && components != null) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }


    #region Windows Form Designer generated code
    /// <summary>
    /// This method is required for Windows Forms designer support.
    /// Do not change the method contents inside the source code editor. The Forms designer might
    /// not be able to load this method if it was changed manually.
    /// </summary>
    private void InitializeComponent() {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmBuyerInfo));
      this.groupBoxSex = new System.Windows.Forms.GroupBox();
      this.radioButtonMen = new System.Windows.Forms.RadioButton();
      this.radioButtonWoman = new System.Windows.Forms.RadioButton();
      this.labelInfo = new System.Windows.Forms.Label();
      this.groupBox1 = new System.Windows.Forms.GroupBox();
      this.radioButtonMoreThan70 = new System.Windows.Forms.RadioButton();
      this.radioButtonBetween50And70 = new System.Windows.Forms.RadioButton();
      this.radioButtonBetween30And50 = new System.Windows.Forms.RadioButton();
      this.radioButtonLessThan30 = new System.Windows.Forms.RadioButton();
      this.groupBoxSex.SuspendLayout();
      this.groupBox1.SuspendLayout();
      this.SuspendLayout();
      // 
      // groupBoxSex
      // 
      this.groupBoxSex.Controls.Add(this.radioButtonMen);
      this.groupBoxSex.Controls.Add(this.radioButtonWoman);
      this.groupBoxSex.Dock = System.Windows.Forms.DockStyle.Top;
      this.groupBoxSex.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
      this.groupBoxSex.Location = new System.Drawing.Point(5, 108);
      this.groupBoxSex.Name = "groupBoxSex";
      this.groupBoxSex.Size = new System.Drawing.Size(573, 59);
      this.groupBoxSex.TabIndex = 0;
      this.groupBoxSex.TabStop = false;
      this.groupBoxSex.Text = "ПОЛ";
      // 
      // radioButtonMen
      // 
      this.radioButtonMen.AutoSize = true;
      this.radioButtonMen.Location = new System.Drawing.Point(155, 26);
      this.radioButtonMen.Name = "radioButtonMen";
      this.radioButtonMen.Size = new System.Drawing.Size(132, 23);
      this.radioButtonMen.TabIndex = 0;
      this.radioButtonMen.Text = "Мужчина (F2)";
      this.radioButtonMen.UseVisualStyleBackColor = true;
      this.radioButtonMen.CheckedChanged += new System.EventHandler(this.radioButtonMen_CheckedChanged);
      // 
      // radioButtonWoman
      // 
      this.radioButtonWoman.AutoSize = true;
      this.radioButtonWoman.Location = new System.Drawing.Point(12, 25);
      this.radioButtonWoman.Name = "radioButtonWoman";
      this.radioButtonWoman.Size = new System.Drawing.Size(136, 23);
      this.radioButtonWoman.TabIndex = 0;
      this.radioButtonWoman.Text = "Женщина (F1)";
      this.radioButtonWoman.UseVisualStyleBackColor = true;
      this.radioButtonWoman.CheckedChanged += new System.EventHandler(this.radioButtonWoman_CheckedChanged);
      // 
      // labelInfo
      // 
      this.labelInfo.BackColor = System.Drawing.SystemColors.Info;
      this.labelInfo.Dock = System.Windows.Forms.DockStyle.Top;
      this.labelInfo.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
      this.labelInfo.Location = new System.Drawing.Point(5, 5);
      this.labelInfo.Margin = new System.Windows.Forms.Padding(5);
      this.labelInfo.Name = "labelInfo";
      this.labelInfo.Padding = new System.Windows.Forms.Padding(5);
      this.labelInfo.Size = new System.Drawing.Size(573, 103);
      this.labelInfo.TabIndex = 1;
      this.labelInfo.Text = resources.GetString("labelInfo.Text");
      // 
      // groupBox1
      // 
      this.groupBox1.Controls.Add(this.radioButtonMoreThan70);
      this.groupBox1.Controls.Add(this.radioButtonBetween50And70);
      this.groupBox1.Controls.Add(this.radioButtonBetween30And50);
      this.groupBox1.Controls.Add(this.radioButtonLessThan30);
      this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
      this.groupBox1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
      this.groupBox1.Location = new System.Drawing.Point(5, 167);
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.Size = new System.Drawing.Size(573, 65);
      this.groupBox1.TabIndex = 0;
      this.groupBox1.TabStop = false;
      this.groupBox1.Text = "ВОЗРАСТ";
      // 
      // radioButtonMoreThan70
      // 
      this.radioButtonMoreThan70.AutoSize = true;
      this.radioButtonMoreThan70.Location = new System.Drawing.Point(429, 25);
      this.radioButtonMoreThan70.Name = "radioButtonMoreThan70";
      this.radioButtonMoreThan70.Size = new System.Drawing.Size(141, 23);
      this.radioButtonMoreThan70.TabIndex = 0;
      this.radioButtonMoreThan70.Text = "Свыше 70 (F8)";
      this.radioButtonMoreThan70.UseVisualStyleBackColor = true;
      this.radioButtonMoreThan70.CheckedChanged += new System.EventHandler(this.radioButtonMoreThan70_CheckedChanged);
      // 
      // radioButtonBetween50And70
      // 
      this.radioButtonBetween50And70.AutoSize = true;
      this.radioButtonBetween50And70.Location = new System.Drawing.Point(275, 25);
      this.radioButtonBetween50And70.Name = "radioButtonBetween50And70";
      this.radioButtonBetween50And70.Size = new System.Drawing.Size(148, 23);
      this.radioButtonBetween50And70.TabIndex = 0;
      this.radioButtonBetween50And70.Text = "От 50 до 70 (F7)";
      this.radioButtonBetween50And70.UseVisualStyleBackColor = true;
      this.radioButtonBetween50And70.CheckedChanged += new System.EventHandler(this.radioButtonBetween50And70_CheckedChanged);
      // 
      // radioButtonBetween30And50
      // 
      this.radioButtonBetween30And50.AutoSize = true;
      this.radioButtonBetween30And50.Location = new System.Drawing.Point(121, 25);
      this.radioButtonBetween30And50.Name = "radioButtonBetween30And50";
      this.radioButtonBetween30And50.Size = new System.Drawing.Size(148, 23);
      this.radioButtonBetween30And50.TabIndex = 0;
      this.radioButtonBetween30And50.Text = "От 30 до 50 (F6)";
      this.radioButtonBetween30And50.UseVisualStyleBackColor = true;
      this.radioButtonBetween30And50.CheckedChanged += new System.EventHandler(this.radioButtonBetween30And50_CheckedChanged);
      // 
      // radioButtonLessThan30
      // 
      this.radioButtonLessThan30.AutoSize = true;
      this.radioButtonLessThan30.Location = new System.Drawing.Point(12, 25);
      this.radioButtonLessThan30.Name = "radioButtonLessThan30";
      this.radioButtonLessThan30.Size = new System.Drawing.Size(103, 23);
      this.radioButtonLessThan30.TabIndex = 0;
      this.radioButtonLessThan30.Text = "До 30 (F5)";
      this.radioButtonLessThan30.UseVisualStyleBackColor = true;
      this.radioButtonLessThan30.CheckedChanged += new System.EventHandler(this.radioButtonLessThan30_CheckedChanged);
      // 
      // FrmBuyerInfo
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(583, 236);
      this.ControlBox = false;
      this.Controls.Add(this.groupBox1);
      this.Controls.Add(this.groupBoxSex);
      this.Controls.Add(this.labelInfo);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.KeyPreview = true;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "FrmBuyerInfo";
      this.Padding = new System.Windows.Forms.Padding(5);
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Портрет покупателя";
      this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FrmBuyerInfo_KeyDown);
      this.groupBoxSex.ResumeLayout(false);
      this.groupBoxSex.PerformLayout();
      this.groupBox1.ResumeLayout(false);
      this.groupBox1.PerformLayout();
      this.ResumeLayout(false);

    }

    private IContainer components;
    private GroupBox groupBoxSex;
    private Label labelInfo;
    private RadioButton radioButtonMen;
    private RadioButton radioButtonWoman;
    /// <summary>
    /// Holds the four age buttons, so they are mutually exclusive apart from the sex pair.
    /// </summary>
    private GroupBox groupBox1;
    private RadioButton radioButtonMoreThan70;
    private RadioButton radioButtonBetween50And70;
    private RadioButton radioButtonBetween30And50;
    private RadioButton radioButtonLessThan30;
    #endregion
    #endregion
  }
}
