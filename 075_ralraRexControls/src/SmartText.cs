/*
 * Wraps a single-line DevExpress TextEdit, exposing its text, mask, repository settings, font,
 * border and back colour through this control. The text binds to string, long or decimal
 * properties, with a baseline that IsChanged compares against. After validation the editor is
 * coloured white or red according to the check chosen by FIELD. Key presses are either handed to
 * SmartKeyDown subscribers or turn Return into Tab, and ValueChanged and KeyPress subscribe
 * straight to the editor's own events.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;

using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using ralraRex.Interfaces;
namespace ralraRex.Controls
{
    [System.Obsolete("Use ralraRexTextEdit instead")]
	[ToolboxItem(false)]
	public class SmartText : UserControl, ISmartControl
	{
		private string dataMember;
		private TextEdit textBox1;
		private System.Windows.Forms.ErrorProvider error;
        /// <summary>
        /// Null until the first Property2Value or successful Value2Property.
        /// </summary>
        private string originalValue;

        private System.ComponentModel.Container components = null;
        
        public SmartText()
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();

			textBox1.Leave += new EventHandler(ralraRexTextEdit_Leave);
			textBox1.Enter += new EventHandler(ralraRexTextEdit_Enter);
			// Lays out the editor once before any Resize event, as in the memo control.
			SmartText_Resize(null, null);
			
			//change the disabled editor'color
			textBox1.Properties.AppearanceDisabled.ForeColor = Color.Black;
			textBox1.Properties.AppearanceDisabled.Options.UseForeColor = true;
		}

		/// <summary> 
		/// Clean up any resources being used.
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

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.textBox1 = new DevExpress.XtraEditors.TextEdit();
            this.error = new System.Windows.Forms.ErrorProvider();
            ((System.ComponentModel.ISupportInitialize)(this.textBox1.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // textBox1
            // 
            this.textBox1.EditValue = "textBox1";
            this.textBox1.Location = new System.Drawing.Point(4, 4);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(75, 22);
            this.textBox1.TabIndex = 0;
            this.textBox1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox1_KeyDown);
            this.textBox1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox1_KeyPress);
            this.textBox1.Validated += new System.EventHandler(this.textBox1_Validated);
            // 
            // error
            // 
            this.error.ContainerControl = this;
            // 
            // SmartText
            // 
            this.Controls.Add(this.textBox1);
            this.Name = "SmartText";
            this.Size = new System.Drawing.Size(124, 32);
            this.Resize += new System.EventHandler(this.SmartText_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.textBox1.Properties)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The control's height is snapped to the editor's; the resulting second Resize finds them
		/// equal and stops.
		/// </summary>
		private void SmartText_Resize(object sender, System.EventArgs e)
		{
			textBox1.Top = 0;
			textBox1.Left = 0;
			textBox1.Width = Width;

			if (textBox1.Height != this.Height)
			{
				Height = textBox1.Height;
			}
		}

		#region ISmartBinding
		public void Property2Value(object item, PropertyInfo prop)
		{
			object val = prop.GetValue(item, null);

            Value = (val == null) ? null : val.ToString();
			originalValue = Value;
		}

		/// <summary>
		/// Writes string, long (through Utils.GetLong) or decimal (through Utils.GetDecimal)
		/// targets; any other type is left untouched and keeps the old baseline.
		/// </summary>
		public void Value2Property(object item, PropertyInfo prop)
		{
			if (prop.PropertyType == typeof(string))
			{
				prop.SetValue(item, Value, null);
				originalValue = Value;
			} 
			else if (prop.PropertyType == typeof(long))
			{
				prop.SetValue(item, Utils.GetLong(Value), null);
				originalValue = Value;
			}
			else if (prop.PropertyType == typeof(decimal))
			{
				prop.SetValue(item, Utils.GetDecimal(Value), null);
				originalValue = Value;
			}
		}
		#endregion ISmartBinding

		public string Value
		{
			get
			{
				return textBox1.Text;
			}
			set
			{
				textBox1.Text = value;
			}
		}
		

		public void Clear()
		{
			textBox1.Text="";
		}

		/// <summary>
		/// Reads and writes only the editor's mask string; how it is applied depends on the mask
		/// type set through Properties.
		/// </summary>
		public string Mask
		{
			get
			{
				return textBox1.Properties.Mask.EditMask;
			}
			set
			{
				textBox1.Properties.Mask.EditMask = value;
			}
		}

		/// <summary>
		/// Content serialisation makes the designer store the settings inside the editor's
		/// repository item rather than a reference to it.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public RepositoryItemTextEdit Properties
		{
			get
			{
				return textBox1.Properties;
			}
		}

		[Browsable(true)]
		public string DataMember
		{
			get
			{
				return this.dataMember;
			}
			set
			{
				this.dataMember = value;
			}
		}

		public bool IsChanged
		{
			get
			{
				return originalValue != this.Value;
			}
		}

		private void ralraRexTextEdit_Enter(object sender, EventArgs e)
		{
            if (Enabled)
            {
                textBox1.BackColor = Color.Yellow;
            }
		}

		private void ralraRexTextEdit_Leave(object sender, EventArgs e)
		{
			if (Enabled)
			{
				textBox1.BackColor = Color.Empty;
			}
		}

		/// <summary>
		/// Backing delegate for SmartKeyDown, checked in textBox1_KeyDown.
		/// </summary>
		private System.Windows.Forms.KeyEventHandler dk;
		public event System.Windows.Forms.KeyEventHandler SmartKeyDown { 
			add { dk += value; } 
			remove { dk -= value; }
		}
		/// <summary>
		/// Once any SmartKeyDown handler is attached, it receives every key with the editor as
		/// sender, and the Return-to-Tab step is skipped.
		/// </summary>
		private void textBox1_KeyDown(object sender, KeyEventArgs e)
		{
			if (dk != null)
			{
				dk(sender, e);
			} else if (e.KeyCode == Keys.Return)
			{
				SendKeys.Send("{Tab}");
			}
		}
		
		/// <summary>
		/// WinForms raises Leave before Validated, so the colour set here replaces the one cleared
		/// on Leave and stays until the next Enter. IsAll, the default, leaves the colour
		/// unchanged.
		/// </summary>
		private void textBox1_Validated(object sender, System.EventArgs e)
		{
			switch (textformat)
			{
				case TextFormat.IsNumber:
					if (IsNumber())
					{
						textBox1.BackColor = Color.White;
					}
					else
					{
						textBox1.BackColor = Color.Red;
					}
					break;
				case TextFormat.IsString:
					if (IsString())
					{
						textBox1.BackColor = Color.White;
					}
					else
					{
						textBox1.BackColor = Color.Red;
					}
					break;
				case TextFormat.IsEMail:
					if (IsEMail())
					{
						textBox1.BackColor = Color.White;
					}
					else
					{
						textBox1.BackColor = Color.Red;
					}
					break;
				case TextFormat.IsAll:
					break;
			}
		}

		/// <summary>
		/// Passes whenever an '@' appears anywhere: "a@" passes and "abc" fails.
		/// </summary>
		private bool IsEMail()
		{
			return textBox1.Text.IndexOf("@") >= 0;
		}

		/// <summary>
		/// Every character must be a letter; empty text passes because the loop never runs, and
		/// "ab1" fails at '1'.
		/// </summary>
		private bool IsString()
		{
			bool res = true;
			for( int i = 0; i < textBox1.Text.Length; i++)
			{
				res &= Char.IsLetter(textBox1.Text, i);
			}
			return res;
		}
		
		/// <summary>
		/// Char.IsNumber also accepts non-digit numeric characters such as '²', while '-' and '.'
		/// fail, so "-1.5" turns red; empty text passes.
		/// </summary>
		private bool IsNumber()
		{
			bool res = true;
			for( int i = 0; i < textBox1.Text.Length; i++)
			{
				res &= Char.IsNumber(textBox1.Text, i);
			}
			return res;
		}

		private void textBox1_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
		}

		/// <summary>
		/// Handlers are attached straight to the editor's TextChanged, so they receive the editor
		/// as sender.
		/// </summary>
		public event System.EventHandler ValueChanged
		{
			add
			{
				textBox1.TextChanged +=value;
			}
			remove
			{
				textBox1.TextChanged -=value;
			}
		}

		/// <summary>
		/// Subscriptions go directly to the editor's KeyPress, not to this control's own.
		/// </summary>
		public event System.Windows.Forms.KeyPressEventHandler KeyPress
		{
			add
			{
				textBox1.KeyPress +=value;
			}
			remove
			{
				textBox1.KeyPress -=value;
			}
		}

		public bool ReadOnly
		{
			get
			{
				return textBox1.Properties.ReadOnly;
			}
			set
			{
				textBox1.Properties.ReadOnly = value;
			}
		}
		
		/// <summary>
		/// Selects the check that textBox1_Validated runs; setting it does not recolour the editor
		/// until the next validation.
		/// </summary>
		public TextFormat FIELD
		{
			get
			{
				return textformat;
			}
			set
			{
				textformat = value;
			}
		}

		public DevExpress.XtraEditors.Controls.BorderStyles BorderStyle
		{
			get
			{
				return textBox1.BorderStyle;
			}
			set
			{
				textBox1.BorderStyle = value;
			}
		}

		public override System.Drawing.Font Font
		{
			get
			{
				return textBox1.Font;
			}
			set
			{
				textBox1.Font = value;
			}
		}

		/// <summary>
		/// Reads the editor's colour, so while focused it returns Yellow, and after validation
		/// White or Red.
		/// </summary>
		public override System.Drawing.Color BackColor
		{
			get
			{
				return textBox1.BackColor;
			}
			set
			{
				textBox1.BackColor = value;
			}
		}

		/// <summary>
		/// IsAll is 0, so a new control runs no check. The synonyms share the underlying values, so
		/// FIELD = Text behaves exactly like IsString.
		/// </summary>
		public enum TextFormat
		{
			IsAll,
			IsNumber,
			IsString,
			IsEMail,

			// Synonyms, as the forms name them: no check (IsAll), a string (IsString, S, Text).
			None = IsAll,
			Normal = IsAll,
			STR = IsString,
			S = IsString,
			Text = IsString,
			NONE = IsAll
		}
		private TextFormat textformat;
	}
}
