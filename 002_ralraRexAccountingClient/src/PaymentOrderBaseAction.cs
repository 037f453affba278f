/*
 * Grid actions open the payment-order form to add, edit or copy a document, and delete or restore
 * documents by state. The base class loads the document through a business-logic object created
 * once per action instance. In copy mode it rebuilds the item list from freshly loaded items
 * before the form is shown, and the grid is refreshed when the form closes.
 */
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using ralraRex.Accounting.BusinessObjects;
using ralraRex.Accounting.Server;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.Accounting.Client {
	/// <summary>
	/// Базовый класс для действия
	/// </summary>
	public class PaymentOrderBaseAction : IPluginGridAction {
		private readonly PAYMENT_ORDER_BL _paymentOrderBl;
		private readonly EEditMode _editMode;

		public PaymentOrderBaseAction(EEditMode editMode) {
			_paymentOrderBl = new PAYMENT_ORDER_BL();
			_editMode = editMode;
		}

		public void Execute(IGridController grid, DataRow row) {
			// Insert loads id 0; Update and Copy load the grid's current row id, and the copy flag
			// is set only for Copy.
			var paymentOrderBo = _paymentOrderBl.Load(_editMode != EEditMode.Insert ? grid.RowId() : 0, _editMode == EEditMode.Copy);
			// Если - копирование, то перезагружаем позиции по документам
			if (_editMode == EEditMode.Copy) {
				// Items must be a List at runtime for this cast; the array snapshot is needed
				// because the list is cleared and refilled below.
				var paymentOrderItemCollection = ((List<PAYMENT_ORDER_ITEM>)paymentOrderBo.Items).ToArray();
				paymentOrderBo.Items.Clear();
				foreach (var paymentOrderItem in paymentOrderItemCollection) {
					// Each item is reloaded by its document id, tied to the copy's global id and
					// given item id 0 so it no longer carries the source item's id.
					var item = _paymentOrderBl.LoadItem(paymentOrderItem.ID_DOCUMENT);
					item.ID_PAYMENT_ORDER_GLOBAL = paymentOrderBo.ID_PAYMENT_ORDER_GLOBAL;
					item.ID_PAYMENT_ORDER_ITEM = 0;
					paymentOrderBo.Items.Add(item);
				}
			}
			var frm = new FrmPaymentOrder();
			frm.InitForm(paymentOrderBo);
			frm.FormClosed += (s, args) => {
				if (!GridController.IsNullOrPluginFormDisposed(grid))
					grid.RefreshData();
			};
			AppManager.RegisterForm(frm);
			frm.Show();
		}

		public bool IsEnabled(IGridController grid, DataRow row) {
			return (_editMode == EEditMode.Insert) || (row != null);
		}
	}

	public class PaymentOrderAddAction : PaymentOrderBaseAction {
		public PaymentOrderAddAction() : base(EEditMode.Insert) { }
	}

	public class PaymentOrderEditAction : PaymentOrderBaseAction {
		public PaymentOrderEditAction() : base(EEditMode.Update) { }
	}

	public class PaymentOrderCopyAction : PaymentOrderBaseAction {
		public PaymentOrderCopyAction() : base(EEditMode.Copy) { }
	}

	public class PaymentOrderDeleteAction : IPluginGridAction {
		public void Execute(IGridController grid, DataRow row) {
			new PAYMENT_ORDER_BL().Delete(grid.RowId());
			grid.RefreshData();
		}

		public bool IsEnabled(IGridController grid, DataRow row) {
			// Delete is offered only for SAVE documents and restore only for DEL ones.
			return row != null && Utils.GetString(row, "DOCUMENT_STATE") == "SAVE";
		}
	}

	public class PaymentOrderRestoreAction : IPluginGridAction {
		public void Execute(IGridController grid, DataRow row) {
			new PAYMENT_ORDER_BL().Restore(grid.RowId());
			grid.RefreshData();
		}

		public bool IsEnabled(IGridController grid, DataRow row) {
			return row != null && Utils.GetString(row, "DOCUMENT_STATE") == "DEL";
		}
	}
}
