/*
 * Edits the supplier-margin entries of one invoice line in an unbound grid with the columns
 * number, price, percent and sum. The constructor copies each SupplierMargins entry into a row. OK
 * clears the line's entries and rebuilds them from the rows, so rows deleted in the grid are
 * dropped. Cancel leaves the line untouched.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ralraRex.Invoice.BusinessObjects;

namespace ralraRex.Invoice.Client
{
	/// <summary>
	/// Цены поставщиков строки накладной: номер, цена, процент наценки и сумма. ОК записывает список
	/// в строку.
	/// </summary>
	public class SupplierMarginsForm : Form
	{
		private readonly INVOICE_ITEM _item;
		private readonly DataGridView grid;

		public SupplierMarginsForm(INVOICE_ITEM item)
		{
			_item = item;
			Text = "Цены поставщиков";
			Width = 520;
			Height = 320;
			StartPosition = FormStartPosition.CenterParent;

			grid = new DataGridView();
			grid.Dock = DockStyle.Fill;
			// ValueType makes the grid parse the typed text into these types, so OK reads numbers
			// rather than strings.
			grid.Columns.Add(NewColumn("NUMBER", "№", typeof(int)));
			grid.Columns.Add(NewColumn("PRICE", "Цена", typeof(decimal)));
			grid.Columns.Add(NewColumn("PERCENT", "Наценка, %", typeof(decimal)));
			grid.Columns.Add(NewColumn("SUM", "Сумма", typeof(decimal)));
			if (item.SupplierMargins != null)
			{
				// The dictionary key becomes the number column; the tuple's items fill price,
				// percent and sum in that order.
				foreach (KeyValuePair<int, Tuple<decimal, decimal, decimal>> margin in item.SupplierMargins)
					grid.Rows.Add(margin.Key, margin.Value.Item1, margin.Value.Item2, margin.Value.Item3);
			}

			var buttons = new FlowLayoutPanel();
			buttons.Dock = DockStyle.Bottom;
			buttons.FlowDirection = FlowDirection.RightToLeft;
			buttons.Height = 34;
			var bCancel = new Button();
			bCancel.Text = "Отмена";
			bCancel.DialogResult = DialogResult.Cancel;
			var bOk = new Button();
			bOk.Text = "ОК";
			bOk.Click += bOk_Click;
			buttons.Controls.Add(bCancel);
			buttons.Controls.Add(bOk);
			AcceptButton = bOk;
			CancelButton = bCancel;

			Controls.Add(grid);
			Controls.Add(buttons);
		}

		private static DataGridViewTextBoxColumn NewColumn(string name, string header, Type type)
		{
			var column = new DataGridViewTextBoxColumn();
			column.Name = name;
			column.HeaderText = header;
			column.ValueType = type;
			return column;
		}

		private void bOk_Click(object sender, EventArgs e)
		{
			grid.EndEdit();
			// The entries are cleared before the rows are read, so the grid's rows fully replace
			// the previous list.
			_item.ClearSupplierMargins();
			foreach (DataGridViewRow row in grid.Rows)
			{
				// The blank new-entry row and any row without a number are skipped. For example, a
				// row with price 5 but an empty number is lost.
				if (row.IsNewRow || row.Cells[0].Value == null)
					continue;
				// Empty price, percent or sum cells are stored as 0 through ToDecimal.
				_item.AddSupplierMargin(Convert.ToInt32(row.Cells[0].Value), ToDecimal(row.Cells[1].Value),
					ToDecimal(row.Cells[2].Value), ToDecimal(row.Cells[3].Value));
			}
			DialogResult = DialogResult.OK;
		}

		private static decimal ToDecimal(object value)
		{
			// A null cell value means the user left the cell empty.
			return value == null ? 0m : Convert.ToDecimal(value);
		}
	}
}
