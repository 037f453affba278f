/*
 * Wraps a drop-down-list ComboBox in a user control whose items are PairItem key/text pairs, so
 * callers read and write the selected key as a string (Value) or as a number (ValueId) while the
 * list shows the text. SetDataSource fills the list from a DataTable, or from objects read by
 * reflection. The Property2Value/Value2Property and Property2ValueId/ValueId2Property pairs let
 * SmartManager copy the selection to and from a named property of a business object. Setting Value
 * records that key as the original, and IsChanged compares it with the current selection.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using ralraRex.Interfaces;
using System.Reflection;
using System.Data;

namespace ralraRex.Controls
{
	/// <summary>
	/// Zusammenfassung für SmartComboBox.
	/// </summary>
	[Obsolete("Use ralraRexComboBox instead")]
	[ToolboxItem(false)]
	public class SmartComboBox : System.Windows.Forms.UserControl, ISmartControl,ISmartControlId
	{
		/// <summary>
		/// Raised whenever the inner ComboBox's selected index changes, with the inner ComboBox as
		/// sender, not this control.
		/// </summary>
		public event SelectedIndexChanged_EventHandler SelectedIndexChanged;
		private System.Windows.Forms.ComboBox comboBox1;

		private System.ComponentModel.Container components = null;

		string  dataMember;
		string  dataMemberId;
	
		long    originalValueId;
		/// <summary>
		/// Key accepted by the last Value assignment, or null if that key matched no item;
		/// IsChanged compares against it.
		/// </summary>
		string  originalValue;

		public SmartComboBox()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			
			// Runs the resize rule once, so the inner ComboBox fills the width and the control
			// takes the ComboBox height from the start.
			SmartComboBox_Resize(null,null);
		}
		
		public IList Items
		{
			get{ return comboBox1.Items; }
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
			this.comboBox1 = new System.Windows.Forms.ComboBox();
			this.SuspendLayout();
			// 
			// comboBox1
			// 
			this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox1.Location = new System.Drawing.Point(4, 4);
			this.comboBox1.Name = "comboBox1";
			this.comboBox1.Size = new System.Drawing.Size(121, 21);
			this.comboBox1.TabIndex = 0;
			this.comboBox1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.buttonEdit1_KeyDown);
			this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
			// 
			// SmartComboBox
			// 
			this.Controls.Add(this.comboBox1);
			this.Name = "SmartComboBox";
			this.Size = new System.Drawing.Size(136, 28);
			this.Resize += new System.EventHandler(this.SmartComboBox_Resize);
			this.ResumeLayout(false);

		}
		#endregion


		public int SelectedIndex
		{
			get{ return comboBox1.SelectedIndex;}
			set{comboBox1.SelectedIndex = value;}
		}


		private void SmartComboBox_Resize(object sender, System.EventArgs e)
		{
			comboBox1.Top   = 0;
			comboBox1.Left  = 0;
			comboBox1.Width = this.Width;
			// The control snaps to the ComboBox's own height, so only the width follows outside
			// resizing; resizing to 136x40 keeps width 136 but not height 40.
			if(comboBox1.Height != this.Height)
			{
				this.Height = comboBox1.Height;
			}
		}

		
		public void Property2Value(object item,PropertyInfo prop)
		{
			object val = prop.GetValue(item,null);
			Value = (val == null) ? null : val.ToString();
		}

		/// <summary>
		/// Only string and int properties are written; for int, Convert.ToInt32 turns a null Value
		/// (no selection) into 0, and a non-numeric key throws.
		/// </summary>
		public void Value2Property(object item,PropertyInfo prop)
		{
			if(prop.PropertyType == typeof(string))
				prop.SetValue(item,Value,null);
			else if(prop.PropertyType == typeof(int))
				prop.SetValue(item,Convert.ToInt32(Value),null);
		}

		
		public void Property2ValueId(object item,PropertyInfo prop)
		{
			object val = prop.GetValue(item,null);
			ValueId = Utils.GetLong(val);

			originalValueId = ValueId;
		}

		public void ValueId2Property(object item,PropertyInfo prop)
		{
			if(prop.PropertyType == typeof(long))
				prop.SetValue(item,ValueId,null);
		}


		public string Value
		{
			get{
				PairItem pair = comboBox1.SelectedItem as PairItem;
				return (pair == null) ? null : pair.Key;
			}
			set
			{
				originalValue = null;
				// Every item must be a PairItem or the cast throws; if several keys match, the
				// last one stays selected, and if none matches the selection is left as it was
				// while originalValue stays null.
				foreach(PairItem pair in comboBox1.Items)
				{
					if(pair.Key == value)
					{
						originalValue      = value;
						comboBox1.SelectedItem = pair;
					}
				}
			}
		}

		public long ValueId
		{
			get{
				PairItem pair = comboBox1.SelectedItem as PairItem;
				// No selection yields 0; otherwise the key string is converted with Utils.GetLong.
				return (pair == null) ? 0 : Utils.GetLong(pair.Key);
			}
			set
			{
				// Matching is by string key, so 42 selects an item keyed "42" but not one keyed
				// "042".
				this.Value = value.ToString();
			}
		}

		public string ValueText
		{
			get{
				PairItem pair = comboBox1.SelectedItem as PairItem;
				return (pair == null) ? "" : pair.Value;
			}
		}
				
		public void   Clear()
		{
			// Selects an item keyed with the empty string if one exists; otherwise Value reads
			// back null, which differs from "", so the selection is removed.
			Value = "";
			if(Value != "")
				comboBox1.SelectedIndex = -1;
		}

		[Browsable(true)]
		public string DataMember
		{
			get{return dataMember;}
			set{dataMember = value;}
		}
		[Browsable(true)]
		public string DataMemberId
		{
			get{return dataMemberId;}
			set{dataMemberId = value;}
		}
		public bool IsChanged
		{
			// Both sides are keys: after Value = "7" and the user picking the item keyed "9" this
			// is true, and with no selection the current side is null.
			get{ return (originalValue != Value);}
		}

		/// <summary>
		/// Ein datatable in die combobox reinlegen.
		/// </summary>
		public void SetDataSource(DataTable tab, string fieldKey, string fieldText, string selectedKey)
		{	
			PairItem sel = null;
			comboBox1.Items.Clear();
			// Keys and texts come from the named columns through DalcUtils.GetString; the last row
			// whose key equals selectedKey is selected, and nothing is selected if no row matches.
			foreach (DataRow row in tab.Rows)
			{
				string key = ralraRex.Common.DalcUtils.GetString(row, fieldKey);
				string val = ralraRex.Common.DalcUtils.GetString(row, fieldText);
				PairItem p = new PairItem(key,val);
				if (selectedKey == key)
					sel = p;
				comboBox1.Items.Add(p);
			}
			comboBox1.SelectedItem = sel;
		}

		public string GetVal(object obj, PropertyInfo prop)
		{
			object val = prop.GetValue(obj,null);
			return  (val == null) ? null : val.ToString();
		}

		/// <summary>
		/// Ein ArrayList von Objekten in die combobox reinlegen.
		/// </summary>
		public void SetDataSource(ArrayList arr, string fieldKey, string fieldText, string selectedKey)
		{	
			PairItem sel = null;
			comboBox1.Items.Clear();

			if (arr == null || arr.Count == 0)
				return;

			// Property lookups use the first element's type, so every element must expose
			// properties named fieldKey and fieldText; GetVal throws if either is missing.
			PropertyInfo prop1 = arr[0].GetType().GetProperty(fieldKey);
			PropertyInfo prop2 = arr[0].GetType().GetProperty(fieldText);
			foreach (object obj in arr)
			{
				string key = GetVal(obj,prop1);
				string val = GetVal(obj,prop2);

				PairItem p = new PairItem(key,val);
				if (selectedKey == key)
					sel = p;
				comboBox1.Items.Add(p);
			}
			comboBox1.SelectedItem = sel;
		}

		private void buttonEdit1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Enter moves focus on as Tab would.
			if (e.KeyCode == Keys.Return)
			{
				SendKeys.Send("{Tab}");
			}
		}


		private void comboBox1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (SelectedIndexChanged != null)
				SelectedIndexChanged(sender,e);	
		}



		/// <summary>
		/// Read-only is modelled as a disabled ComboBox.
		/// </summary>
		public bool ReadOnly
		{
			get{ return !comboBox1.Enabled; }
			set{ comboBox1.Enabled = !value;}
		}

	}

	/// <summary>
	/// Combo item that pairs a stored key with its display text; ToString returns the text, which
	/// is what the ComboBox shows.
	/// </summary>
	public class PairItem
	{
		public string  Key;
		public string  Value;

		public PairItem(string key,string val)
		{
			Key = key;
			Value = val;
		}

		public override string ToString()
		{
			return Value;		
		}
	}
}
