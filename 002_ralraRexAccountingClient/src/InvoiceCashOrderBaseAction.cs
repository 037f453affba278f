/*
 * Grid actions open a cash-order form to add, edit or copy a document, and delete or restore
 * documents. Each subclass fixes one pair of form type and edit mode, and the base class turns
 * that pair into a load request, a DOC_TYPE value and a modeless form that refreshes the grid when
 * it closes. Delete and restore act on the grid's current row id.
 */
using System;
using System.Text;
using System.Data;
using System.Windows.Forms;
using ralraRex.Accounting.BusinessObjects;
using ralraRex.Accounting.Server;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Client;

namespace ralraRex.Accounting.Client {
	public class InvoiceCashOrderBaseAction : IPluginGridAction {
		private readonly Type _typeFormEdit;
		private readonly EEditMode _editMode;
		public InvoiceCashOrderBaseAction(Type typeFormEdit, EEditMode editMode) {
			_typeFormEdit = typeFormEdit;
			_editMode = editMode;
		}

		/// <summary>
		/// Insert needs no selected row; Update and Copy need one, because Execute then loads by
		/// the grid's current row id.
		/// </summary>
		public bool IsEnabled(IGridController grid, DataRow row) {
			return (_editMode == EEditMode.Insert) || (row != null);
		}

		public void Execute(IGridController grid, DataRow row) {
			var cashOrderBl = new CASH_ORDER_BL();
			// Insert loads id 0; Copy passes true as the second argument, Update passes false.
			var cashOrder = cashOrderBl.Load(_editMode != EEditMode.Insert ? grid.RowId() : 0, _editMode == EEditMode.Copy);
			// The true flag lets Activator use a non-public parameterless constructor; the form
			// type must be FrmInvoiceCashOrder or derive from it, or the cast throws.
			var frm = (FrmInvoiceCashOrder)Activator.CreateInstance(_typeFormEdit, true);
			// The document kind follows the form type: FrmExpenseCaseOrder gives
			// EXPENSE_CASH_ORDER, and any other type gives INVOICE_CASH_ORDER.
			cashOrder.DOC_TYPE = (_typeFormEdit == typeof(FrmExpenseCaseOrder)) ? "EXPENSE_CASH_ORDER" : "INVOICE_CASH_ORDER";
			frm.InitForm(grid as GridController, cashOrder);
			frm.FormClosed += (s, args) => {
				// The form is modeless, so the grid may already be gone when it closes; refresh
				// only if it still exists.
				if (!GridController.IsNullOrPluginFormDisposed(grid))
					grid.RefreshData();
			};
			AppManager.RegisterForm(frm);
			frm.Show();
		}
	}

	public class InvoiceCashOrderAddAction : InvoiceCashOrderBaseAction {
		public InvoiceCashOrderAddAction() : base(typeof(FrmInvoiceCashOrder), EEditMode.Insert) { }
	}

	public class ExpenseCashOrderAddAction : InvoiceCashOrderBaseAction {
		public ExpenseCashOrderAddAction() : base(typeof(FrmExpenseCaseOrder), EEditMode.Insert) { }
	}

	public class InvoiceCashOrderEditAction : InvoiceCashOrderBaseAction {
		public InvoiceCashOrderEditAction() : base(typeof(FrmInvoiceCashOrder), EEditMode.Update) { }
	}

	public class ExpenseCashOrderEditAction : InvoiceCashOrderBaseAction {
		public ExpenseCashOrderEditAction() : base(typeof(FrmExpenseCaseOrder), EEditMode.Update) { }
	}

	public class InvoiceCashOrderCopyAction : InvoiceCashOrderBaseAction {
		public InvoiceCashOrderCopyAction() : base(typeof(FrmInvoiceCashOrder), EEditMode.Copy) { }
	}

	public class ExpenseCashOrderCopyAction : InvoiceCashOrderBaseAction {
		public ExpenseCashOrderCopyAction() : base(typeof(FrmExpenseCaseOrder), EEditMode.Copy) { }
	}

	/// <summary>
	/// Удалить документ.
	/// </summary>
	public class CashOrderDeleteAction : IPluginGridAction {
		public void Execute(IGridController gridController, DataRow row) {
			new CASH_ORDER_BL().Delete(gridController.RowId());
			gridController.RefreshData();
		}

		public bool IsEnabled(IGridController gridController, DataRow row) {
			// Only SAVE documents can be deleted and only DEL documents restored, so the two
			// actions never apply to the same row.
			return row != null && Utils.GetString(row, "DOCUMENT_STATE") == "SAVE";
		}
	}

	/// <summary>
	/// Восстановить документ.
	/// </summary>
	public class CashOrderRestoreAction : IPluginGridAction {
		public void Execute(IGridController gridController, DataRow row) {
			new CASH_ORDER_BL().Restore(gridController.RowId());
			gridController.RefreshData();
		}

		public bool IsEnabled(IGridController gridController, DataRow row) {
			return row != null && Utils.GetString(row, "DOCUMENT_STATE") == "DEL";			
		}
	}
}
