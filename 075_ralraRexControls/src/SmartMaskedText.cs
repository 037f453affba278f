/*
 * Wraps a MaskedTextBox as a data-bound editor. Property2Value copies a property of an object into
 * the box and records the shown text as a baseline. Value2Property writes the text back,
 * converting it for long or decimal properties, and then resets the baseline. IsChanged compares
 * the current text with that baseline. Mask, ReadOnly and ValueChanged pass straight through to
 * the inner box.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.ComponentModel;
using System.Windows.Forms;

using ralraRex.Common;
using ralraRex.Interfaces;

namespace ralraRex.Controls
{
  /// <summary>
  /// Summary description for SmartMaskedText.
  /// </summary>
  [Obsolete("Use ralraRexTextEdit instead")]
  [ToolboxItem( false )]
  public class SmartMaskedText : System.Windows.Forms.UserControl, ISmartControl
  {
    private string dataMember;
    /// <summary>
    /// Baseline text that IsChanged compares against; set only by Property2Value and by the typed
    /// branches of Value2Property.
    /// </summary>
    private string originalValue;
    private System.Windows.Forms.MaskedTextBox maskedTextBox1;

    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components;

    public SmartMaskedText()
    {
      // This call is required by the Windows Form Designer.
      InitializeComponent();
    }

    public string Mask
    {
      get { return this.maskedTextBox1.Mask; }
      set { this.maskedTextBox1.Mask = value; }
    }

    [Browsable( true )]
    public String DataMember
    {
      get
      {
        return dataMember;
      }
      set
      {
        dataMember = value;
      }
    }
    public string Value
    {
      get { return maskedTextBox1.Text; }
      set { 
        this.maskedTextBox1.Text = value;
      }
    }
    public void Property2Value(object item, PropertyInfo prop)
    {
      object v = prop.GetValue(item, null);
      this.Value =(v == null) ? null : v.ToString(); 
      // The baseline is read back from the box rather than copied from v, so it holds exactly what
      // the box shows after the mask is applied.
      this.originalValue = this.Value;
    }
    public void Value2Property(object item, PropertyInfo prop)
    {
      // Only string, long and decimal properties are written; for any other type both the property
      // and the baseline are left untouched, so IsChanged keeps reporting the edit.
      if ( prop.PropertyType == typeof(string ) ) {
        prop.SetValue( item, this.Value, null );
        this.originalValue = this.Value;
      }
      else if ( prop.PropertyType == typeof(long ) ) {
        prop.SetValue( item, ralraRex.Interfaces.Utils.GetLong( this.Value ), null );
        this.originalValue = this.Value;
      }
      else if ( prop.PropertyType == typeof(decimal) ) {
        prop.SetValue( item, ralraRex.Interfaces.Utils.GetDecimal( this.Value), null );
        this.originalValue = this.Value;
      }
    }

    public bool IsChanged
    {
      get { 
        // String inequality compares by value, so typing the original text back makes this false
        // again.
        return this.originalValue != this.Value;
      }
    }
    /// <summary>
    /// Clear content
    /// </summary>
    public void Clear()
    {
      // The baseline is not reset here, so clearing text that was loaded non-empty makes IsChanged
      // true.
      this.maskedTextBox1.Text = "";
    }

    /// <summary>
    /// Gets or sets a value indicating whether the text is read-only.
    /// </summary>
    public bool ReadOnly
    {
      get
      {
        return this.maskedTextBox1.ReadOnly;
      }
      set
      {
        this.maskedTextBox1.ReadOnly = value;
      }
    }

    public event System.EventHandler ValueChanged
    {
      add
      {
        // Handlers attach to the inner box's event, so the sender they receive is the
        // MaskedTextBox, not this control.
        this.maskedTextBox1.TextChanged += value;
      }
      remove
      {
        this.maskedTextBox1.TextChanged -= value;
      }
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      if( disposing )
      {
        if (components != null) 
        {
          components.Dispose();
        }
      }
      base.Dispose( disposing );
    }

    #region Component Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.maskedTextBox1 = new System.Windows.Forms.MaskedTextBox();
      this.SuspendLayout();
      // 
      // maskedTextBox1
      // 
      this.maskedTextBox1.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )
        | System.Windows.Forms.AnchorStyles.Right ) ) );
      this.maskedTextBox1.Location = new System.Drawing.Point( 3, 3 );
      this.maskedTextBox1.Name = "maskedTextBox1";
      this.maskedTextBox1.Size = new System.Drawing.Size( 123, 20 );
      this.maskedTextBox1.TabIndex = 0;
      // 
      // SmartMaskedText
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add( this.maskedTextBox1 );
      this.Name = "SmartMaskedText";
      this.Size = new System.Drawing.Size( 130, 27 );
      this.ResumeLayout( false );
      this.PerformLayout();
    }
    #endregion
  }
}
