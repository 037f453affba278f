/*
 * A DevExpress TextEdit set up for right-aligned numeric entry with a numeric mask, bindable by
 * SmartManager to decimal properties. Setting Value writes the decimal as text and remembers it as
 * the original. Reading Value parses Text back through Utils.GetDecimal, and IsChanged compares
 * the two. Enter acts as Tab, focus is highlighted in yellow, and Format or EditMask replace the
 * mask.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors.Mask;
using System.Reflection;
using ralraRex.Interfaces;

namespace ralraRex.Controls
{
	/// <summary>
	/// Zusammenfassung für SmartDecimal.
	/// </summary>
	[Obsolete("Use ralraRexTextEdit instead")]
	[ToolboxItem(false)]
	public class SmartDecimal : DevExpress.XtraEditors.TextEdit, ISmartControl
	{
		private string dataMember;
        // datamemberid not provided for this control.
		
	    decimal originalValue;
		
		/// <summary> 
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		private ENumFormat _format;
		
		public SmartDecimal()
		{
			this.EditValue = "0.00";
			this.Properties.Appearance.Options.UseTextOptions = true;
			this.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.Properties.Mask.MaskType = MaskType.Numeric;
			this.Text = "0";
			// Thousands groups with two fixed decimals; UseMaskAsDisplayFormat keeps the same
			// layout when the editor is not focused.
			this.Properties.Mask.EditMask = "### ###,##0.00";
			this.Properties.Mask.UseMaskAsDisplayFormat = true;
			this.Properties.Mask.MaskType = MaskType.Numeric;
			this.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			// Disabled editors, which is how ReadOnly is shown, draw their text in black.
			this.Properties.AppearanceDisabled.ForeColor = System.Drawing.Color.Black;
			this.Properties.AppearanceDisabled.Options.UseForeColor = true;
		}

		/// <summary> 
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
				
		public void Property2Value(object item,PropertyInfo prop)
		{
			object val = prop.GetValue(item,null);
	
			// Only decimal properties are read or written; other types leave the editor unchanged.
			if(prop.PropertyType == typeof(decimal))
				this.Value = (decimal)val;

		}

		public void Value2Property(object item,PropertyInfo prop)
		{
			if(prop.PropertyType == typeof(decimal))
				prop.SetValue(item,Value,null);
		}

		public decimal Value
		{
			get{
                // Re-parsed from Text on every read, so the result reflects what the user typed.
                return ralraRex.Interfaces.Utils.GetDecimal(this.Text);
            }
			set
			{
                this.originalValue = value;
                // Commas become dots, so 12.5m formatted as "12,5" under a comma-decimal culture
                // is written as "12.5".
                this.Text = value.ToString().Replace(",",".");
			}
		}

		public void Clear()
		{
			Value = 0;
		}
		
		[Browsable(true)]
		public string DataMember
		{
			get{return this.dataMember;}
			set{dataMember = value;}
		}

		public bool IsChanged
		{
			// decimal equality ignores trailing zeros, so 1.0 and 1.00 count as unchanged.
			get{ return (originalValue != Value);}
		}

		protected override void OnKeyDown(System.Windows.Forms.KeyEventArgs e)
		{
			// Enter first queues a Tab so focus moves on; the base handler still receives the key.
			if (e.KeyCode == Keys.Return)
				SendKeys.Send("{Tab}");
			base.OnKeyDown(e);
		}
		
		protected override void OnEnter(System.EventArgs e)
		{
			// Only editable fields are highlighted; OnLeave restores white under the same
			// condition.
			if (this.Enabled)
				this.BackColor = Color.Yellow;
			base.OnEnter(e);
		}

		protected override void OnLeave(System.EventArgs e)
		{
			if (this.Enabled)
				this.BackColor = Color.White;
			base.OnLeave(e);
		}
		
		/// <summary>
		/// Handlers are attached to TextChanged, so they also fire when Value is set from code.
		/// </summary>
		public event System.EventHandler ValueChanged
		{
			add    {this.TextChanged += value;    }
			remove {this.TextChanged -= value;    }
		}
		
		public ENumFormat Format
		{
			get{
				return _format;
			}
			set
			{
				_format = value;
				
				// Num0 drops the decimals and Num2 keeps two; other formats leave the mask as it
				// is.
				if (value == ENumFormat.Num0)
					Properties.Mask.EditMask = "### ### ###,##0";
				if (value == ENumFormat.Num2)
					Properties.Mask.EditMask = "### ### ###,##0.00";
			}
			
		}

		public  bool  ReadOnly
		{
			get{ return !Properties.Enabled;  }
			// Read-only means a disabled editor, which brings the black disabled text set in the
			// constructor.
			set{ Properties.Enabled=!value;}
		}

		public string EditMask
		{
			get{return this.Properties.Mask.EditMask;}
			set{this.Properties.Mask.EditMask = value;}
		}
	}
}
