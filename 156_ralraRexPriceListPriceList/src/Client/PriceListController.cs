/*
 * Connects a price list grid to PRICE_LIST_BL, which performs loading, saving and unloading. It
 * adds locking under the PRICE_LIST resource code and treats deleted lists as read-only. At
 * construction it also records once whether any supplier price rows exist.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using ralraRex.PriceList.PriceList.BusinessObjects;
using ralraRex.PriceList.PriceList.Server;

namespace ralraRex.PriceList.PriceList.Client
{
    public class PriceListController : BaseObjectController
    {
        public bool SupplierPricesLoaded { get; private set; }

        private readonly PRICE_LIST_BL bl = new PRICE_LIST_BL();

        public PriceListController(IGridController controller)
            : base(controller, false)
        {
            // True when the query returns a value, meaning the table has at least one row; the
            // flag is never refreshed afterwards.
            SupplierPricesLoaded =
                CustomDataService.ExecText("select top 1 1 from [6947_SUPPLIER_PRICE]", new SqlParameter[0])
                    .AsScalar() != null;
        }

        /// <summary>
        /// Returns a fresh form on each access.
        /// </summary>
        public override BaseForm EditForm { get { return new PriceListForm(); } }

        public override bool CanModifyObject(IBusinessObject editObject)
        {
            var priceList = (PRICE_LIST)editObject;
            // A list counts as deleted once DATE_DELETED is anything other than DateTime.MinValue,
            // and it then cannot be modified.
            return priceList.DATE_DELETED == DateTime.MinValue;
        }

        public override IBusinessObject Load(DataRowItem dataRowItem, EEditMode editMode)
        {
            // New objects ignore the row and load with Guid.Empty.
            return Load(editMode == EEditMode.emNew ? Guid.Empty : dataRowItem.Guid, editMode);
        }

        public PRICE_LIST Load(Guid id_global, EEditMode editMode)
        {
            // Copy mode is not supported and throws NotImplementedException.
            if (editMode == EEditMode.emCopy)
                throw new NotImplementedException();
            return bl.Load(editMode == EEditMode.emNew ? Guid.Empty : id_global);
        }

        public override void Save(IBusinessObject item)
        {
            bl.Save((PRICE_LIST)item);
        }

        public override bool CanNavigate
        {
            get { return true; }
        }

        /// <summary>
        /// Lock and Unlock hide the base members with new and only forward to them.
        /// </summary>
        public new void Lock(DataRowItem item)
        {
            base.Lock(item);
        }

        public new void Unlock(DataRowItem item)
        {
            base.Unlock(item);
        }

        public override bool Lockable
        {
            get { return true; }
        }

        public override string LockResourceCode
        {
            get { return "PRICE_LIST"; }
        }

        public void UnloadAll(Dictionary<Guid, bool> guidDict)
        {
            bl.UnloadAll(guidDict);
        }

        public void Unload(Guid key)
        {
            bl.Unload(key);
        }

        public List<SupplierPrices> LoadSupplierPrices(long idGoods)
        {
            return bl.LoadSupplierPrices(idGoods);
        }
    }
}
