/*
 * Backs grid editing of the item rows of one parent price list, whose id comes from the
 * constructor. New rows get that parent id, existing rows are loaded from the selected grid row,
 * and rows with a deletion date are read-only. Saving returns the new id, which is written back
 * onto the item.
 */
using System;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.SyteTor.Server;
using ralraRex.SyteTor.BusinessObject;
using ralraRex.MetaData.Server;

namespace ralraRex.SyteTor.Client
{
	class PriceListItemController : BaseObjectController
    {
        /// <summary>
        /// Parent price list id. It is stamped onto new items and used to load the parent list for
        /// the edit form.
        /// </summary>
        long _IdParent;
        SyteTorBl bl = new SyteTorBl();
		public PriceListItemController(IGridController controller,long IdParent) : base(controller,false)
		{
            _IdParent = IdParent;
		}

        /// <summary>
        /// Leaves _IdParent at zero, so new items get IdSyteTor 0 and the edit form loads price
        /// list 0.
        /// </summary>
        public PriceListItemController(IGridController controller)
            : base(controller, false)
        {
            
        }

        public override bool CanModifyObject(IBusinessObject editObject)
        {
            // An item is editable only while DateDeleted still holds the default
            // DateTime.MinValue, meaning it has never been marked deleted.
            return ((SyteTorItem)editObject).DateDeleted == DateTime.MinValue;
        }
        public override bool CanNavigate
        {
            get { return true; }
        }

        public override BaseForm EditForm
        {
            get
            {
                // Reloads the parent price list each time the form is requested. The form is told
                // whether that list has a nonzero pricing model.
                return new PriceListItemForm((bl.LoadPriceList(_IdParent).IdPricingModel == 0 ? false : true));
            }
        }
        
        public override IBusinessObject Load(DataRowItem dataRowItem, EEditMode editMode)
        {
            if (editMode == EEditMode.UpdateRecord)
            {
                return bl.LoadSyteTorItem(dataRowItem);
            }
            // Any mode other than UpdateRecord creates a blank item bound to the parent list.
            return new SyteTorItem() {  IdSyteTor = _IdParent };
        }

        public override string LockResourceCode
        {
            get { return "SYTETOR"; }
        }

        public override bool Lockable
        {
            get
            {
                return true;//это флаг, для того что бы объект можно было редактировать одному пользователю.
            }
        }
        public override void Save(IBusinessObject item)
        {
            long newId = bl.SavePriceListItem((SyteTorItem)item);
            // A zero result leaves the item's existing id untouched.
            if (newId != 0)
            {
                ((SyteTorItem)item).IdSyteTorItem = newId;
            }
        }
    }
}
