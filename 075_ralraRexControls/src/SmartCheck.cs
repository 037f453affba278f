/*
 * Check box wrapped in a UserControl for forms that move values between object properties and
 * controls through ISmartControl. Property2Value loads a property into the check box and remembers
 * that value, so IsChanged reports whether the state has changed since. Value2Property writes the
 * state back as a bool, or as 1 or 0 for 16, 32 and 64-bit integer properties. The control keeps
 * its height equal to the check box's, and pressing Return moves focus on as Tab does.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.Interfaces;


namespace ralraRex.Controls
{
	[Obsolete("Use ralraRexCheckEdit instead")]
    [ToolboxItem(false)]
    public class SmartCheck : System.Windows.Forms.UserControl, ISmartControl
	{
		/// <summary>
		/// Handlers attach to the inner check box, so the sender they receive is the check box, not
		/// this control.
		/// </summary>
		public event EventHandler CheckedChanged
		{
			add
			{
				checkBox1.CheckedChanged += value;
			}
			remove
			{
				checkBox1.CheckedChanged -= value;
			}
		}
		private string dataMember;

		private System.Windows.Forms.CheckBox checkBox1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private bool originalValue;

		public SmartCheck()
		{
			InitializeComponent();
			
			// init component size
			SmartText_Resize(null, null);	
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
			this.checkBox1 = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// checkBox1
			// 
			this.checkBox1.Location = new System.Drawing.Point(4, 4);
			this.checkBox1.Name = "checkBox1";
			this.checkBox1.Size = new System.Drawing.Size(108, 16);
			this.checkBox1.TabIndex = 0;
			this.checkBox1.Text = "checkBox1";
			this.checkBox1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.checkBox1_KeyDown);
			// 
			// SmartCheck
			// 
			this.Controls.Add(this.checkBox1);
			this.Name = "SmartCheck";
			this.Size = new System.Drawing.Size(124, 24);
			this.Resize += new System.EventHandler(this.SmartText_Resize);
			this.ResumeLayout(false);

		}
		#endregion 
 
		/// <summary>
		/// Stretches the check box across the full width and snaps the control's height to it.
		/// Setting Height raises Resize again, but by then the heights match and nothing more
		/// changes.
		/// </summary>
		private void SmartText_Resize(object sender, System.EventArgs e)
		{
			checkBox1.Top = 0;
			checkBox1.Left = 0;
			checkBox1.Width = Width;
			
			if (checkBox1.Height != Height)
			{
				Height = checkBox1.Height;
			}
			
		}		
		#region ISmartControl Members

		public void Property2Value(object item, System.Reflection.PropertyInfo prop)
		{
			// Reads through reflection with no index arguments, so prop must be a non-indexed
			// property.
			Value = Utils.GetBool(prop.GetValue(item, null));
			// Baseline for IsChanged; any later Clear or user click that changes the state counts
			// as a change.
			originalValue = Value;
		}

		public void Value2Property(object item, System.Reflection.PropertyInfo prop)
		{
			// Property types other than these four are left untouched. Example: a checked box with
			// an Int64 property writes 1L.
			if (prop.PropertyType == typeof(bool))
			{
				prop.SetValue(item, this.Value, null);			
			}
			else if (prop.PropertyType == typeof(Int16))
			{
                // Boxed as short so SetValue receives the property's exact type.
                short val = (short)(Value ? 1 : 0);
                prop.SetValue(item, val, null);
            }
			else if (prop.PropertyType == typeof(Int32))
			{
				int val = 0;	
				if (Value)
				{
					val = 1;
				}
				else
				{
					val = 0;
				}				
				prop.SetValue(item, val, null);
			}
			else if (prop.PropertyType == typeof(Int64))
			{
				long val = 0;	
				if (Value)
				{
					val = 1;
				}
				else
				{
					val = 0;
				}				
				prop.SetValue(item, val, null);
			}
		}
		
		public bool Value
		{
			get
			{
				return checkBox1.Checked;
			}
			set
			{
				checkBox1.Checked = value;
			}
		}
		#endregion

		[Browsable(true)]
		public string TextCheck
		{
			get
			{
				return checkBox1.Text;
			}
			set
			{
				checkBox1.Text = value;
			}
		}


		public void Clear()
		{
			checkBox1.Checked = false;
		}
		

		private void checkBox1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Return sends a simulated Tab key press, which moves focus to the next control.
			if (e.KeyCode == Keys.Return)
			{
				SendKeys.Send("{Tab}");
			}
		}

        #region ISmartControl Members

        [Browsable(true)]
        public string DataMember
        {
            get
            {
                return dataMember;
            }
            set
            {
                // Only stored; this control never reads it.
                dataMember = value;
            }
        }

        public bool IsChanged
        {
            get
            {
                return (originalValue != Value);
            }
        }

        #endregion

        public bool ReadOnly
        {
            get
            {
                return !checkBox1.Enabled;
            }
            set
            {
                // Read-only is shown by disabling the check box.
                checkBox1.Enabled = !value;

            }
        }
	}
}
