/*
 * An owner-drawn drop-down list of last-lot records. Init fills the items and sizes every row by
 * measuring a fixed three-line sample text, with the first line in bold. OnDrawItem paints each
 * lot's group name in bold at the row's top-left corner. It then draws the lot's ToString text
 * with that name removed: the first line goes to the right of the bold name, and later lines are
 * stacked below it. The ItemHeight set in Init must be tall enough for the lines that OnDrawItem
 * stacks.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using ralraRex.Pricing.Compilation;

namespace ralraRex.Invoice.Client.Controls
{
	/// <summary>
	/// Выбор последней поставки
	/// </summary>
	public class LastSupplyComboBox : ComboBox
	{
		public LastSupplyComboBox()
		{
			// DropDownList blocks typed text, so only listed lots can be chosen. OwnerDrawFixed
			// gives every row the same ItemHeight and raises DrawItem for each row.
			DropDownStyle = ComboBoxStyle.DropDownList;
			DrawMode = DrawMode.OwnerDrawFixed;
			DrawItem += OnDrawItem;
		}

		/// <summary>
		/// Добавляет в комбобокс поставки в качестве элементов
		/// </summary>
		/// <param name="lots">поставки</param>
		public void Init(List<LAST_LOT_INFO> lots)
		{
			Items.Clear();
			// With null or empty input the list stays empty, and the previous ItemHeight and size
			// are kept.
			if (lots == null || lots.Count == 0)
				return;

			Items.AddRange(lots.ToArray());
			Margin = new Padding(2, 2, 2, 2);

			#region компенсируем жирный финиш у Ассортиментного плана

			// Used only for measuring: its three lines stand in for the largest row that
			// OnDrawItem is expected to draw.
			string assortment = "Ассортиментный план: 00000.00\r\n88.88.8888\r\nМебельная фабрика им. Фрунзе";

			bool bold = true;
			int height = 0;
			int width = 0;

			using (StringReader reader = new StringReader(assortment.ToString()))
			{
				string line;
				while ((line = reader.ReadLine()) != null)
				{
					// Reading Handle creates the window handle if it does not exist yet, so
					// measuring works before the control is shown.
					Size size = Graphics.FromHwnd(Handle)
					                    .MeasureString(line,
					                                   (bold) ? new Font(Font, FontStyle.Bold) : Font).ToSize();
					height += size.Height;
					if (width < size.Width)
						width = size.Width;

					// Only the first line is measured in bold, matching the bold first line in
					// OnDrawItem.
					bold = false;
				}
			}
			// Row height is the sum of the line heights; for example, three lines of 15 px give an
			// ItemHeight of 45.
			ItemHeight = height;

			// The control only grows to fit the sample and never shrinks.
			if (Width < width)
				this.Width = width;
			if (Height < height)
				this.Height = height;

			#endregion
		}

		/// <summary>
		/// Рисует элемент комбобокса
		/// </summary>
		private void OnDrawItem(object sender, DrawItemEventArgs e)
		{
			bool selected = (e.State & DrawItemState.Selected) == DrawItemState.Selected;

			// Index -1 means there is no item to paint.
			if (Items.Count == 0 || e.Index == -1)
				return;

			e.DrawBackground();
			e.DrawFocusRectangle();

			var lot = (LAST_LOT_INFO) Items[e.Index];
			string str = lot.ToString();
			string supplier = lot.Group.GROUP_NAME;

			// закрасим ассортиментный план
			str = str.Replace(supplier, string.Empty);
			// Replace strips every occurrence of the group name from the text. The name's bold
			// size, measured below, then decides where the rest of the text starts.
			Size assortmentSize;
			using (Font assortmentFont = new Font(Font, FontStyle.Bold))
			using (Brush background = new SolidBrush((selected) ? BackColor : Color.Navy))
			{
				// When selected, the name is painted in BackColor so it stands out on the
				// highlight; otherwise it is painted navy.
				SizeF assortmentStringSize = e.Graphics.MeasureString(supplier, assortmentFont);
				assortmentSize = assortmentStringSize.ToSize();
				e.Graphics.DrawString(supplier, assortmentFont, background, e.Bounds.Left, e.Bounds.Top);
			}

			// выведем объект комбобокса в элемент комбобокса
			bool bold = true;
			int top = e.Bounds.Top;

			using (StringReader reader = new StringReader(str))
			{
				string line;

				using(Brush textPen = new SolidBrush((selected) ? BackColor : Color.FromArgb(64, 64, 64)))
				while ((line = reader.ReadLine()) != null)
				{
					// The first line is shifted by the bold name's width; for example, a name 80
					// px wide at Left 0 starts the text at x 80.
					e.Graphics.DrawString(line, Font, textPen,
					                      (bold) ? e.Bounds.Left + assortmentSize.Width : e.Bounds.Left, top);

					// After the first line, top advances by the bold name's height; after later
					// lines, by each line's own height.
					top += (bold) ? assortmentSize.Height : e.Graphics.MeasureString(line, Font).ToSize().Height;

					bold = false;
				}
			}
		}
	}
}
