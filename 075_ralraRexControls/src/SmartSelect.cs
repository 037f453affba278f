/*
 * Wraps a DevExpress ButtonEdit with two configurable buttons, carrying both display text (Value)
 * and a separate numeric id (ValueId) that the editor never shows. Mouse clicks on either button,
 * F4, and optionally Space raise ButtonClick so the host can run its lookup and then set Value and
 * ValueId. The binding methods move the text and the id to and from reflected properties, and each
 * records a baseline that IsChanged compares against. The control's height snaps to the editor's,
 * while its width drives the editor's width.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;

using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

using ralraRex.Interfaces;

namespace ralraRex.Controls
{
	[System.Obsolete("Use ralraRexSelectEdit instead")]
	[ToolboxItem(false)]
	public class SmartSelect : UserControl, ISmartControl, ISmartControlId
	{
		private string dataMember;
		private string dataMemberId;
		private ButtonEdit buttonEdit1;
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Held only in this field, not in the editor; Clear resets it to 0.
		/// </summary>
		private long valueId;

		/// <summary>
		/// Raised with the editor as sender for mouse clicks on either button, and with this
		/// control as sender and but1 as the button for F4 and Space.
		/// </summary>
		public event ButtonPressedEventHandler ButtonClick;

		public bool ButtonVisible1
		{
			get
			{
				return but1.Visible;
			}
			set
			{
				but1.Visible = value;
			}
		}

		/// <summary>
		/// The getter returns the stored field; the setter also pushes the kind onto but1.
		/// </summary>
		public ButtonPredefines ButtonKind1
		{
			get
			{
				return kind1;
			}
			set
			{
				kind1 = value;
				but1.Kind = kind1;
			}
		}

		public bool ButtonVisible2
		{
			get
			{
				return but2.Visible;
			}
			set
			{
				but2.Visible = value;
			}
		}

		public ButtonPredefines ButtonKind2
		{
			get
			{
				return kind2;
			}
			set
			{
				kind2 = value;
				but2.Kind = kind2;
			}
		}

		/// <summary>
		/// Field initialisers run before the constructor body, so both buttons already exist with
		/// Glyph kind when they are added to the editor.
		/// </summary>
		ButtonPredefines kind1 = ButtonPredefines.Glyph;
		ButtonPredefines kind2 = ButtonPredefines.Glyph;
		EditorButton but1 = new EditorButton();
		EditorButton but2 = new EditorButton();
		private bool selectforspace = false;

		public SmartSelect()
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();

			SmartSelect_Resize(null, null);

			// The editor ends up with exactly but1 followed by but2, so button indexes follow that
			// order.
			buttonEdit1.Properties.Buttons.Clear();  //清除按钮
			buttonEdit1.Properties.Buttons.Add(but1);  //加入按钮
			buttonEdit1.Properties.Buttons.Add(but2);  //加入按钮
			buttonEdit1.ButtonClick += new ButtonPressedEventHandler(ProcButtonClick);

			//change the disabled editor'color
			buttonEdit1.Properties.AppearanceDisabled.ForeColor = Color.Black;
			buttonEdit1.Properties.AppearanceDisabled.Options.UseForeColor = true;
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
            this.buttonEdit1 = new DevExpress.XtraEditors.ButtonEdit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonEdit1.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonEdit1
            // 
            this.buttonEdit1.EditValue = "buttonEdit1";
            this.buttonEdit1.Location = new System.Drawing.Point(4, 4);
            this.buttonEdit1.Name = "buttonEdit1";
            this.buttonEdit1.Size = new System.Drawing.Size(120, 20);
            this.buttonEdit1.TabIndex = 1;
            this.buttonEdit1.Leave += new System.EventHandler(this.buttonEdit1_Leave);
            this.buttonEdit1.Enter += new System.EventHandler(this.buttonEdit1_Enter);
            this.buttonEdit1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.buttonEdit1_KeyDown);
            // 
            // SmartSelect
            // 
            this.Controls.Add(this.buttonEdit1);
            this.Name = "SmartSelect";
            this.Size = new System.Drawing.Size(136, 28);
            this.Resize += new System.EventHandler(this.SmartSelect_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.buttonEdit1.Properties)).EndInit();
            this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// The width follows the control, but the height follows the editor: a 28-high control
		/// around a 20-high editor shrinks to 20. That change fires Resize again, but the heights
		/// then match, so it stops.
		/// </summary>
		private void SmartSelect_Resize(object sender, System.EventArgs e)
		{
			buttonEdit1.Top = 0;
			buttonEdit1.Left = 0;
			buttonEdit1.Width = Width;

			if (buttonEdit1.Height != this.Height)
			{
				Height = buttonEdit1.Height;
			}
		}

		private void ProcButtonClick(object sender, ButtonPressedEventArgs e)
		{
			if (ButtonClick != null)
			{
				ButtonClick(sender, e);
			}
		}

		/// <summary>
		/// Resets the id and the text but not the baselines, so IsChanged can turn true after
		/// Clear.
		/// </summary>
		public void Clear()
		{
			valueId = 0;
			buttonEdit1.Text = "";
		}

		#region ISmartBinding

		/// <summary>
		/// Baselines for IsChanged; the text one is set by the Value methods and the id one by the
		/// ValueId methods.
		/// </summary>
		string originalValue;
		long originalValueId;

		public void Property2Value(object item, PropertyInfo prop)
		{
			object val = prop.GetValue(item, null);

			// A null property gives null text, and the baseline is read back through Value.
			Value = (val == null) ? null : val.ToString();
			originalValue = Value;
		}

		public void Value2Property(object item, PropertyInfo prop)
		{
			// Only string targets are written; other types leave the property and the baseline
			// untouched.
			if (prop.PropertyType == typeof(string))
			{
				prop.SetValue(item, Value, null);
				originalValue = Value;
			}
		}

		public void Property2ValueId(object item, PropertyInfo prop)
		{
			object val = prop.GetValue(item, null);

			// The raw property value, not its string form, is handed to Utils.GetLong.
			ValueId = Utils.GetLong(val);
			originalValueId = ValueId;
		}

		public void ValueId2Property(object item, PropertyInfo prop)
		{
			// Only long targets are written.
			if (prop.PropertyType == typeof(long))
			{
				prop.SetValue(item, ValueId, null);
				originalValueId = ValueId;
			}
		}

		#endregion ISmartBinding

		/// <summary>
		/// Return moves focus on by sending Tab, F4 acts like pressing but1, and Space does so only
		/// when SelectForSpace is set. Every key, these included, is then raised again through this
		/// control's own KeyDown.
		/// </summary>
		private void buttonEdit1_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
			{
				SendKeys.Send("{Tab}");
			}
			else if (e.KeyCode == Keys.F4)
			{
				if (ButtonClick != null)
				{
					ButtonClick(this, new ButtonPressedEventArgs(but1));
				}
			} 
			else if (SelectForSpace)
			{
				if (e.KeyCode == Keys.Space)
				{
					if (ButtonClick != null)
					{
						ButtonClick(this, new ButtonPressedEventArgs(but1));
					}
				}
			}

			OnKeyDown(e);
		}

		public bool SelectForSpace
		{
			get
			{
				return selectforspace;
			}
			set
			{
				selectforspace = value;
			}
		}

		/// <summary>
		/// When disabled, the editor takes the disabled appearance's back colour instead of
		/// clearing the override; Enter sets yellow whether enabled or not.
		/// </summary>
		private void buttonEdit1_Leave(object sender, EventArgs e)
		{
            if (Enabled)
            {
                buttonEdit1.BackColor = Color.Empty;
            }
            else
            {
                buttonEdit1.BackColor = buttonEdit1.Properties.AppearanceDisabled.BackColor;
            }
		}

		private void buttonEdit1_Enter(object sender, EventArgs e)
		{
                buttonEdit1.BackColor = Color.Yellow;
		}

		public string Value
		{
			get
			{
				return buttonEdit1.Text;
			}
			set
			{
				buttonEdit1.Text = value;
			}
		}

		public long ValueId
		{
			get
			{
				return valueId;
			}
			set
			{
				valueId = value;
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
		
		[Browsable(true)]
		public string DataMemberId
		{
			get
			{
				return this.dataMemberId;
			}
			set
			{
				this.dataMemberId = value;
			}
		}

		public bool IsChanged
		{
			get
			{
				// True if either part differs, e.g. the same display text with id 7 against a
				// baseline of 5 still counts as changed.
				return originalValueId != ValueId || originalValue != Value;
			}
		}



		/// <summary>
		/// Disables the whole editor, buttons included; ReadOnlyText below sets the editor's own
		/// ReadOnly flag instead and leaves it enabled.
		/// </summary>
		public bool ReadOnly
		{
			get
			{
				return !buttonEdit1.Enabled;
			}
			set
			{
				buttonEdit1.Enabled = !value;
			}
		}

		public bool ReadOnlyText
		{
			get
			{
				return buttonEdit1.Properties.ReadOnly;
			}
			set
			{
				buttonEdit1.Properties.ReadOnly = value;
			}
		}
	}
}
