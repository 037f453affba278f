/*
 * Exposes the goods ID and a reference date of the item open in an item form to price-register
 * lookups. Values are read from the form again on every property access, so they follow later
 * edits, and WithoutDeleted is fixed at false.
 */
using System;
using ralraRex.SupplierDataCheck;

namespace ralraRex.Inventory.Client.InventoryVed.New.Client
{
    class RegisterPriceItemLocator : IRegisterPriceItemLocator
    {
        private readonly InventoryVedItemForm _form;

        public RegisterPriceItemLocator(InventoryVedItemForm form)
        {
            if (form == null)
                throw new ArgumentNullException("form");

            _form = form;
        }

        public long IdGoods
        {
            get { return _form.Item.ID_GOODS; }
        }

        public DateTime Date
        {
            get
            {
                var item = _form.Item;
                // The cast assumes the owner form edits an INVENTORY_VED; any other object throws
                // InvalidCastException.
                var parent = (BusinessObject.INVENTORY_VED)_form.OwnerForm.EditObject;

                return RegisterPriceCache.Coalesce(item.INCOMING_BILL_DATE, item.INCOMING_DATE, parent.DOC_DATE);
            }
        }

        public bool WithoutDeleted
        {
            get { return false; }
        }
    }
}
