namespace ralraRex.SupplierDataCheck.Ui
{
  partial class ConditionEditorForm
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose( bool disposing )
    {
      if( disposing && ( components != null ) )
      {
        components.Dispose();
      }
      base.Dispose( disposing );
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.ucButtonsPanel = new ralraRex.MetaData.Core.UCButtonsPanel();
      this.lblValue = new System.Windows.Forms.Label();
      this.valueEditorTemplate = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
      this.ucCompareType = new System.Windows.Forms.ComboBox();
      this.ucParameter = new ralraRex.CommonEx.Controls.MetaPluginDictionarySelectControl();
      this.lblCompareType = new System.Windows.Forms.Label();
      this.lblParameter = new System.Windows.Forms.Label();
      this.SuspendLayout();
      // 
      // ucButtonsPanel
      // 
      this.ucButtonsPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.ucButtonsPanel.Location = new System.Drawing.Point(12, 103);
      this.ucButtonsPanel.Name = "ucButtonsPanel";
      this.ucButtonsPanel.Size = new System.Drawing.Size(184, 31);
      this.ucButtonsPanel.TabIndex = 8;
      this.ucButtonsPanel.TextButton1 = "&Сохранить";
      this.ucButtonsPanel.TextButton2 = "&Отменить";
      // 
      // lblValue
      // 
      this.lblValue.AutoSize = true;
      this.lblValue.Location = new System.Drawing.Point(9, 68);
      this.lblValue.Name = "lblValue";
      this.lblValue.Size = new System.Drawing.Size(58, 13);
      this.lblValue.TabIndex = 4;
      this.lblValue.Text = "Значение:";
      // 
      // valueEditorTemplate
      // 
      this.valueEditorTemplate.DecimalPlaces = 2;
      this.valueEditorTemplate.DecimalSeparator = '.';
      this.valueEditorTemplate.Enabled = false;
      this.valueEditorTemplate.Location = new System.Drawing.Point(115, 65);
      this.valueEditorTemplate.MaxLength = 18;
      this.valueEditorTemplate.Name = "valueEditorTemplate";
      this.valueEditorTemplate.Positive = true;
      this.valueEditorTemplate.Size = new System.Drawing.Size(278, 20);
      this.valueEditorTemplate.TabIndex = 5;
      this.valueEditorTemplate.Text = "0.00";
      this.valueEditorTemplate.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.valueEditorTemplate.ThousandSeparator = ' ';
      this.valueEditorTemplate.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Normal;
      this.valueEditorTemplate.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
      // 
      // ucCompareType
      // 
      this.ucCompareType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.ucCompareType.Location = new System.Drawing.Point(115, 38);
      this.ucCompareType.Name = "ucCompareType";
      this.ucCompareType.Size = new System.Drawing.Size(278, 21);
      this.ucCompareType.TabIndex = 3;
      // 
      // ucParameter
      // 
      this.ucParameter.ClearTextOnValidatingIfValueIsEmpty = true;
      this.ucParameter.ELikeTextOption = ralraRex.MetaData.Core.ELikeTextOption.None;
      this.ucParameter.FocusAfterSelectEntity = true;
      this.ucParameter.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic);
      this.ucParameter.Location = new System.Drawing.Point(115, 12);
      this.ucParameter.Name = "ucParameter";
      this.ucParameter.PluginMnemocode = "PRICING_CONDITION_PARAM";
      this.ucParameter.SelectNextControlAfterSelectEntity = false;
      this.ucParameter.Size = new System.Drawing.Size(278, 20);
      this.ucParameter.TabIndex = 1;
      this.ucParameter.UseEnterToOpenPlugin = true;
      this.ucParameter.UseSpaceToOpenPlugin = true;
      // 
      // lblCompareType
      // 
      this.lblCompareType.AutoSize = true;
      this.lblCompareType.Location = new System.Drawing.Point(9, 41);
      this.lblCompareType.Name = "lblCompareType";
      this.lblCompareType.Size = new System.Drawing.Size(86, 13);
      this.lblCompareType.TabIndex = 2;
      this.lblCompareType.Text = "Вид сравнения:";
      // 
      // lblParameter
      // 
      this.lblParameter.AutoSize = true;
      this.lblParameter.Location = new System.Drawing.Point(9, 15);
      this.lblParameter.Name = "lblParameter";
      this.lblParameter.Size = new System.Drawing.Size(61, 13);
      this.lblParameter.TabIndex = 0;
      this.lblParameter.Text = "Параметр:";
      // 
      // ConditionEditorForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(404, 146);
      this.Controls.Add(this.lblValue);
      this.Controls.Add(this.valueEditorTemplate);
      this.Controls.Add(this.ucCompareType);
      this.Controls.Add(this.ucParameter);
      this.Controls.Add(this.lblCompareType);
      this.Controls.Add(this.lblParameter);
      this.Controls.Add(this.ucButtonsPanel);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
      this.KeyPreview = true;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "ConditionEditorForm";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Условие контроля данных";
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion

    private MetaData.Core.UCButtonsPanel ucButtonsPanel;
    private System.Windows.Forms.Label lblValue;
    private CommonEx.Controls.ralraRexNumericBox valueEditorTemplate;
    private System.Windows.Forms.ComboBox ucCompareType;
    private CommonEx.Controls.MetaPluginDictionarySelectControl ucParameter;
    private System.Windows.Forms.Label lblCompareType;
    private System.Windows.Forms.Label lblParameter;
  }
}
