/*
 * Adapts the generic item-adding helper to movement lines. It reads and writes QUANTITY, and
 * treats lines with the same ID_LOT_FROM as duplicates. Before the base initialization it binds a
 * contract through the form, and after a line is calculated it refreshes ACCESSIBLE from the
 * controller's reserve. The form and the event args are fixed in the constructor and shared by
 * every override.
 */
using System;
using ralraRex.Client.Core.Controls;
using ralraRex.Movement.BusinessObjects;
using ralraRex.MetaData.Core;


namespace ralraRex.Movement.Client.Forms
{
	public class BaseAddItemsHelperMovement : AddItemsHelper<MOVEMENT_ITEM>
	{
		protected readonly MovementForm _form;
		protected readonly ValuesChangedEventArgs _valuesChangedEventArgs;

		public BaseAddItemsHelperMovement(MovementForm form, ValuesChangedEventArgs valuesChangedEventArgs)
		{
			_form = form;
			_valuesChangedEventArgs = valuesChangedEventArgs;
		}	

		protected override bool IsItemKiz(MOVEMENT_ITEM editingItem)
		{
			return editingItem.IS_KIZ;
		}

		protected override bool IsDuplicate(MOVEMENT_ITEM sourceItem, MOVEMENT_ITEM newItem)
		{
			return sourceItem.ID_LOT_FROM == newItem.ID_LOT_FROM;
		}

		protected override decimal GetItemQuantity(MOVEMENT_ITEM item)
		{
			return item.QUANTITY;
		}

		protected override void SetItemQuantity(MOVEMENT_ITEM item, decimal quantity)
		{
			item.QUANTITY = quantity;
		}

		protected override bool InitItem(MOVEMENT_ITEM item)
		{
			// The contract is bound first, and the base result is returned unchanged.
			_form.BindGosContractToItem(item);
			return base.InitItem(item);
		}

		protected override void CalculateItem(MOVEMENT_ITEM editingItem, MOVEMENT_ITEM newItem, EEditMode itemEditMode)
		{
			// A KIZ line without a global KIZ id is left as is, so ACCESSIBLE keeps its previous
			// value.
			if(editingItem.IS_KIZ && editingItem.ID_KIZ_GLOBAL == Guid.Empty)
			{
				return;
			}

			var controller = _form.Controller;
			var doc = (MOVEMENT)_form.EditObject;

			// Uses the form's edited MOVEMENT document together with this line.
			editingItem.ACCESSIBLE = controller.Reserve.UpdReserve(doc, editingItem);
		}

		protected override ValuesChangedEventArgs ValuesChangedArgs
		{
			get { return _valuesChangedEventArgs; }
		}
	}
}
