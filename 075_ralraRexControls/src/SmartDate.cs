/*
 * Wraps a DateTimePicker in a user control that SmartManager can bind to a DateTime property of a
 * business object through Property2Value and Value2Property. Setting Value stores it as the
 * original, so IsChanged reports whether the user has since picked another date or time.
 * DateFormat switches the picker between a short date and a date-with-time display.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Reflection;
using  ralraRex.Interfaces;

namespace ralraRex.Controls
{
	/// <summary>
	/// Zusammenfassung für SmartDate.
	/// </summary>
	[Obsolete("Use ralraRexDateTimePicker instead")]
	[ToolboxItem(false)]
	public class SmartDate : System.Windows.Forms.UserControl, ISmartControl
	{
		private string  dataMember;
        private EDateFormat dateFormat;

        System.DateTime originalValue = System.DateTime.MinValue;

		private System.Windows.Forms.DateTimePicker dateTimePicker1;

		private System.ComponentModel.Container components = null;

		public SmartDate()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Applies the resize rule once, so the picker starts at full width.
			SmartDate_Resize(null,null);
		}


        public EDateFormat DateFormat
        {
            get { return dateFormat; }
            set
            {
                dateFormat = value;
                // Any other EDateFormat value keeps the picker's current format.
                if (dateFormat == EDateFormat.Date)
                    dateTimePicker1.Format = DateTimePickerFormat.Short;
                else if (dateFormat == EDateFormat.DateTime)
                {
                    dateTimePicker1.Format = DateTimePickerFormat.Custom;
                    dateTimePicker1.CustomFormat = "dd.MM.yyyy HH:mm:ss";
                }

            }
        }
		/// <summary> 
		/// Verwendete Ressourcen bereinigen.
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

		#region Vom Komponenten-Designer generierter Code
		/// <summary> 
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
            this.dateTimePicker1 = new System.Windows.Forms.DateTimePicker();
            this.SuspendLayout();
            // 
            // dateTimePicker1
            // 
            this.dateTimePicker1.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dateTimePicker1.Location = new System.Drawing.Point(4, 4);
            this.dateTimePicker1.Name = "dateTimePicker1";
            this.dateTimePicker1.Size = new System.Drawing.Size(100, 20);
            this.dateTimePicker1.TabIndex = 1;
            this.dateTimePicker1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dateTimePicker1_KeyDown);
            // 
            // SmartDate
            // 
            this.Controls.Add(this.dateTimePicker1);
            this.Name = "SmartDate";
            this.Size = new System.Drawing.Size(120, 32);
            this.Resize += new System.EventHandler(this.SmartDate_Resize);
            this.ResumeLayout(false);

		}
		#endregion

		private void SmartDate_Resize(object sender, System.EventArgs e)
		{
			dateTimePicker1.Top    = 0;
			dateTimePicker1.Left   = 0;
			dateTimePicker1.Width = this.Width;
			// The height follows the picker's own height, so only the width can be changed from
			// outside.
			if(dateTimePicker1.Height != this.Height)
			{
				this.Height = dateTimePicker1.Height;
			}
		}
		
		public bool   ShowCheckBox
		{
			get{return dateTimePicker1.ShowCheckBox;}
			set{dateTimePicker1.ShowCheckBox = value;}
		}

		public bool   Checked
		{
			get{return dateTimePicker1.Checked;}
			set{dateTimePicker1.Checked = value;}
		}

		public void Property2Value(object item,PropertyInfo prop)
		{
			object val = prop.GetValue(item,null);
	
			// Properties of any other type, including nullable DateTime, are ignored and the
			// picker keeps its value.
			if(prop.PropertyType == typeof(DateTime))
				this.Value = (DateTime)val;

		}

		public void Value2Property(object item,PropertyInfo prop)
		{
			if(prop.PropertyType == typeof(DateTime))
				prop.SetValue(item,Value,null);
		}

		public DateTime Value
		{
			get{return dateTimePicker1.Value;}
			set
			{
                // DateTimePicker rejects values below its MinDate, and DateTime.MinValue lies
                // below it, hence the substitution.
                DateTime val = value;
                // If Null Value is set Date never come back.
                if (value == System.DateTime.MinValue)
                    val = Interfaces.Utils.GetDate("01.01.2000");
                
                // The substituted date becomes the original, so loading MinValue and making no
                // edit still gives IsChanged false.
                originalValue = val;
                dateTimePicker1.Value = val;
			}
		}
		
		public void   Clear()
		{
			// new DateTime(0) equals DateTime.MinValue, so clearing goes through the substitution
			// in Value's setter and also resets the original value.
			Value = new DateTime(0);
		}
		
		private void dateTimePicker1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Enter moves focus to the next control as Tab would.
			if (e.KeyCode == Keys.Return)
				SendKeys.Send("{Tab}");
		}
		
		[Browsable(true)]
		public string DataMember
		{
			get{return dataMember;}
			set{dataMember = value;}
		}
		
		public bool IsChanged
		{
			// Compares full DateTime values, time of day included.
			get{ return (originalValue != Value);}
		}

		public bool ReadOnly
		{
			get{ return !dateTimePicker1.Enabled; }
			// Read-only is modelled as a disabled picker.
			set{ dateTimePicker1.Enabled = !value;}
		}
	}
}
