/*
 * Distributes the goods of the selected invoices across stores. Execute collects the processed
 * rows, opens the Movement plugin in place, loads each invoice's items, turns them into remains
 * and hands them to MatrixDistribution, which creates the movements. The movement grid is then
 * reloaded and the last movement created is selected.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

using ralraRex.CommonEx.Controls;
using ralraRex.CommonEx.Controls.Forms;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.MetaData.Cache;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.Enums;
using ralraRex.Movement.BusinessObjects;
using ralraRex.Movement.Client;
using ralraRex.Movement.Server;

namespace ralraRex.Movement.Client
{
	/// <summary>
	/// Распределение товара по складам из накладной.
	/// </summary>
	public class DistributionGoodsToStorefromInvoice : IPluginGridAction
	{
		public void Execute(IGridController gridController, DataRow row)
		{
			BaseDocumentType type = BaseDocumentTypeDescription.GetDocumentType(gridController.PluginForm.MetaPlugin.Mnemocode);
			BaseDocumentTypeDescription dtd = new BaseDocumentTypeDescription(type);

			// Keyed by the row itself, so each selected row is taken only once.
			Dictionary<DataRow, Int64> selectedDocs = new Dictionary<DataRow, Int64>();

			foreach (var selected in gridController.SelectedRows())
			{
				Int64 selectedStore = Utils.GetLong(selected, dtd.IdStoreField.Split('.').Last());
				String state = Utils.GetString(selected, dtd.DocumentStateField);

				if (state != "PROC")
				{
					continue;
				}

				selectedDocs.Add(selected, selectedStore);
			}

			// Without a processed row, the Movement plugin is not opened.
			if (selectedDocs.Count == 0)
			{
				return;
			}

			AppManager.Execute("Movement", EFormKind.INPLACE);
			var movementPluginForm = AppManager.FindChildForm("Movement") as PluginFormView;

			if (movementPluginForm == null)
			{
				return;
			}

			var movementGridController = movementPluginForm.Grid() as GridController;

			var movementController = new MovementController(movementGridController);

			MOVEMENT lastMovement = null;

			foreach (var kvp in selectedDocs)
			{
				var selectedDocGuids = new List<Guid> { Utils.GetGuid(kvp.Key, "ID_INVOICE_GLOBAL") };

				// Zero for both stores loads the items without fixing a source or target store;
				// each remains entry keeps the item's own source store.
				List<MOVEMENT_ITEM> items = movementController.LoadDocItems(
					selectedDocGuids,
					gridController.PluginForm.MetaPlugin.Mnemocode,
					0,
					0);

				var remains = new List<Remains>();
				// The empty guid is passed for the third remains field of every item.
				items.ForEach(item => remains.Add(new Remains(item.ID_GOODS, item.ID_LOT_FROM, Guid.Empty, item.QUANTITY, item.ID_STORE_FROM)));

				var newMovements = new MatrixDistribution(movementController).Distribute(remains, gridController);
				// An invoice that yields no movements is skipped and leaves lastMovement as it
				// was.
				if (newMovements == null || newMovements.Count <= 0)
				{
					continue;
				}

				// Only the last movement of the last invoice that produced any is kept for
				// selection.
				lastMovement = newMovements[newMovements.Count - 1];
			}

			if (movementGridController == null)
			{
				return;
			}

			movementGridController.RefreshData();

			if (lastMovement != null)
			{
				// Selecting by guid after RefreshData keeps the selection on the reloaded rows.
				movementGridController.SelectRowByGuid(lastMovement.RowGuid);
			}
		}

		public bool IsEnabled(IGridController gridController, DataRow row)
		{
			// Starts true and is ANDed with each row's check, so an empty selection leaves the
			// action enabled.
			Boolean isEnabled = true;

			BaseDocumentType type = BaseDocumentTypeDescription.GetDocumentType(gridController.PluginForm.MetaPlugin.Mnemocode);
			BaseDocumentTypeDescription dtd = new BaseDocumentTypeDescription(type);

			foreach (var selected in gridController.SelectedRows())
			{
				String state = Utils.GetString(selected, dtd.DocumentStateField);

				isEnabled &= state == "PROC";
			}

			return isEnabled;
		}
	}
}
