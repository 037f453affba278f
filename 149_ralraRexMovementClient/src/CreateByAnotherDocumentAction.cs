/*
 * Builds movements from documents selected in another plugin's grid. Execute opens the Movement
 * plugin in place, groups the processed selections into one movement each, fills stores and items
 * through MovementController and the server logic, then either saves them directly or opens each
 * in the editor. The module license decides both the grouping and whether saving is tried first.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.CommonEx.Controls;
using ralraRex.CommonEx.Controls.Forms;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.MetaData;
using ralraRex.MetaData.Cache;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.Enums;
using ralraRex.Movement.BusinessObjects;
using ralraRex.Movement.Client;
using ralraRex.Movement.Client.Forms;
using ralraRex.Movement.Server;

namespace ralraRex.Movement.Client
{
	/// <summary>
	/// Создать перемещение по другому документу.
	/// </summary>
	public class CreateByAnotherDocument : IPluginGridAction
	{
		private MOVEMENT_BL bl = new MOVEMENT_BL();

		/// <summary>
		/// Groups processed rows by source store, taking the column name after the last dot of
		/// IdStoreField. Rows whose store id is zero or less are dropped. For PROC rows with stores
		/// 5, 5 and 7 this yields two groups: 5 with two rows, 7 with one.
		/// </summary>
		private IEnumerable<KeyValuePair<Int64, List<DataRow>>> GetDocumentsGroupedByStore(IGridController gridController, BaseDocumentTypeDescription dtd)
		{
			Dictionary<Int64, List<DataRow>> storeDocs = new Dictionary<long, List<DataRow>>();

			foreach (var selected in gridController.SelectedRows())
			{
				Int64 selectedStore = Utils.GetLong(selected, dtd.IdStoreField.Split('.').Last());
				String state = Utils.GetString(selected, dtd.DocumentStateField);

				if (state != "PROC")
				{
					continue;
				}

				if (selectedStore > 0 && !storeDocs.ContainsKey(selectedStore))
				{
					storeDocs.Add(selectedStore, new List<DataRow>());
				}

				if (storeDocs.ContainsKey(selectedStore))
				{
					storeDocs[selectedStore].Add(selected);
				}
			}

			foreach (var keyValuePair in storeDocs)
			{
				yield return keyValuePair;
			}
		}

		/// <summary>
		/// Yields one single-row group per processed row and keeps its store id as it is, zero
		/// included.
		/// </summary>
		private IEnumerable<KeyValuePair<Int64, List<DataRow>>> GetDocuments(IGridController gridController, BaseDocumentTypeDescription dtd)
		{
			foreach (var selected in gridController.SelectedRows())
			{
				Int64 selectedStore = Utils.GetLong(selected, dtd.IdStoreField.Split('.').Last());
				String state = Utils.GetString(selected, dtd.DocumentStateField);

				if (state != "PROC")
				{
					continue;
				}

				yield return new KeyValuePair<Int64, List<DataRow>>(selectedStore, new List<DataRow>(new[] { selected }));
			}
		}

		public void Execute(IGridController gridController, DataRow row)
		{
			// The document type comes from the source plugin's mnemocode, which MovementCreate
			// also passes on for loading items.
			BaseDocumentType type = BaseDocumentTypeDescription.GetDocumentType(gridController.PluginForm.MetaPlugin.Mnemocode);
			BaseDocumentTypeDescription dtd = new BaseDocumentTypeDescription(type);
			dtd.PluginMnemocode = gridController.PluginForm.MetaPlugin.Mnemocode;
			
			AppManager.Execute("Movement", EFormKind.INPLACE);
			var movementPluginForm = AppManager.FindChildForm("Movement") as PluginFormView;

			// If the Movement plugin form cannot be found, nothing is created.
			if (movementPluginForm == null)
			{
				return;
			}

			IGridController movementGridController = movementPluginForm.Grid();

			// When the module is not licensed, documents are grouped by store; when it is
			// licensed, each document gets its own movement.
			Boolean isLic = !LicenseChecker.TryModuleLicensed(LicensedModules.TASK_Ext_417);

			var selectedDocs = isLic ?
				this.GetDocumentsGroupedByStore(gridController, dtd) :
				this.GetDocuments(gridController, dtd);

			List<KeyValuePair<MovementController, MOVEMENT>> movements = new List<KeyValuePair<MovementController, MOVEMENT>>();

			foreach (var group in selectedDocs)
			{
				var movementController = new MovementController(movementGridController);
				var movement = this.MovementCreate(movementController, group.Key, group.Value, dtd, gridController.RowGuid);

				// The buyer name, phone and order number come from the clicked row and are copied
				// onto every movement created.
				if (row != null)
				{
					movement.BUYER_FIO = Utils.GetString(row["BUYER_FIO"]);
					movement.BUYER_PHONE = Utils.GetString(row["BUYER_PHONE"]);
					movement.ORDER_NUMBER = Utils.GetString(row["ORDER_NUMBER"]);
				}

				movements.Add(new KeyValuePair<MovementController, MOVEMENT>(movementController, movement));
			}

			// Licensed: try to save each movement without the editor. Otherwise: open each one in
			// the editor.
			if (LicenseChecker.TryModuleLicensed(LicensedModules.TASK_Ext_417))
			{
				this.GardeliaSaveOrEditMovements(movementPluginForm, movements);
			}
			else
			{
				this.EditMovements(movements);
			}
		}

		/// <summary>
		/// Starts a new movement from the controller, sets the source store to the group key and
		/// asks the server for the default target store. Only invoices pass their first document
		/// guid to that lookup. Items are loaded from every document in the group.
		/// </summary>
		private MOVEMENT MovementCreate(MovementController controller, Int64 idStoreFrom, List<DataRow> docs, BaseDocumentTypeDescription dtd, Converter<DataRow, Guid> converter)
		{
			var movement = (MOVEMENT)controller.Load(null, EEditMode.ADD);
			controller.AddMovementFeature(new MovementCreateByAnotherDocumentMonitorChangesFeature(controller));

			List<Guid> selectedDocGuids = docs.ConvertAll(converter);

			movement.ID_STORE_FROM = idStoreFrom;

			Int64 idStoreTo = this.GetDefaultStoreTo(
				idStoreFrom,
				dtd.Type == BaseDocumentType.Invoice && selectedDocGuids.Count > 0 ? selectedDocGuids.First() : new Nullable<Guid>());
			
			movement.ID_STORE_TO = idStoreTo;

			List<MOVEMENT_ITEM> items = controller.LoadDocItems(selectedDocGuids, dtd.PluginMnemocode, movement.ID_STORE_FROM, movement.ID_STORE_TO);

			movement.Items.AddRange(items);

			// A base document name and guid are set only when the movement comes from exactly one
			// document.
			if (docs.Count != 1)
			{
				return movement;
			}

			DataRowItem docRow;

			if (dtd.ParseRow(docs[0], out docRow))
			{
				movement.BASE_DOCUMENT_NAME = docRow.Text;
				movement.ID_DOC_BASE_GLOBAL = docRow.Guid;
			}

			return movement;
		}

		private void EditMovements(IEnumerable<KeyValuePair<MovementController, MOVEMENT>> movements)
		{
			foreach (var movementAndController in movements)
			{
				MovementController movementController = movementAndController.Key;
				MOVEMENT movement = movementAndController.Value;

				// Reserving comes before the editor opens, the same order used in the saving path.
				movementController.ReserveMovement(movement);
				movementController.ObjectEdit(movement, EEditMode.ADD);
			}
		}

		/// <summary>
		/// Each movement is reserved and validated. A valid movement is saved, while a failed
		/// validation or any exception opens it in the editor instead. The plugin form is refreshed
		/// once at the end, and only if at least one movement was saved.
		/// </summary>
		private void GardeliaSaveOrEditMovements(PluginFormView plugin, List<KeyValuePair<MovementController, MOVEMENT>> movements)
		{
			Boolean movementSaved = false;

			foreach (var movementAndController in movements)
			{
				MovementController movementController = movementAndController.Key;
				MOVEMENT movement = movementAndController.Value;

				movementController.ReserveMovement(movement);

				Boolean validationFailed = false;

				try
				{
					Boolean validationResult = movementController.Validate(movement, false, false);

					if(validationResult)
					{
						movementController.Save(movement);
						movementSaved = true;
					}

					if (!validationResult)
					{
						validationFailed = true;
					}
				}
				catch
				{
					validationFailed = true;
				}

				if (validationFailed)
				{
					movementController.ObjectEdit(movement, EEditMode.ADD);
				}
			}

			if (movementSaved)
			{
				plugin.RefreshForm(false);
			}
		}

		private Int64 GetDefaultStoreTo(Int64 idStore, Guid? docIdGlobal)
		{
			return this.bl.GetDefaultStoreTo(idStore, docIdGlobal);
		}

		public Boolean IsEnabled(IGridController gridController, DataRow row)
		{
			// With no selection the action is disabled.
			if (gridController.SelectedRows() == null || gridController.SelectedRows().Count == 0)
			{
				return false;
			}

			BaseDocumentTypeDescription dtd = new BaseDocumentTypeDescription(
				BaseDocumentTypeDescription.GetDocumentType(
					gridController.PluginForm.MetaPlugin.Mnemocode));

			// Every selected row must be in state PROC, compared without regard to case.
			return gridController.SelectedRows().All(rowArg =>
				Utils.GetString(rowArg, dtd.DocumentStateField).Equals("PROC", StringComparison.InvariantCultureIgnoreCase));
		}

		private Int64 GetIdSupplierFromIdMovement(Int64 idMovement)
		{
			return this.bl.GetIdSupplierFromIdMovement(idMovement);
		}

		public Int64 GetIdSupplierFromIdInvoiceGlobal(Guid idInvoiceGlobal)
		{
			return this.bl.GetIdSupplierFromIdInvoiceGlobal(idInvoiceGlobal);
		}

		public Int64 GetIdSupplierFromIdLot(Int64 idLot)
		{
			return this.bl.GetIdSupplierFromIdLot(idLot);
		}
	}

	/// <summary>
	/// Change-monitoring feature attached to each movement built here. Its LoadComplete is
	/// overridden with an empty body.
	/// </summary>
	public class MovementCreateByAnotherDocumentMonitorChangesFeature : MonitorChangesFeatureBase
	{
		public MovementCreateByAnotherDocumentMonitorChangesFeature(BaseObjectController controller) : base(controller)
		{
		}

		public override void LoadComplete(Object editObject, Boolean isReadOnly, EEditMode editMode)
		{
		}
	}
}
