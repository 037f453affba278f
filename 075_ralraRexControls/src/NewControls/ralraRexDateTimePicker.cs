/*
 * Extends DateTimePicker with a nullable Value, represented by a shown but unchecked checkbox,
 * plus navigation between the date parts of the displayed format. InitDatePartPositions builds one
 * entry per part from FormatString, holding its first character index, letter count and pixel
 * offset, sorted by character index. That list is rebuilt when Format, or a changed CustomFormat
 * or ShowCheckBox, is set. Separator keys, arrow keys and left clicks move
 * _selectedDatePartPositionsIndex through the list and raise SelectedDatePartChanged.
 * CheckedChanged is raised by the Checked setter and after notification messages pass through
 * WndProc. Focus colouring and the required-value outline come from the CommonControlBehavior
 * created in the constructor.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Message = System.Windows.Forms.Message;
using Graphics = System.Drawing.Graphics;
using Brushes = System.Drawing.Brushes;
using SolidBrush = System.Drawing.SolidBrush;
using PointF = System.Drawing.PointF;
using ralraRex.Interfaces;
using System.ComponentModel;
using System.Drawing;

namespace ralraRex.Controls.NewControls
{
	public class ralraRexDateTimePicker : DateTimePicker, IDataAware, ISupportBehavior
	{
		public delegate void DatePartChangeEventHandler(object sender, DatePartChangeEventArgs e);
		public class DatePartChangeEventArgs : EventArgs
		{
			public DatePartChangeEventArgs(DatePart oldDatePart, DatePart newDatePart)
			{
				OldDatePart = oldDatePart;
				NewDatePart = newDatePart;
			}
			public DatePart OldDatePart { get; private set; }
			public DatePart NewDatePart { get; private set; }
		}

		public event EventHandler CheckedChanged;

		private void OnCheckedChanged(object sender, EventArgs e)
		{
			if (CheckedChanged != null)
				CheckedChanged(sender, e);
		}

		/// <summary>
		/// Hides the base Checked so that changes made in code raise CheckedChanged. Setting an
		/// unchanged value returns early and raises nothing.
		/// </summary>
		new public bool Checked
		{
			get
			{
				return base.Checked;
			}
			set
			{
				if (base.Checked == value)
					return;

				base.Checked = value;
				OnCheckedChanged(this, EventArgs.Empty);
			}
		}

		public string DataMember { get; set; }

		private bool _valueRequired;

		public bool ValueRequired
		{
			get
			{
			  return _valueRequired;
			}
			// Refreshes the parent so CommonControlBehavior's Paint handler redraws the outline,
			// then raises ValueRequiredChanged, which that behaviour subscribes to.
			set
			{
				if (_valueRequired == value)
					return;
				_valueRequired = value;
				if (this.Parent != null)
					this.Parent.Refresh();
				if (ValueRequiredChanged != null)
					ValueRequiredChanged.Invoke(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// A null value is represented by ValueIsNull, not by a date. Setting null, or a date that
		/// Interfaces.Utils.ValueIsNull reports as null, sets ValueIsNull and leaves base.Value
		/// unchanged.
		/// </summary>
		new public DateTime? Value
		{
			get
			{
				if (ValueIsNull)
					return null;
				return base.Value;
			}
			set
			{
				ValueIsNull = !value.HasValue || Interfaces.Utils.ValueIsNull(value.Value);
				if (!ValueIsNull)
					base.Value = value.Value;
			}
		}

		public CommonControlBehavior Behavior { get; private set; }

		public ralraRexDateTimePicker()
		{
			Behavior = new CommonControlBehavior(this);
			// Seeds the value WndProc compares against to detect Checked changes that arrive
			// through messages rather than through the setter.
			_oldChecked = Checked;
		}
		public override string Text
		{
			set
			{
				base.Text = value;
				Console.WriteLine(Text);
			}
		}

		#region DesignerFunc

		//---------------------------------------- Designer support ----------------------------------------
		[Browsable(true)]
		public override Color BackColor
		{
			get
			{
				return base.BackColor;
			}
			set
			{
				base.BackColor = value;
			}
		}
		//------------------------------------ Designer support END ----------------------------------------
		#endregion

		public enum DatePart { None, Year, Month, Day, Hour, Minute, Second, Checkbox };

		/// <summary>
		/// Position is the part's pixel offset within the control. CharStartPosition is the index
		/// of the part's first format letter, and CharLen counts letters from its first to its last
		/// occurrence. All three are -1 when the part is absent from the format.
		/// </summary>
		protected struct DatePartPosition
		{
			public DatePart DatePart;
			public int Position;
			public int CharStartPosition;
			public int CharLen;
			public DatePartPosition(DatePart datePart, int position, int charLen, int charStartPosition)
			{
				DatePart = datePart;
				Position = position;
				CharLen = charLen;
                CharStartPosition = charStartPosition;
			}
		}

		enum DatePartShiftDirection { Left = -1, Right = +1 };

		#region DatePartPositionComparer

		private class DatePartPositionComparer : IComparer<DatePartPosition>
		{
			/// <summary>
			/// Sorting by CharStartPosition puts None and absent parts (all -1) ahead of present
			/// parts, which follow in on-screen order.
			/// </summary>
			public int Compare(DatePartPosition x, DatePartPosition y)
			{
				return x.CharStartPosition.CompareTo(y.CharStartPosition);
			}
		}
		
		#endregion

		#region Constants
		const int OCM_NOTIFY = 0x203E;
		const int WM_ERASEBKGND = 0x14;
		#endregion

		Graphics _datePartMeasureGraphics;

		List<DatePartPosition> _datePartPositions;

		int _selectedDatePartPositionsIndex;
		protected DatePartPosition SelectedDatePartPosition
		{
			get
			{
				// A negative index yields a None entry; otherwise the list is built on first use.
				if (_selectedDatePartPositionsIndex < 0)
					return new DatePartPosition(DatePart.None, -1, -1, -1);
				if (_datePartPositions == null)
					InitDatePartPositions();

				return _datePartPositions[_selectedDatePartPositionsIndex];
			}
		}
		[Browsable(false)]
		public DatePart SelectedDatePart
		{
			get
			{
				return SelectedDatePartPosition.DatePart;
			}
		}
		/// <summary>
		/// Null means the checkbox is visible and unchecked. Setting true unchecks the box and
		/// turns ShowCheckBox on. Setting false checks the box and leaves ShowCheckBox as it was,
		/// since |= can only turn it on.
		/// </summary>
		public bool ValueIsNull
		{
			get
			{
				return ShowCheckBox && !Checked;
			}
			set
			{
				Checked = !value;
				ShowCheckBox |= value;
			}
		}

		/// <summary>
		/// Text is offset past the checkbox by Height - 6, so a 20-pixel-high control starts its
		/// text at 14.
		/// </summary>
		int TextStartPosition
		{
			get
			{
				if (!ShowCheckBox)
					return 0;
				return Height - 6;
			}
		}
		public new string CustomFormat
		{
			get
			{
				return base.CustomFormat;
			}
			set
			{
				if (base.CustomFormat == value)
					return;
				base.CustomFormat = value;
				InitDatePartPositions();
			}
		}
		new public bool ShowCheckBox
		{
			get { return base.ShowCheckBox; }
			set
			{
				if (base.ShowCheckBox != value)
				{
					base.ShowCheckBox = value;
					InitDatePartPositions();
				}
			}
		}

		/// <summary>
		/// Maps Format to a format string, which is used here to locate parts and measure their
		/// offsets. Custom with a null CustomFormat falls back to dd.MM.yyyy.
		/// </summary>
		public string FormatString
		{
			get
			{
				string formatString = null;
				switch (Format)
				{
					case DateTimePickerFormat.Long:
						formatString = "d MMMM    yyyy г.";
						break;
					case DateTimePickerFormat.Short:
						formatString = "dd.MM.yyyy";
						break;
					case DateTimePickerFormat.Time:
						formatString = "HH:mm:ss";
						break;
					case DateTimePickerFormat.Custom:
						formatString = CustomFormat ?? "dd.MM.yyyy";
						break;
				}

				return formatString;
			}
		}

		protected override void WndProc(ref Message m)
		{
			// While the control is enabled, background erasing is done here by filling the client
			// area with BackColor, and base processing is skipped so the custom colour shows.
			if (m.Msg == WM_ERASEBKGND && base.Enabled)
			{
				using (Graphics graphics = Graphics.FromHdc(m.WParam))
				graphics.FillRectangle(new SolidBrush(BackColor), ClientRectangle);
			}
			else if (m.Msg == OCM_NOTIFY)
			{
				// After the base handles the notification, Checked is compared with the last seen
				// value, so toggles made in the native control also raise CheckedChanged.
				base.WndProc(ref m);
				if (_oldChecked != Checked)
				{
					_oldChecked = Checked;
					OnCheckedChanged(this, EventArgs.Empty);
				}
			}
			else
				base.WndProc(ref m);
		}
		protected override void OnCloseUp(EventArgs eventargs)
		{
			base.OnCloseUp(eventargs);
			// Closing the calendar resets the selection to index 0, the first entry after sorting.
			_selectedDatePartPositionsIndex = 0;
		}
		public event DatePartChangeEventHandler SelectedDatePartChanged;
		protected virtual void OnDatePartChanged(DatePartChangeEventArgs e)
		{
			if (SelectedDatePartChanged != null)
				SelectedDatePartChanged(this, e);
		}

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			base.OnKeyPress(e);

			// After as many digits as the part's format letters, e.g. two for "dd", a "." is sent
			// to move to the next part. A part absent from the format (CharLen -1) never advances.
			if (char.IsDigit(e.KeyChar) && SelectedDatePartPosition.CharLen > 0)
			{
				if (++_digitChars >= SelectedDatePartPosition.CharLen)
				{
					_digitChars = 0;
					SendKeys.Send(".");
				}
			}
			// Separators move the selection one part right, including the "." sent above once a
			// part is full.
			if (e.KeyChar == '/' || e.KeyChar == '.' || e.KeyChar == ',')
				ShiftDatePart(DatePartShiftDirection.Right);
		}
		int _digitChars = 0;
		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			if (!Focused)
				return;

			// Only unmodified keys navigate: Right, keypad decimal and minus move right, and Left
			// moves left.
			if (!(e.Shift || e.Alt || e.Control))
			{
				if (e.KeyCode == Keys.Right || e.KeyCode == Keys.Decimal || e.KeyCode == Keys.OemMinus)
					ShiftDatePart(DatePartShiftDirection.Right);
				if (e.KeyCode == Keys.Left)
					ShiftDatePart(DatePartShiftDirection.Left);
			}
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			// A click selects the part under the cursor only while the control is focused and
			// showing a value.
			if (Focused && e.Button == MouseButtons.Left && !ValueIsNull)
				SetSelectedDatePart(e.X);
		}

		/// <summary>
		/// Locates the part's first and last letter in FormatString, and Hour falls back from 'H'
		/// to 'h'. For dd.MM.yyyy, Month gives CharStartPosition 3, CharLen 2 and a pixel offset
		/// measured over the three characters before it. None matches no letter, so it stays -1.
		/// </summary>
		DatePartPosition GetDatePartPositionDatePart(DatePart datePart)
		{
			char datePartChar = ' ';

			switch (datePart)
			{
				case DatePart.Day:
					datePartChar = 'd';
					break;
				case DatePart.Hour:
					datePartChar = 'H';
					break;
				case DatePart.Minute:
					datePartChar = 'm';
					break;
				case DatePart.Month:
					datePartChar = 'M';
					break;
				case DatePart.Second:
					datePartChar = 's';
					break;
				case DatePart.Year:
					datePartChar = 'y';
					break;
			}

			int pos = -1;

			string formatString = this.FormatString;
			if (datePartChar != ' ')
			{
				pos = formatString.IndexOf(datePartChar);
				if (pos < 0 && datePartChar == 'H')
				{
					datePartChar = 'h';
					pos = formatString.IndexOf(datePartChar);
				}
			}
			if (pos < 0)
				return new DatePartPosition(datePart, -1, -1, -1);

			int lastIndex = formatString.LastIndexOf(datePartChar);
			int positionPixels = TextStartPosition + PositionToPixels(pos);
			
			return new DatePartPosition(datePart, positionPixels, lastIndex - pos + 1, pos);
		}

		private int PositionToPixels(int position)
		{
			// Measures the first position characters of the zero-filled format string in the
			// control's Font. The typographic format counts trailing spaces, so separators and
			// spaces add their width.
			System.Drawing.StringFormat format = new System.Drawing.StringFormat(System.Drawing.StringFormat.GenericTypographic);
			format.FormatFlags |= System.Drawing.StringFormatFlags.MeasureTrailingSpaces;
			return (int)_datePartMeasureGraphics.MeasureString(_measureFormatString.Substring(0, position), Font, Int32.MaxValue, format).Width;
		}

		protected override void OnFormatChanged(EventArgs e)
		{
			base.OnFormatChanged(e);
			InitDatePartPositions();
		}
		string _measureFormatString;
		void InitMeasureFormatString()
		{
			// Replaces every format letter with '0' so that offsets are measured with digit
			// widths; for example, dd.MM.yyyy becomes 00.00.0000.
			_measureFormatString = FormatString;
			_measureFormatString = _measureFormatString.Replace("d", "0");
			_measureFormatString = _measureFormatString.Replace("M", "0");
			_measureFormatString = _measureFormatString.Replace("y", "0");
			_measureFormatString = _measureFormatString.Replace("h", "0");
			_measureFormatString = _measureFormatString.Replace("H", "0");
			_measureFormatString = _measureFormatString.Replace("m", "0");
			_measureFormatString = _measureFormatString.Replace("s", "0");
		}

		void InitDatePartPositions()
		{
			// Builds seven entries, None plus six parts, and sorts them so that list order follows
			// text order. _measureFormatString must be set before any position is measured, since
			// PositionToPixels reads it.
			_datePartPositions = new List<DatePartPosition>(7);
			_datePartMeasureGraphics = CreateGraphics();
			_datePartMeasureGraphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
			InitMeasureFormatString();
			_datePartPositions.Add(GetDatePartPositionDatePart(DatePart.None));
			_datePartPositions.Add(GetDatePartPositionDatePart(DatePart.Day));
			_datePartPositions.Add(GetDatePartPositionDatePart(DatePart.Month));
			_datePartPositions.Add(GetDatePartPositionDatePart(DatePart.Year));
			_datePartPositions.Add(GetDatePartPositionDatePart(DatePart.Hour));
			_datePartPositions.Add(GetDatePartPositionDatePart(DatePart.Minute));
			_datePartPositions.Add(GetDatePartPositionDatePart(DatePart.Second));

			_datePartPositions.Sort(new DatePartPositionComparer());
		}
		protected void SetSelectedDatePartPositionsIndex(int i)
		{
			// Always resets the digit counter. Raises SelectedDatePartChanged only when the index
			// changes, reporting None as the old part when nothing was selected.
			_digitChars = 0;
			if (_selectedDatePartPositionsIndex != i)
			{
				DatePart oldDatePart = DatePart.None;
				if (_selectedDatePartPositionsIndex > -1)
					oldDatePart = _datePartPositions[_selectedDatePartPositionsIndex].DatePart;
				_selectedDatePartPositionsIndex = i;
				DatePartChangeEventArgs e = new DatePartChangeEventArgs(oldDatePart, _datePartPositions[i].DatePart);

				OnDatePartChanged(e);
			}
		}

		void ShiftDatePart(DatePartShiftDirection datePartShiftDirection)
		{
			if (_datePartPositions == null)
				InitDatePartPositions();

			int newDatePartPositionsIndex = _selectedDatePartPositionsIndex + (int)datePartShiftDirection;

			// Wraps at both ends. With seven entries, Left from 0 gives (-1 + 7) % 7 = 6, and
			// Right from 6 gives 0. Landing on None shifts once more in the same direction.
			newDatePartPositionsIndex = (newDatePartPositionsIndex + _datePartPositions.Count) % _datePartPositions.Count;
			SetSelectedDatePartPositionsIndex(newDatePartPositionsIndex);

			if (SelectedDatePart == DatePart.None)
				ShiftDatePart(datePartShiftDirection);
		}
		void SetSelectedDatePart(int x)
		{
			if (_datePartPositions == null)
				InitDatePartPositions();

			// Scans from the rightmost entry and selects the first present part that starts left
			// of x, which is the part containing the click. A click left of every part selects
			// nothing.
			for (int i = _datePartPositions.Count - 1; i > -1; i--)
			{
				if (_datePartPositions[i].Position > -1 && x > _datePartPositions[i].Position)
				{
					SetSelectedDatePartPositionsIndex(i);
					break;
				}
			}
		}

		private bool _oldChecked;
		public event EventHandler ValueRequiredChanged;
	}
}
