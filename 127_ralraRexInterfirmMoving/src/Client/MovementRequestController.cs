/*
 * Drives the movement-request list and edit form by handing each grid action to the
 * MOVEMENT_REQUEST_BL business layer and then refreshing the affected grid row. Status changes
 * (delete, restore, prepare, post, unpost, create movement) run through LockableObjectOperation.
 * Deleting and posting clear the document's reserve. Restoring and unposting reload the document
 * and rebuild the reserve from it. Loading attaches item validation only to editable documents,
 * and posting first runs document validation. The class also exports the document as XML in two
 * layouts, imports it from XML and prints a report.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using ralraRex.CommonEx;
using ralraRex.CommonEx.Base;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.CommonEx.Reporting;
using ralraRex.CommonEx.Validation;
using ralraRex.InterfirmMoving.Client.Validation;
using ralraRex.InterfirmMoving.Server;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.Enums;
using ralraRex.MetaData.Server;

namespace ralraRex.InterfirmMoving.Client
{
	/// <summary>
	/// Контроллер объекта Заявка на межфилиальное перемещения
	/// </summary>
	public class MovementRequestController : BaseObjectController
	{
		private readonly MOVEMENT_REQUEST_BL _bl;
		/// <summary>
		/// Kept in a field as well as registered as a feature, because ValidateAndProc uses it to
		/// load reserve data before validating.
		/// </summary>
		private readonly DocumentReserveFeature _reserve;

		public MovementRequestController(IGridController gridController) : base(gridController)
		{
			_bl = new MOVEMENT_REQUEST_BL();
			AddFeature(new OptimisticLockDocumentFeature());
			_reserve = new DocumentReserveFeature();
			AddFeature(_reserve);
		}

		public DocumentReserveFeature Reserve
		{
			get { return _reserve; }
		}

		public override bool CanNavigate
		{
			get { return false; }
		}

		public override BaseForm EditForm
		{
			get { return new MovementRequestForm(); }
		}

		public override string LockResourceCode
		{
			get { return "MOVEMENT_REQUEST"; }
		}

		public override bool Lockable
		{
			get { return true; }
		}

		private MOVEMENT_REQUEST Load(Guid id, bool isCopy)
		{
			return _bl.Load(id, isCopy);
		}

		public override IBusinessObject Load(DataRowItem dataRowItem, EEditMode editMode)
		{
			// For NEW the row is never read, so it may be null and an empty Guid is passed. COPY
			// loads the source row's document with isCopy set.
			var rv = Load(editMode == EEditMode.NEW ? Guid.Empty : dataRowItem.Guid, editMode == EEditMode.COPY);
			// Read-only documents (deleted or posted) get no item validation callback. The lambda
			// captures rv, so each loaded document validates against itself.
			if (CanModifyObject(rv))
			{
				rv.ValidateItem =
					(sender, e) => ValidateItem(rv, e);
			}
			return rv;
		}

		public override void Save(IBusinessObject item)
		{
			_bl.Save((MOVEMENT_REQUEST) item);
		}

		public List<MOVEMENT_REQUEST_ITEM> LoadItems(List<long> goodsList)
		{
			return _bl.LoadItems(goodsList);
		}

		public MOVEMENT_REQUEST_ITEM_LOT LoadLotItem(DataRowItem item)
		{
			return _bl.LoadLotItem(item);
		}

		#region Проверка на доступность объекта для редактирования/удаления/восстановления
		public override bool CanModifyObject(IBusinessObject item)
		{
			var req = (MOVEMENT_REQUEST)item;
			// Only the states "DEL" and "PROC" block changes. Any other value, including null,
			// counts as editable.
			return req.DOC_STATE != "DEL" && req.DOC_STATE != "PROC";
		}
		#endregion

		#region Удаление и восстановление документа

		public void Delete(DataRowItem item)
		{
			// The business-layer delete and the reserve clear run inside the same operation. The
			// grid refresh happens afterwards, outside it.
			LockableObjectOperation(DeleteAndClearReserve, item);
			RefreshGrid(item);
		}

		private void DeleteAndClearReserve(DataRowItem item)
		{
			_bl.Delete(item);
			new DocumentReserve().ClearCurrentReserve(item.Guid);
		}

		public void Restore(DataRowItem item)
		{
			LockableObjectOperation(RestoreAndActualReserve, item);
			RefreshGrid(item);
		}

		private void RestoreAndActualReserve(DataRowItem item)
		{
			_bl.Restore(item);
			// The document is reloaded after restoring so that the reserve is recomputed from its
			// restored contents.
			var moveRecRestored = Load(item, EEditMode.EDIT);
			new DocumentReserve().ActualCurrentReserve(moveRecRestored);
		}

		#endregion

		#region Переключение на статус: "В комплектации"/"Готово для отправки"

		public void Prepare(DataRowItem item)
		{
			LockableObjectOperation(_bl.Prepare, item);
			RefreshGrid(item);
		}

		public void UnPrepare(DataRowItem item)
		{
			LockableObjectOperation(_bl.UnPrepare, item);
			RefreshGrid(item);
		}

		#endregion

		#region Переключение на статус: "Проведен"/"Оформление"

		public void Proc(DataRowItem item)
		{
			LockableObjectOperation(ValidateAndProc, item);
			RefreshGrid(item);
		}

		private void ValidateAndProc(DataRowItem item)
		{
			var moveRecForValidate = (MOVEMENT_REQUEST) Load(item, EEditMode.EDIT);
			// Reserve data is loaded into the document before validation so that the checks can
			// see it.
			_reserve.LoadComplete(moveRecForValidate, false, EEditMode.EDIT);
			if (!Validate(moveRecForValidate))
			{
				// If validation fails, the method returns with no status change. Proc still
				// refreshes the grid row.
				return;
			}
			_bl.Proc(item);
			// The reserve is cleared by the global id taken from the loaded document, not from the
			// grid row.
			new DocumentReserve().ClearCurrentReserve(moveRecForValidate.ID_MOVEMENT_REQUEST_GLOBAL);
		}

		public void UnProc(DataRowItem item)
		{
			LockableObjectOperation(LockableUnProc, item);
			RefreshGrid(item);
		}

		private void LockableUnProc(DataRowItem item)
		{
			// The order is the reverse of posting: the status changes first, then the reload lets
			// the reserve reflect the document in its editable state.
			_bl.UnProc(item);
			var reserve = new DocumentReserve();
			var moveRecRestoredForReserve = Load(item, EEditMode.EDIT);
			reserve.ActualCurrentReserve(moveRecRestoredForReserve);
		}

		#endregion

		#region Выгрузка документа

		public void SaveXML(DataRowItem item)
		{
			// The document is loaded and serialized before the folder dialog opens, so cancelling
			// discards that work.
			var ent = Load(item.Guid, false);
			var xDoc = ObjectXmlSerializer.ToXml(ent);
			xDoc.Normalize();

			var dlg = new FolderBrowserDialog {ShowNewFolderButton = true};
			if (dlg.ShowDialog() != DialogResult.OK)
			{
				return;
			}
			var path = dlg.SelectedPath;

			// Slashes in the number are replaced so it forms a valid file name, for example "12/3"
			// becomes "12_3.xml". XmlDocument.Save overwrites an existing file.
			var fname = Path.Combine(path, $"{ent.DOC_NUM.Replace("/", "_")}.{"xml"}");
			xDoc.Save(fname);
		}

		public void SaveXMLFormatAp(DataRowItem item)
		{
			var ent = Load(item.Guid, false);
			var xDoc = new XmlDocument();
			var root = xDoc.AddNode("XML");

			// REQUEST_NUM is used unless it is null or whitespace. For example, " " falls back to
			// DOC_NUM. The file name always uses DOC_NUM.
			var num = string.IsNullOrWhiteSpace(ent.REQUEST_NUM) ? ent.DOC_NUM : ent.REQUEST_NUM;

			root.AddNode("orderid", num);
			root.AddNode("doc_date", ent.DOC_DATE);
			root.AddNode("str_id_from", ent.ID_CONTRACTOR_FROM_AP);
			root.AddNode("str_id_to", ent.ID_CONTRACTOR_TO_AP);
			root.AddNode("guid_id_from", ent.ID_CONTRACTOR_GLOBAL_FROM);
			root.AddNode("guid_id_to", ent.ID_CONTRACTOR_GLOBAL_TO);
			root.AddNode("og_sg", ent.BEST_BEFORE);
			root.AddNode("code_tz", ent.MOVEMENT_REQUEST_TYPE);


			// Each request item becomes one "Item" element holding its AP code and quantity.
			foreach (var reqItem in ent.Items)
			{
				var xItem = root.AddNode("Item");
				xItem.AddNode("apcode", reqItem.AP_CODE);
				xItem.AddNode("qnt", reqItem.QUANTITY);
			}

			xDoc.Normalize();

			var dlg = new FolderBrowserDialog();
			dlg.ShowNewFolderButton = true;
			if (dlg.ShowDialog() != DialogResult.OK)
			{
				return;
			}
			var path = dlg.SelectedPath;

			var fname = Path.Combine(path, $"{ent.DOC_NUM.Replace("/", "_")}.{"xml"}");
			xDoc.Save(fname);
		}

		#endregion

		#region Закрузка из xml

		public void ImportXML()
		{
			var dlg = new OpenFileDialog();
			dlg.CheckFileExists = true;
			dlg.CheckPathExists = true;
			dlg.Filter = "XML files (*.xml)|*.xml";
			dlg.Multiselect = false;
			// The dialog result is ignored. On cancel FileName stays empty, and the check below
			// skips the import.
			dlg.ShowDialog();

			if (dlg.FileName != string.Empty)
			{
				XmlDocument xDoc = new XmlDocument();
				// A null resolver stops the load from fetching external DTDs or entities.
				xDoc.XmlResolver = null;
				xDoc.Load(dlg.FileName);
				var id = Guid.Empty;
				// A missing node (null reference) or an unparsable value leaves id as Guid.Empty,
				// and the import still runs. The id only serves to build the row refreshed
				// afterwards.
				try
				{
					id = Utils.GetGuid(xDoc.SelectSingleNode("/XML/ID_MOVEMENT_REQUEST_GLOBAL").InnerXml);
				}
				catch
				{
				}
				var dataRow = new DataRowItem(0, id, string.Empty, string.Empty);

				_bl.Import(xDoc);

				RefreshGrid(dataRow);
			}
		}
		#endregion

		#region Выгрузка товаров со счетом

		public void CreateMovement(DataRowItem item)
		{
			LockableObjectOperation(_bl.CreateMovement, item);
			// After the movement is created, the interfirm moving list is opened, and then this
			// grid row is refreshed.
			AppManager.Execute("INTERFIRM_MOVING", EFormKind.List);
			RefreshGrid(item);
		}

		#endregion

		#region Печать
		public void Print(DataRowItem item)
		{
			var report = new ReportFormNew();
			report.Text = (report.ReportFormName = "Печатная форма - Заявка на перемещение");

			report.ReportPath = MetaData.Core.Utils.AppDir("MovementRequestReport.rdlc");

			// The document guid is wrapped as an ID_MOVEMENT_REQUEST_GLOBAL XML fragment and
			// passed to the stored procedure. Its result sets 0 and 1 feed the two report
			// datasets.
			report.LoadData("USP_MOVEMENT_REQUEST_REPORT", ObjectXmlSerializer.ToXml(item.Guid, "ID_MOVEMENT_REQUEST_GLOBAL").InnerXml);
			report.BindDataSource("MovementRequestDS_T1", 0);
			report.BindDataSource("MovementRequestDS_T2", 1);

			report.StartPosition = FormStartPosition.CenterScreen;
			report.Show();
		}
		#endregion

		#region Валидация
		/// <summary>
		/// Field-level checks are picked by FieldName on the lot being edited. The summary level
		/// runs the balance/off-balance check over all of the document's items together with that
		/// lot.
		/// </summary>
		private static void ValidateItem(MOVEMENT_REQUEST obj, ValidationArgs e)
		{
			var item = (MOVEMENT_REQUEST_ITEM_LOT)e.Item;
			switch (e.Level)
			{
				case ValidationLevel.Item:
					if (e.FieldName == "QUANTITY")
					{
						e.AddError(new InvalidQtyValidationError(obj, item));
					}
					if (e.FieldName == "LOT_NAME")
					{
						e.AddError(new InvalidLotDocDateValidationError(obj.DOC_DATE, item.LOT_DOC_DATE));
					}
					if(e.FieldName == "BEST_BEFORE")
					{
						e.AddError(new InvalidItemBestBeforeValidationError(obj, item));
					}
					break;
				case ValidationLevel.Summary:
					e.AddError(new BalanceOffBalanceValidationError(EBalanceOffBalanceDocument.MOVEMENT_REQUEST,
						obj.Items, item));
					break;
			} 
		}

		/// <summary>
		/// Header-level checks go into one argument set and lot summary warnings into a second one.
		/// ContinueWithWarningsAndBreakOnErrors combines both sets into the result, and
		/// ValidateAndProc skips posting when that result is false.
		/// </summary>
		public bool Validate(IBusinessObject item)
		{
			var obj = (MOVEMENT_REQUEST)item;

			var argsItem = new ValidationArgs(obj);
			argsItem.AddError(new InvalidDateValidationError(obj));
			argsItem.AddError(new InvalidContractorToValidationError(obj));
			argsItem.AddError(new InvalidContractorFromValidationError(obj));
			argsItem.AddError(new InvalidContractorsCompareValidationError(obj));
			argsItem.AddError(new InvalidBestBeforeValidationError(obj));
			argsItem.AddError(new InvalidItemsCountValidationError(obj));

			var argsSummary = new ValidationArgs(obj);
			ValidationUtils.GetValidationItemSummaryWarnings(argsSummary, obj.LotItems);

			return ValidationUtils.ContinueWithWarningsAndBreakOnErrors(argsItem, argsSummary);
		}
		#endregion
	}
}
