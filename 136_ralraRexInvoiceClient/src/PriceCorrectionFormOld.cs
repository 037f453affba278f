/*
 * Shows the lines of one saved invoice in a grid where the user can change the supplier price
 * without VAT and with VAT, then saves only the lines whose prices changed. Init must run before
 * the form is shown. It fills the bound list and keeps a snapshot of each line keyed by line id.
 * After each cell edit the handler passes the line, its snapshot and the bound property name to
 * the overridable OnPriceEdited hook and refreshes the row. OK compares every line with its
 * snapshot and saves the ones that differ.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using ralraRex.Invoice.BusinessObjects;
using ralraRex.Invoice.Server;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;

namespace ralraRex.Invoice.Client
{
	/// <summary>
	/// Корректировка цен поставщика в строках сохранённой накладной: цена без НДС и цена с НДС
	/// вводятся каждая сама по себе, суммы считает строка. ОК сохраняет изменённые строки
	/// (PriceCorrectionItemBl.Save) и закрывает форму с DialogResult.OK.
	/// </summary>
	public class PriceCorrectionFormOld : Form
	{
		protected readonly DataGridView grid;
		private readonly BindingList<PriceCorrectionItem> items = new BindingList<PriceCorrectionItem>();
		/// <summary>
		/// Snapshot of each line as loaded, keyed by ID_INVOICE_ITEM. The edit handler and OK both
		/// look lines up here, so every item in the bound list needs an entry. A repeated id would
		/// overwrite the earlier snapshot.
		/// </summary>
		private readonly Dictionary<long, PriceCorrectionItem> originals = new Dictionary<long, PriceCorrectionItem>();
		private readonly PriceCorrectionItemBl bl = new PriceCorrectionItemBl();
		/// <summary>
		/// Set by Init; when true, OK closes without saving anything.
		/// </summary>
		private bool readOnly;

		public PriceCorrectionFormOld()
		{
			Text = "Корректировка цен поставщика";
			Width = 900;
			Height = 480;

			grid = new DataGridView();
			grid.Dock = DockStyle.Fill;
			// Columns are declared by hand and bound through DataPropertyName, so only the eight
			// listed properties appear.
			grid.AutoGenerateColumns = false;
			grid.AllowUserToAddRows = false;
			grid.AllowUserToDeleteRows = false;
			grid.Columns.Add(NewColumn("GOODS_NAME", "Товар", true, 260));
			grid.Columns.Add(NewColumn("QUANTITY", "Кол-во", true, 70));
			// The two supplier price columns are the only editable ones; every other column is
			// created read-only.
			grid.Columns.Add(NewColumn("SUPPLIER_PRICE", "Цена пост. без НДС", false, 90));
			grid.Columns.Add(NewColumn("SUPPLIER_PRICE_VAT", "Цена пост. с НДС", false, 90));
			grid.Columns.Add(NewColumn("SUPPLIER_VAT_PER_UNIT", "НДС на ед.", true, 80));
			grid.Columns.Add(NewColumn("SUPPLIER_SUM", "Сумма без НДС", true, 90));
			grid.Columns.Add(NewColumn("SUPPLIER_VAT_SUM", "Сумма НДС", true, 80));
			grid.Columns.Add(NewColumn("SUPPLIER_SUM_VAT", "Сумма с НДС", true, 90));
			grid.CellEndEdit += grid_CellEndEdit;
			grid.DataSource = items;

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
			CancelButton = bCancel;

			Controls.Add(grid);
			Controls.Add(buttons);
		}

		/// <summary>
		/// Загружает строки накладной docId; в режиме, отличном от правки, цены только читаются.
		/// </summary>
		public void Init(Guid docId, EEditMode editMode, IGridController gridController)
		{
			// Any mode other than Edit both locks the grid and stops OK from saving.
			readOnly = editMode != EEditMode.Edit;
			grid.ReadOnly = readOnly;
			// Clearing both collections lets Init be called again on the same form without leaving
			// stale lines or snapshots.
			items.Clear();
			originals.Clear();

			// Line ids come back in ascending order, which becomes the grid order; each line is
			// then loaded on its own through the business layer.
			DataSet ids = CustomDataService.ExecText(
				"SELECT ID_INVOICE_ITEM FROM INVOICE_ITEM WHERE ID_INVOICE_GLOBAL = @ID_INVOICE_GLOBAL ORDER BY ID_INVOICE_ITEM",
				CustomDataService.CreateSqlParameter("@ID_INVOICE_GLOBAL", SqlDbType.UniqueIdentifier, docId)).AsDataSet();
			foreach (DataRow row in ids.Tables[0].Rows)
			{
				var item = bl.Load(Convert.ToInt64(row[0]));
				// A line that loads as null is skipped and gets no snapshot.
				if (item == null)
					continue;
				originals[item.ID_INVOICE_ITEM] = (PriceCorrectionItem)item.Clone();
				items.Add(item);
			}
		}

		/// <summary>
		/// Цена строки изменена пользователем (column - SUPPLIER_PRICE или SUPPLIER_PRICE_VAT).
		/// </summary>
		protected virtual void OnPriceEdited(PriceCorrectionItem item, PriceCorrectionItem original, string column)
		{
		}

		private void grid_CellEndEdit(object sender, DataGridViewCellEventArgs e)
		{
			// A negative row index is not a data row and is ignored.
			if (e.RowIndex < 0)
				return;
			var item = items[e.RowIndex];
			// The column's DataPropertyName tells the hook which price was edited. Read-only cells
			// never enter edit mode, so in practice only the two price columns reach this call.
			OnPriceEdited(item, originals[item.ID_INVOICE_ITEM], grid.Columns[e.ColumnIndex].DataPropertyName);
			// ResetItem raises a change notification for the row, so the grid redraws any values
			// the hook changed.
			items.ResetItem(e.RowIndex);
		}

		private void bOk_Click(object sender, EventArgs e)
		{
			// Commits a cell that is still in edit mode, so the comparison below sees the value
			// just typed.
			grid.EndEdit();
			if (!readOnly)
			{
				foreach (var item in items)
				{
					var original = originals[item.ID_INVOICE_ITEM];
					// A line is saved when either price differs from its snapshot. For example,
					// changing 100 to 110 and back to 100 causes no save.
					if (item.SUPPLIER_PRICE != original.SUPPLIER_PRICE || item.SUPPLIER_PRICE_VAT != original.SUPPLIER_PRICE_VAT)
						bl.Save(item);
				}
			}
			// OK is returned even in read-only mode, where nothing was saved.
			DialogResult = DialogResult.OK;
		}

		private static DataGridViewTextBoxColumn NewColumn(string name, string header, bool readOnly, int width)
		{
			var column = new DataGridViewTextBoxColumn();
			column.Name = name;
			column.DataPropertyName = name;
			column.HeaderText = header;
			column.ReadOnly = readOnly;
			column.Width = width;
			return column;
		}
	}
}
