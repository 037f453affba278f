/*
 * Grid actions for the defectura list: putting selected goods on a stop list, opening the stop
 * list form, marking goods deleted or restoring them, clearing deleted goods, and showing stock
 * for one item. Each row-changing action calls a stored procedure per selected row through
 * DataService_BL, then edits the bound DataTable. The loop is wrapped in
 * BeginDataUpdate/EndDataUpdate through the helper class. A row counts as deleted when
 * DATE_DELETED is not DateTime.MinValue. Store, contractor and the show-deleted state come from
 * the DefecturaFilterComponent on the plugin form, and stock windows are cached per plugin form.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using DevExpress.XtraEditors;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Server;
using ralraRex.CommonEx.Base.BlUtils;
using ralraRex.CommonEx.Base;
using ralraRex.CommonEx.StockFilter.New;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Client.Core.Store;
using ralraRex.Client.Core;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;

namespace ralraRex.Dictionary.Client.Defectura
{
	/// <summary>
	/// An action that is never enabled and whose Execute does nothing.
	/// </summary>
	public class DefecturaRefresh : IPluginGridAction
	{
		#region IPluginGridAction Members

		public void Execute(IGridController gridController, DataRow row)
		{
		}

		public bool IsEnabled(IGridController gridController, DataRow row)
		{
			return false;
		}
		#endregion
	}

	/// <summary>
	/// These helpers reach through the interfaces to the concrete PluginFormView and
	/// GridController; the direct casts throw on any other implementation.
	/// </summary>
	public class DefecturaGridViewDataSourceManipulation
	{
		public static DefecturaFilterComponent GetFilterComponent(IGridController controller)
		{
			// The as cast yields null when the form holds no DefecturaFilterComponent.
			return ((PluginFormView)controller.PluginForm).FindControl(typeof(DefecturaFilterComponent)) as DefecturaFilterComponent;
		}

		private static GridView GetGridView(IGridController controller)
		{
			return ((GridController)controller).GridView;
		}

		private static int GetRowHandle(DataRow row, IGridController controller)
		{
			GridView view = GetGridView(controller);

			// Maps the row's position in the DataTable to the view's row handle, which can differ
			// from that index when the view sorts or groups.
			return view.GetRowHandle(controller.DataSource.Rows.IndexOf(row));
		}

		public static void DeleteRow(DataRow row, IGridController controller)
		{
			controller.DataSource.Rows.Remove(row);
		}

		public static void RefreshRow(DataRow row, IGridController controller)
		{
			GridView view = GetGridView(controller);
			int handle = GetRowHandle(row, controller);

			view.RefreshRow(handle);
		}

		public static void BeginUpdate(IGridController controller)
		{
			GridView view = GetGridView(controller);

			view.BeginDataUpdate();
		}

		public static void EndUpdate(IGridController controller)
		{
			GridView view = GetGridView(controller);

			view.EndDataUpdate();
		}
	}

	public class InsertGoodsIntoStopList : IPluginGridAction
	{
		#region IPluginGridAction Members

		public void Execute(IGridController gridController, DataRow row)
		{
			var controller = new DataService_BL();

			// EndUpdate runs in finally so a failing procedure call does not leave the view
			// locked; rows already processed stay removed.
			DefecturaGridViewDataSourceManipulation.BeginUpdate(gridController);

			try
			{
				foreach (DataRow dr in gridController.SelectedRows())
				{
					long idGoods = Utils.GetLong(dr, "ID_GOODS");
					Guid idGoodsClassifier = Utils.GetGuid(dr, "ID_GOODS_CLASSIFIER");

					// A zero goods id is sent as NULL, while the classifier Guid is passed as text
					// even when empty.
					controller.Execute(string.Format("exec usp_defectura_stop_item {0}, {1}",
						idGoods == 0 ? "NULL" : idGoods.ToString(),
						idGoodsClassifier.GuidToString()));

					// Each stopped row leaves the grid right after its own procedure call.
					DefecturaGridViewDataSourceManipulation.DeleteRow(dr, gridController);
				}
			}
			finally
			{
				DefecturaGridViewDataSourceManipulation.EndUpdate(gridController);
			}
		}

		public bool IsEnabled(IGridController gridController, DataRow row)
		{
			// Enabled only when at least one row is selected.
			return gridController.SelectedRows() != null && gridController.SelectedRows().Count > 0;
		}
		#endregion
	}

	public class DeleteGoodsFromStopList : IPluginGridAction
	{
		#region IPluginGridAction Members

		public void Execute(IGridController gridController, DataRow row)
		{
			using (StopListForm form = new StopListForm())
			{
				form.Init();
				form.ShowDialog();
			}
			// Reloads the grid after the dialog closes so it reflects whatever the form changed.
			gridController.RefreshData();
		}

		public bool IsEnabled(IGridController gridController, DataRow row)
		{
			return true;
		}
		#endregion
	}

	public class DeleteSelectedGoodsFromDefecturaAction : IPluginGridAction
	{
		#region IPluginGridAction Members

		public void Execute(IGridController gridController, DataRow row)
		{
			var controller = new DataService_BL();

			DefecturaFilterComponent filterComponent = DefecturaGridViewDataSourceManipulation.GetFilterComponent(gridController);

			DefecturaGridViewDataSourceManipulation.BeginUpdate(gridController);

			try
			{
				foreach (DataRow dr in gridController.SelectedRows())
				{
					DateTime deleted = Utils.GetDate(dr, "DATE_DELETED");

					// Rows already deleted are skipped, so on a mixed selection only live rows are
					// sent to the procedure.
					if (deleted != DateTime.MinValue)
						continue;

					long idGoods = Utils.GetLong(dr, "ID_GOODS");
					Guid idGoodsClassifier = Utils.GetGuid(dr, "ID_GOODS_CLASSIFIER");

					// Zero store, goods and contractor ids and an empty classifier are sent as
					// NULL; the current user's Guid is the fourth argument.
					controller.Execute(string.Format("EXEC USP_DEFECTURA_DELETE_ITEM {0}, {1}, {2}, {3}, {4}",
						filterComponent.IdStore == 0 ? "NULL" : filterComponent.IdStore.ToString(),
						idGoods == 0 ? "NULL" : idGoods.ToString(),
						idGoodsClassifier == Guid.Empty ? "NULL" : idGoodsClassifier.GuidToString(),
						SecurityContextEx.USER_GUID.GuidToString(),
						filterComponent.IdContractor == 0 ? "NULL" : filterComponent.IdContractor.ToString()));

					// The local row is stamped with the client clock so the row style and the
					// enable checks treat it as deleted without a reload; with ShowDeleted it
					// stays and is repainted, otherwise it is removed.
					dr["DATE_DELETED"] = DateTime.Now;

					if (filterComponent.ShowDeleted)
						DefecturaGridViewDataSourceManipulation.RefreshRow(dr, gridController);
					else
						DefecturaGridViewDataSourceManipulation.DeleteRow(dr, gridController);
				}
			}
			finally
			{
				DefecturaGridViewDataSourceManipulation.EndUpdate(gridController);
			}
		}

		public bool IsEnabled(IGridController gridController, DataRow row)
		{
			// Becomes true once a selected row without a deletion date is found, so the action is
			// enabled only when at least one selected row can still be deleted.
			bool deletedPresent = false;

			foreach (DataRow dr in gridController.SelectedRows())
			{
				if (Utils.GetDate(dr, "DATE_DELETED") == DateTime.MinValue)
				{
					deletedPresent = true;
					break;
				}
			}

			return gridController.SelectedRows().Count > 0 && deletedPresent;
		}
		#endregion
	}

	public class RestoreSelectedGoodsFromDefecturaAction : IPluginGridAction
	{
		#region IPluginGridAction Members

		public void Execute(IGridController gridController, DataRow row)
		{
			var controller = new DataService_BL();

			DefecturaFilterComponent filterComponent = DefecturaGridViewDataSourceManipulation.GetFilterComponent(gridController);

			DefecturaGridViewDataSourceManipulation.BeginUpdate(gridController);

			try
			{
				foreach (DataRow dr in gridController.SelectedRows())
				{
					DateTime deleted = Utils.GetDate(dr, "DATE_DELETED");

					// Only rows that carry a deletion date are restored.
					if (deleted == DateTime.MinValue)
						continue;

					long idGoods = Utils.GetLong(dr, "ID_GOODS");
					Guid idGoodsClassifier;

					idGoodsClassifier = Utils.GetGuid(dr, "ID_GOODS_CLASSIFIER");

					controller.Execute(string.Format("EXEC usp_defectura_restore_item {0}, {1}, {2}",
						idGoods == 0 ? "NULL" : idGoods.ToString(),
						idGoodsClassifier == Guid.Empty ? "NULL" : idGoodsClassifier.GuidToString(),
						SecurityContextEx.USER_GUID.GuidToString()));

					// Resetting to MinValue marks the row live again locally; with ShowDeleted off
					// the restored row is removed from the data source, as in the delete action.
					dr["DATE_DELETED"] = DateTime.MinValue;

					if (filterComponent.ShowDeleted)
						DefecturaGridViewDataSourceManipulation.RefreshRow(dr, gridController);
					else
						DefecturaGridViewDataSourceManipulation.DeleteRow(dr, gridController);
				}
			}
			finally
			{
				DefecturaGridViewDataSourceManipulation.EndUpdate(gridController);
			}
		}

		public bool IsEnabled(IGridController gridController, DataRow row)
		{
			// True once any selected row has a deletion date.
			bool notDeletedPresent = false;

			foreach (DataRow dr in gridController.SelectedRows())
			{
				if (Utils.GetDate(dr, "DATE_DELETED") != DateTime.MinValue)
				{
					notDeletedPresent = true;
					break;
				}
			}

			return gridController.SelectedRows().Count > 0 && notDeletedPresent;
		}
		#endregion
	}

	public class ClearDeletedDefecturaGoodsAction : IPluginGridAction
	{
		#region IPluginGridAction Members

		public void Execute(IGridController gridController, DataRow row)
		{
			DataService_BL controller = new DataService_BL();
			// A single call with the current user's Guid, independent of the selection, followed
			// by a full reload of the grid.
			controller.Execute(string.Format("exec usp_defectura_deleted_clear {0}", SecurityContextEx.USER_GUID.GuidToString()));
			gridController.RefreshData();
		}

		public bool IsEnabled(IGridController gridController, DataRow row)
		{
			return true;
		}
		#endregion
	}

	static class StockCache
	{
		/// <summary>
		/// Reuses one stock window per plugin form. An entry whose StockFilter is disposed is
		/// dropped and rebuilt. New wrappers get settings saving turned off and ApplySettings(null)
		/// before being cached. Entries are removed only in that disposed case, so each form stays
		/// referenced by the static dictionary until then.
		/// </summary>
		public static StockShowWrapper GetStockShowWrapper(IPluginForm form)
		{
			if (Cache.ContainsKey(form) && Cache[form].StockFilter.IsDisposed)
				Cache.Remove(form);

			if (!Cache.ContainsKey(form))
			{
				var stockShowWrapper = new StockShowWrapper(false);

				stockShowWrapper.StockFilter.AllowSettingsSave = false;
				stockShowWrapper.StockFilter.ApplySettings(null);

				Cache.Add(form, stockShowWrapper);
			}

			return Cache[form];
		}

		static readonly Dictionary<IPluginForm, StockShowWrapper> Cache = new Dictionary<IPluginForm, StockShowWrapper>();
	}

	public class ShowStockSelectedGoodsDefecturaAction : IPluginGridAction
	{
		#region IPluginGridAction Members

		public bool IsEnabled(IGridController grid, DataRow row)
		{
			if (grid == null)
				return false;

			var selectedRows = grid.SelectedRows();

			// Exactly one selected row is required; a null grid or a null selection disables the
			// action.
			return selectedRows != null && selectedRows.Count == 1;
		}

		public void Execute(IGridController grid, DataRow row)
		{
			// Without a passed row the first selected row is used; with no selection nothing
			// happens.
			if (row == null)
			{
				var selectedRows = grid.SelectedRows();

				if (selectedRows.Count > 0)
					row = selectedRows[0];

				if (row == null)
					return;
			}

			var wrapper = StockCache.GetStockShowWrapper(grid.PluginForm);

			wrapper.StockFilter.BeginUpdate();
			try
			{
				var goodsName = Utils.GetString(row, "GOODS_NAME");

				// A non-empty classifier Guid switches the quick filter to classifier mode, but
				// GOODS_NAME is the filter text in both cases; the change sits between BeginUpdate
				// and EndUpdate.
				var isClassifier = Utils.GetGuid(row, "ID_GOODS_CLASSIFIER") != Guid.Empty;

				wrapper.StockFilter.SetFilterText(isClassifier ? QuickStockFilterType.GoodsClassifier : QuickStockFilterType.GoodsName, goodsName);
			}
			finally
			{
				wrapper.StockFilter.EndUpdate();
			}

			wrapper.Show();
		}
		#endregion
	}
}
