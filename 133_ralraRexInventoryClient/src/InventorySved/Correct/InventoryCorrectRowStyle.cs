/*
 * Grid row style that colours inventory rows by surplus or shortage. The constructor reads the
 * on/off switch and both colours once, from an XML document returned by the business layer. For
 * each row, SetRowStyle takes the before-processing quantities for PROC rows or the current ones
 * for SAVE rows, and lets GetColor override the back colour. Rows in any other state keep their
 * colour, and so do all rows while colouring is off.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Xml;
using ralraRex.MetaData.Core;
using Utils = ralraRex.MetaData.Core.Utils;

namespace ralraRex.Inventory.Client.InventorySved.Correct
{
	public class InventoryCorrectRowStyle : IRowStyle
	{
		public Color ColorShortage
		{
			get; private set;
		}

		public Color ColorExcess
		{
			get; private set;
		}

		public bool UseColoring
		{
			get; set;
		}

		private INVENTORY_SVED_BL bl = new INVENTORY_SVED_BL();

		public InventoryCorrectRowStyle()
		{
			// If the XML or its root is missing, UseColoring stays false, so SetRowStyle never
			// changes any row.
			XmlDocument doc = bl.GetRowColors();

			if (doc == null)
				return;

			XmlElement xel = doc.DocumentElement;
			if (xel == null)
				return;

			var list = xel.OfType<XmlNode>();

			var xn = list.FirstOrDefault(i => string.Compare(i.Name, "USE_INVENTORY_COLORS", false) == 0);
			if (xn != null)
			{
				// Only the text 1 turns colouring on; any other value, or a missing node, leaves
				// it off.
				if (string.Compare(xn.InnerText, "1", true) == 0)
				{
					UseColoring = true;
				}
			}

			var xnEx = list.FirstOrDefault(i => string.Compare(i.Name, "COLOR_INVENTORY_EXCESS", false) == 0);
			if (xnEx != null && !string.IsNullOrWhiteSpace(xnEx.InnerText))
			{
				// The text is read as an integer ARGB value and its alpha is forced to 255, so the
				// colour is always opaque. Text that is not a number makes int.Parse throw out of
				// the constructor.
				ColorExcess = Color.FromArgb(255, Color.FromArgb(int.Parse(xnEx.InnerText)));
			}
			else
			{
				ColorExcess = Color.PaleGreen;
			}

			var xnSh = list.FirstOrDefault(i => string.Compare(i.Name, "COLOR_INVENTORY_SHORTAGE", false) == 0);
			if (xnSh != null && !string.IsNullOrWhiteSpace(xnSh.InnerText))
			{
				ColorShortage = Color.FromArgb(255, Color.FromArgb(int.Parse(xnSh.InnerText)));
			}
			else
			{
				ColorShortage = Color.Pink;
			}
		}

		public void SetRowStyle(DataRow row, RowStyleEvent rowStyle)
		{
            if (UseColoring)
            {
                string docState = row.GetString("DOC_STATE");
                if (string.Compare(docState, "PROC", false) == 0)
                {
                    decimal shortage = Utils.GetDecimal(row, "QUANTITY_SHORTAGE_BEFORE_PROC");
                    decimal excess = Utils.GetDecimal(row, "QUANTITY_EXCESS_BEFORE_PROC");
                    decimal Q = Utils.GetDecimal(row, "QUANTITY");
                    Color col = rowStyle.BackColor;
                    GetRowColor(shortage, excess, ref col, Q);
                    rowStyle.BackColor = col;
                }
                else if (String.Compare(docState, "SAVE", false) == 0)
                {
                    decimal shortage = Utils.GetDecimal(row, "QUANTITY_SHORTAGE");
                    decimal excess = Utils.GetDecimal(row, "QUANTITY_EXCESS");
                    decimal Q = Utils.GetDecimal(row, "QUANTITY");
                    Color col = rowStyle.BackColor;
                    GetRowColor(shortage, excess, ref col, Q);
                    rowStyle.BackColor = col;
                }
            }
		}


		public void GetRowColor(decimal QUANTITY_SHORTAGE, decimal QUANTITY_EXCESS, ref Color result, decimal QUANTITY)
		{
			decimal shortage = QUANTITY_SHORTAGE;
			decimal excess = QUANTITY_EXCESS;
            GetColor(QUANTITY, excess, shortage, ref result);
		}


		private void GetColor(decimal QUANTITY, decimal excess, decimal shortage, ref Color result)
		{
            if (excess > 0)
			{
                result = ColorExcess;
			}

			// Shortage is checked last, so it wins when both values are positive, and a QUANTITY
			// of 0 also counts as shortage. Example: excess 2, shortage 0 and quantity 5 give
			// ColorExcess; excess 0, shortage 0 and quantity 0 give ColorShortage; excess 0,
			// shortage 0 and quantity 3 keep the incoming colour.
			if (shortage > 0 || QUANTITY == 0)
			{
                result = ColorShortage;
			}
		}
	}
}
