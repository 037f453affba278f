/*
 * Shows the adprice scale rows of the record selected in the master grid in a second grid whose
 * condition columns are built at run time. Initialize finds both grids, hooks OnPageLoaded to the
 * dynamic grid and records the columns declared in its metadata as persistent. On each page load
 * the old table is disposed and projections are loaded for the master row id, with their
 * conditions sorted. A new DataTable then gets five fixed columns, one string column per distinct
 * condition field from CreateColumns, and one row per projection from FillData. Grid columns that
 * are neither persistent nor current condition fields are removed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.Pricing.BusinessObjects.AdpriceScale;
using ralraRex.Pricing.Server;

namespace ralraRex.Pricing.Client.AdpriceScale
{
	public class DynamicScaleTypes : UserControl, IPluginComponent
	{
		private GridController _dynamicGridController;
		private GridController _masterGridController;
		/// <summary>
		/// Field names of the columns declared in the dynamic grid's metadata; CreateColumns never
		/// removes these from the view.
		/// </summary>
		private readonly HashSet<string> _persistentColumns = new HashSet<string>();

		//--------------------------------------------------------------------
		public Control Control
		{
			get { return this; }
		}
		//--------------------------------------------------------------------
		public MetaComponent MetaComponent { get; private set; }
		//--------------------------------------------------------------------
		private void OnPageLoaded(object sender, PageLoadEventAgrs args)
		{
			// BeginUpdate paired with EndUpdate in finally keeps the view from redrawing while
			// columns and data source change, and this also holds on the early return.
			_dynamicGridController.GridView.BeginUpdate();
			try
			{
				if (_dynamicGridController.DataSource != null)
				{
					_dynamicGridController.DataSource.Dispose();
				}
				_dynamicGridController.DataSource = null;

				long masterRowId = _masterGridController.RowId();
				// A non-positive id means no master row is selected, so the grid is left with no
				// data source.
				if (masterRowId <= 0)
				{
					return;
				}

				var adpriceScaleBl = new PRICING_ADPRICE_SCALE_BL();
				List<AdpriceScaleProjection> projections = adpriceScaleBl.LoadAdpriceScaleProjections(masterRowId);
				foreach (AdpriceScaleProjection projection in projections)
				{
					// Sorting by Name then Value sets the order in which condition fields first
					// appear, which gives the column order, and the order of the texts joined in
					// each cell.
					List<ConditionProjection> conditions = projection.Conditions.OrderBy(p => p.Name).ThenBy(p => p.Value).ToList();
					projection.Conditions = conditions;
				}

				var foDataTable = new DataTable {TableName = _dynamicGridController.MetaGrid.Mnemocode};
				// These five columns must stay first and in this order: FillData writes indexes 0
				// to 4 by position and treats every later column as a condition field.
				foDataTable.Columns.Add("Id", typeof (long));
				foDataTable.Columns.Add("Priority", typeof (int));
				foDataTable.Columns.Add("MinPercent", typeof (decimal));
				foDataTable.Columns.Add("NormalPercent", typeof (decimal));
				foDataTable.Columns.Add("MaxPercent", typeof (decimal));
				CreateColumns(projections, foDataTable);
				FillData(projections, foDataTable);

				_dynamicGridController.DataSource = foDataTable;
			}
			finally
			{
				_dynamicGridController.GridView.EndUpdate();
			}
		}
		//--------------------------------------------------------------------
		private void CreateColumns(List<AdpriceScaleProjection> projections, DataTable table)
		{
			if (projections == null)
			{
				throw new ArgumentNullException("projections");
			}
			if (table == null)
			{
				throw new ArgumentNullException("table");
			}

			var uniqueColumns = new HashSet<string>();
			foreach (ConditionProjection condition in projections.SelectMany(p => p.Conditions).Distinct())
			{
				// Several conditions can share a field name; only the first adds a column, so no
				// table column name is added twice.
				if (!uniqueColumns.Add(condition.FieldName))
				{
					continue;
				}

				table.Columns.Add(condition.FieldName, typeof (string));

				// The view keeps its columns between loads, so a grid column is created only when
				// none exists for this field, and its caption comes from the first condition seen
				// with that field.
				if (_dynamicGridController.GridView.Columns.All(c => c.FieldName != condition.FieldName))
				{
					var column = new GridColumn
					{
						FieldName = condition.FieldName,
						Caption = condition.Name,
						Visible = true,
						MinWidth = 100,
						Width = 200
					};

					_dynamicGridController.GridView.Columns.Add(column);
				}
			}

			foreach (var column in _dynamicGridController.GridView.Columns.ToList())
			{
				// Ищем колонки должные быть удалены. Тоесть набор текущих колонок не должен содержать ни колонок постоянных, ни колонок временных,
				// если по каким-либо причинам колонку требуется удалить.
				if (!_persistentColumns.Contains(column.FieldName) && !uniqueColumns.Contains(column.FieldName))
				{
					// Example: if the previous master row had conditions on field A and the
					// current one only on B, the column for A is dropped here while the metadata
					// columns stay.
					_dynamicGridController.GridView.Columns.Remove(column);
				}
			}
		}
		//--------------------------------------------------------------------
		private void FillData(List<AdpriceScaleProjection> projections, DataTable table)
		{
			if (projections == null)
			{
				throw new ArgumentNullException("projections");
			}
			if (table == null)
			{
				throw new ArgumentNullException("table");
			}

			// One buffer is reused for every row; Rows.Add copies the values into a new row, and
			// the buffer is cleared afterwards so nothing carries over to the next projection.
			var values = new object[table.Columns.Count];
			foreach (AdpriceScaleProjection projection in projections)
			{
				values[0] = projection.Id;
				values[1] = projection.Priority;
				values[2] = projection.MinPercent;
				values[3] = projection.NormalPercent;
				values[4] = projection.MaxPercent;
				for (int i = 5; i < table.Columns.Count; i++)
				{
					int i1 = i;
					// A DataColumn's Caption defaults to its ColumnName, which here is the
					// condition field name. Example: conditions on that field with texts A and B
					// give the cell "A; B", and a projection with none gets an empty cell.
					values[i1] = string.Join("; ", projection.Conditions.Where(c => string.Equals(c.FieldName, table.Columns[i1].Caption)).Select(c => c.Text));
				}
				table.Rows.Add(values);
				for (int i = 0; i < values.Length; i++)
				{
					values[i] = null;
				}
			}
		}
		//--------------------------------------------------------------------
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Unhooks the handler so the grid controller stops calling into a disposed
				// control.
				_dynamicGridController.PageLoaded -= OnPageLoaded;
			}
			base.Dispose(disposing);
		}
		//--------------------------------------------------------------------
		public void RefreshData()
		{
		}
		//--------------------------------------------------------------------
		public void Initialize(IPluginForm pluginForm, MetaComponent metaComponent)
		{
			if (pluginForm == null)
			{
				throw new ArgumentNullException("pluginForm");
			}
			if (metaComponent == null)
			{
				throw new ArgumentNullException("metaComponent");
			}
			MetaComponent = metaComponent;

			_masterGridController = pluginForm.Grid("MASTER") as GridController;
			if (_masterGridController == null)
			{
				throw new InvalidOperationException("Не найден грид 'MASTER'");
			}

			_dynamicGridController = pluginForm.Grid("DynamicScaleTypes") as GridController;
			if (_dynamicGridController == null)
			{
				throw new InvalidOperationException("Не найден грид 'DynamicScaleTypes'");
			}
			_dynamicGridController.PageLoaded += OnPageLoaded;

			if (_dynamicGridController.GridView == null)
			{
				throw new InvalidOperationException("_paramsGridController.GridView is null");
			}

			// Clearing first stops a repeated Initialize from keeping persistent names taken from
			// an earlier grid.
			_persistentColumns.Clear();
			foreach (MetaGridColumn column in _dynamicGridController.MetaGrid.Columns)
			{
				_persistentColumns.Add(column.FieldName);
			}
		}
		//--------------------------------------------------------------------
		public void EditParameters(MetaComponent metaComponent)
		{
		}
		//--------------------------------------------------------------------
		public bool UseMinDate
		{
			get { return false; }
		}
	}
}
