/*
 * One row of the attribute-value editor. The row has a left label with the attribute name and an
 * editor control built for the attribute's TYPE. Item must be set before EditValue, because both
 * the getter and setter of EditValue switch on item.TYPE and cast editor to the control that
 * CreateEditor made for that type. Setting Item again disposes the old editor and builds a new
 * one. Changes made by the user raise EditValueChanged through Editor_Changed. The EditValue
 * setter raises the flag setting, so values loaded from code do not raise the event.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.Dictionary.BusinessObjects;

namespace ralraRex.Dictionary.Client.Attribute
{
	/// <summary>
	/// Строка редактора значений свойств: наименование свойства и поле ввода по его типу
	/// (VARCHAR - строка, BIT - флажок, DATETIME - дата, INT - целое, MONEY - дробное, ENUM -
	/// список значений). Значение свойства привязывается к EditValue: пустое поле - null.
	/// </summary>
	public class AttributeItemControl : UserControl
	{
		private readonly Label label = new Label();
		private Control editor;
		private ATTRIBUTE item;
		/// <summary>
		/// True only while the EditValue setter runs. It mutes Editor_Changed.
		/// </summary>
		private bool setting;

		public event EventHandler EditValueChanged;

		public AttributeItemControl()
		{
			Height = 24;
			label.AutoSize = false;
			label.TextAlign = ContentAlignment.MiddleLeft;
			label.Dock = DockStyle.Left;
			Controls.Add(label);
		}

		/// <summary>Свойство, значение которого редактируется</summary>
		public ATTRIBUTE Item
		{
			get { return item; }
			set
			{
				item = value;
				label.Text = item.NAME;
				if (editor != null)
				{
					Controls.Remove(editor);
					editor.Dispose();
				}
				editor = CreateEditor(item);
				editor.Dock = DockStyle.Fill;
				Controls.Add(editor);
				// BringToFront makes the Fill editor dock last, so it takes the space left beside
				// the Left-docked label.
				editor.BringToFront();
			}
		}

		/// <summary>Ширина колонки наименований</summary>
		public int DysplayWidth
		{
			get { return label.Width; }
			set { label.Width = value; }
		}

		/// <summary>Элемент, к которому привязывается значение (сама строка)</summary>
		public Control Control
		{
			get { return this; }
		}

		/// <summary>Привязываемое свойство элемента Control</summary>
		public string Property
		{
			get { return "EditValue"; }
		}

		/// <summary>
		/// Значение в типе свойства (string, bool, DateTime, int, decimal); null - не задано.
		/// </summary>
		public object EditValue
		{
			get
			{
				switch (item.TYPE)
				{
					case "BIT":
						return ((CheckBox)editor).Checked;
					case "DATETIME":
						var date = (DateTimePicker)editor;
						// An unchecked picker reads as null. A checked one yields the date with
						// its time part dropped.
						return date.Checked ? (object)date.Value.Date : null;
					case "INT":
						// The cast cannot overflow, because CreateEditor limits INT editors to the
						// int range with no decimals.
						return (int)((NumericUpDown)editor).Value;
					case "MONEY":
						return ((NumericUpDown)editor).Value;
					case "ENUM":
						// Returns the selected string, or null when nothing is selected.
						return ((ComboBox)editor).SelectedItem;
					default:
						// Covers VARCHAR and any unknown type: an empty box reads as null, not "".
						return editor.Text.Length == 0 ? null : editor.Text;
				}
			}
			set
			{
				setting = true;
				try
				{
					switch (item.TYPE)
					{
						case "BIT":
							((CheckBox)editor).Checked = value != null && Convert.ToBoolean(value);
							break;
						case "DATETIME":
							var date = (DateTimePicker)editor;
							date.Checked = value != null;
							if (value != null)
								date.Value = Convert.ToDateTime(value);
							break;
						case "INT":
						case "MONEY":
							((NumericUpDown)editor).Value = value == null ? 0 : Convert.ToDecimal(value);
							break;
						case "ENUM":
							var list = (ComboBox)editor;
							// IndexOf returns -1 when the value is not among the items. For
							// example, "X" against ["A", "B"] clears the selection.
							list.SelectedIndex = value == null ? -1 : list.Items.IndexOf(Convert.ToString(value));
							break;
						default:
							editor.Text = value == null ? string.Empty : Convert.ToString(value);
							break;
					}
				}
				finally
				{
					setting = false;
				}
			}
		}

		private Control CreateEditor(ATTRIBUTE attribute)
		{
			switch (attribute.TYPE)
			{
				case "BIT":
					var check = new CheckBox();
					check.CheckedChanged += Editor_Changed;
					return check;
				case "DATETIME":
					// The checkbox lets the user clear the date. Starting unchecked makes a new
					// row read null.
					var date = new DateTimePicker { Format = DateTimePickerFormat.Short, ShowCheckBox = true, Checked = false };
					date.ValueChanged += Editor_Changed;
					return date;
				case "INT":
				case "MONEY":
					var number = new NumericUpDown
						{
							Minimum = attribute.TYPE == "MONEY" ? -999999999999m : int.MinValue,
							Maximum = attribute.TYPE == "MONEY" ? 999999999999m : int.MaxValue,
							DecimalPlaces = attribute.TYPE == "MONEY" ? 2 : 0
						};
					number.ValueChanged += Editor_Changed;
					return number;
				case "ENUM":
					var list = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
					if (attribute.Items != null)
						list.Items.AddRange(attribute.Items.ToArray());
					list.SelectedIndexChanged += Editor_Changed;
					return list;
				default:
					var text = new TextBox();
					text.TextChanged += Editor_Changed;
					return text;
			}
		}

		private void Editor_Changed(object sender, EventArgs e)
		{
			// Skipping here keeps programmatic loads from looking like user edits.
			if (setting)
				return;
			var handler = EditValueChanged;
			if (handler != null)
				handler(this, EventArgs.Empty);
		}
	}
}
