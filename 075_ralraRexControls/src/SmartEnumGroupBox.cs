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
  /// Group box showing one radio button per enum value.
  /// </summary>
  public class SmartEnumGroupBox : System.Windows.Forms.UserControl, ISmartControl
  {
    private System.Windows.Forms.GroupBox groupBox1;

    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components;

    public SmartEnumGroupBox()
    {
      // This call is required by the Windows Form Designer.
      InitializeComponent();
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
    /// Required method for Designer support - do not modify the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.groupBox1 = new System.Windows.Forms.GroupBox();
      this.SuspendLayout();
      // 
      // groupBox1
      // 
      this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.groupBox1.Location = new System.Drawing.Point(0, 0);
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.Size = new System.Drawing.Size(184, 128);
      this.groupBox1.TabIndex = 0;
      this.groupBox1.TabStop = false;
      // 
      // SmartEnumGroupBox
      // 
      this.Controls.Add(this.groupBox1);
      this.Name = "SmartEnumGroupBox";
      this.Size = new System.Drawing.Size(184, 128);
      this.ResumeLayout(false);

    }
    #endregion

    [Browsable(true)]
    public string Caption
    {
      get { return this.groupBox1.Text; }
      set { this.groupBox1.Text = value; }
    }

    private Type _enumType;
    public Type EnumType
    {
      get { return this._enumType; }
      // Assigning rebuilds the buttons. A null or non-enum type is ignored, and the previous type
      // and buttons stay in place.
      set { InitializeGroupBox( value ); }
    }

    public object Value
    {
      get { return GetCheckedButtonValue(); }
      set
      {
        FindButtonAndCheck( value );
      }
    }

    /// <summary>
    /// Clear content
    /// </summary>
    public void Clear()
    {
      foreach ( RadioButton btn in this.groupBox1.Controls )
      {
        btn.Checked = false;
      }
    }

    public bool IsChanged
    {
      get
      {
        return true;
      }
    }

    /// <summary>
    /// Read-only mode is not supported; always returns false.
    /// </summary>
    public bool ReadOnly
    {
      get
      {
        return false;
      }
      set
      {
        Boolean b = value;
        b.ToString(); //avoid warning
      }
    }

    private string _dataMember;
    [Browsable( true )]
    public String DataMember
    {
      get
      {
        return _dataMember;
      }
      set
      {
        _dataMember = value;
      }
    }

    public void Property2Value( object item, PropertyInfo prop )
    {
      object v = prop.GetValue( item, null );
      this.Value = ( v == null ) ? null : v;
    }

    public void Value2Property( object item, PropertyInfo prop )
    {
      // Only a property whose type is exactly EnumType is written. Other types, nullable enums
      // included, are skipped.
      if ( prop.PropertyType == this._enumType )
      {
        prop.SetValue( item, Value, null );
      }
    }

    #region private functions

    /// <summary>
    ///  Initialize group box with radio buttons that correspond to enum name 
    /// </summary>
    private void InitializeGroupBox( System.Type enumType )
    {
      if ( enumType != null && enumType.IsEnum )
      {
        this._enumType = enumType;

        string[] enum_items = Enum.GetNames( enumType );

        Point pt = new Point( 8, 20 );
        Size size = this.groupBox1.Size;
        // Buttons span the box minus an 8 px margin on each side and 4 px to spare: 184 - 20 = 164
        // px wide at the default size.
        size.Width -= ( pt.X * 2 + 4 );
        size.Height = 16;

        this.groupBox1.Controls.Clear();

        foreach ( string s in enum_items )
        {
          RadioButton rb = new RadioButton();
          rb.Text = s;
          rb.Size = size;
          rb.Location = pt;
          // Rows are 16 px tall with a 2 px gap, so the buttons sit at Y = 20, 38, 56 and so on.
          pt.Y += ( size.Height + 2 );
          this.groupBox1.Controls.Add( rb );
        }
      }
    }

    private object GetCheckedButtonValue()
    {
      if ( this._enumType == null )
      {
        return null;
      }

      object v = null;
      // Every child is cast to RadioButton, so the group box must hold nothing else.
      foreach ( RadioButton btn in this.groupBox1.Controls )
      {
        if ( btn.Checked )
        {
          // Button text is the enum name, so parsing it gives back the value. With no button
          // checked, the result is null.
          v = Enum.Parse( this._enumType, btn.Text );
          break;
        }
      }
      return v;
    }

    /// <summary>
    /// find the button whose text matches the value and check it
    /// </summary>
    /// <param name="value"></param>
    private void FindButtonAndCheck( object value )
    {
      // Null keeps the current selection. Use Clear to uncheck all buttons.
      if ( value == null )
      {
        return;
      }

      String str = value.ToString();
      foreach ( RadioButton btn in this.groupBox1.Controls )
      {
        // An enum value's ToString gives its name, so a value with no matching button checks
        // nothing and leaves the old selection.
        if ( btn.Text == str )
        {
          btn.Checked = true;
          break;
        }
      }
    }

    #endregion
  }
}
