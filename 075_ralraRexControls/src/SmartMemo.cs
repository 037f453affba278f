/*
 * Wraps a DevExpress MemoEdit that fills the whole user control, exposes its text as Value, and
 * moves that text to and from a data object's property found by reflection. Property2Value loads
 * the property's string form and records it as the baseline, Value2Property writes the text back
 * and resets the baseline, and IsChanged compares the current text with that baseline. When
 * enabled, the editor turns yellow on focus and has its colour override cleared on leave.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;

namespace ralraRex.Controls
{
	public class SmartMemo : System.Windows.Forms.UserControl, ISmartControl
	{
        private DevExpress.XtraEditors.MemoEdit textBox1;
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Baseline text for IsChanged, replaced by each Property2Value and each successful
		/// Value2Property.
		/// </summary>
		private string originalValue = string.Empty;
		private string dataMember = null;

		public SmartMemo()
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();

			textBox1.Leave += new EventHandler(ralraRexTextEdit_Leave);
			textBox1.Enter += new EventHandler(ralraRexTextEdit_Enter);
			// Called once here so the editor fills the control before any Resize event fires; the
			// handler ignores its null arguments.
			SmartText_Resize(null, null);

			//change the disabled editor'color
			textBox1.Properties.AppearanceDisabled.ForeColor = Color.Black;
			// Without this flag the disabled ForeColor set above is not applied.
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
            this.textBox1 = new DevExpress.XtraEditors.MemoEdit();
            ((System.ComponentModel.ISupportInitialize)(this.textBox1.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // textBox1
            // 
            this.textBox1.EditValue = "memoEdit1";
            this.textBox1.Location = new System.Drawing.Point(4, 4);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(156, 40);
            this.textBox1.TabIndex = 1;
            // 
            // SmartMemo
            // 
            this.Controls.Add(this.textBox1);
            this.Name = "SmartMemo";
            this.Size = new System.Drawing.Size(168, 52);
            this.Resize += new System.EventHandler(this.SmartText_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.textBox1.Properties)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The memo follows the control in both directions, unlike the single-line controls, which
		/// snap the control's height to the editor.
		/// </summary>
		private void SmartText_Resize(object sender, System.EventArgs e)
		{
			textBox1.Top = 0;
			textBox1.Left = 0;
			textBox1.Width = Width;
			textBox1.Height = Height;
		}

		#region ISmartBinding
		public void Property2Value(object item, PropertyInfo prop)
		{
			object val = prop.GetValue(item, null);

			// A null property gives null text; anything else goes through ToString, so a long 42
			// shows as "42".
			Value = (val == null) ? null : val.ToString();
			// Read back through Value so the baseline is exactly what IsChanged will later
			// compare, leaving it false right after loading.
			originalValue = Value;
		}

		public void Value2Property(object item, PropertyInfo prop)
		{
			// Only string and long targets are written; for any other type nothing is set and the
			// baseline stays as it was.
			if (prop.PropertyType == typeof(string))
			{
				prop.SetValue(item, Value, null);
				originalValue = Value;
			}
			else if (prop.PropertyType == typeof(long))
			{
				// The text is converted by Utils.GetLong before it is assigned.
				prop.SetValue(item, ralraRex.Interfaces.Utils.GetLong(Value), null);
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
				// Plain string inequality, so any edit counts, including case or whitespace
				// changes.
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

		private void textBox1_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
			{
				SendKeys.Send("{Tab}");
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
	}
}
