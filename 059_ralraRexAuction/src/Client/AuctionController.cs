/*
 * Object controller for auctions, used by AuctionAction. Load turns a grid row into an AUCTION: a
 * new one for insert, otherwise one fetched through AuctionBl by the row's Guid. Save hands
 * AUCTION objects back to AuctionBl, and Delete removes one by Guid and then refreshes the grid.
 * The edit form is created once per controller and is subscribed to this controller's own SaveItem
 * and LoadItem events. SaveSpecificationItem and LoadSpecificationItem raise those events, so the
 * form's handlers receive the item or row in ItemEventArgs.
 */
using System;
using ralraRex.Auction.BusinessObjects;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.Auction.Client
{
    public class AuctionController : BaseObjectController
    {
        /// <summary>
        /// Created lazily by EditForm and kept, so the event subscriptions are made only once per
        /// controller.
        /// </summary>
        public AuctionForm _editForm;

        public AuctionController(IGridController gridController)
            : base(gridController)
        {
        }

        public override bool CanNavigate
        {
            get { return true; }
        }

        public override BaseForm EditForm
        {
            get
            {
                // Subscribing only when the form is first created keeps DoItemSave and DoItemLoad
                // from being attached twice, which would run each handler more than once per
                // event.
                if (null == _editForm)
                {
                    _editForm = new AuctionForm();
                    SaveItem += _editForm.DoItemSave;
                    LoadItem += _editForm.DoItemLoad;
                }
                return _editForm;
            }
        }

        public override bool CanModifyObject(IBusinessObject editObject)
        {
            // Objects of any other type are treated as not editable by this controller.
            return editObject is AUCTION;
        }

        public override IBusinessObject Load(DataRowItem dataRowItem, EEditMode editMode)
        {
            // Insert mode or a missing row both yield an empty AUCTION, so the form opens blank.
            if (editMode == EEditMode.Insert || null == dataRowItem)
            {
                return new AUCTION();
            }
            return AuctionBl.Instance.LoadAuction(dataRowItem.Guid);
        }

        /// <summary>
        /// Raises LoadItem carrying the row, then returns the args' Item after the handlers, such
        /// as the form's DoItemLoad, have run.
        /// </summary>
        public IBusinessObject LoadSpecificationItem(BaseObjectController controller, DataRowItem dataRowItem, EEditMode editMode)
        {
            var itemEventArgs = new ItemEventArgs(null, dataRowItem);
            OnLoadItem(controller, itemEventArgs);
            return itemEventArgs.Item;
        }

        public override string LockResourceCode
        {
            get { return "AUCTION_LOCK"; }
        }
        public override bool Lockable
        {
            get { return false; }
        }

        public void Delete(DataRowItem item)
        {
            // Deletes through AuctionBl first, then refreshes the grid around the removed row.
            AuctionBl.Instance.DeleteAuction(item.Guid);
            RefreshGrid(item);
        }

        #region SaveItem event

        /// <summary>
        /// Declared with new, so it hides the base class's SaveItem; EditForm subscribes to this
        /// one and OnSaveItem raises this one.
        /// </summary>
        public new event EventHandler<ItemEventArgs> SaveItem;

        private void OnSaveItem(object sender, ItemEventArgs e)
        {
            // Copying the delegate to a local before the null check avoids a race if the last
            // handler unsubscribes between the check and the call.
            var handler = SaveItem;
            if (handler != null)
                handler(this, e);
        }

        public override void Save(IBusinessObject item)
        {
            // Items that are not AUCTION are ignored without error.
            if (item is AUCTION)
                AuctionBl.Instance.SaveAuction((AUCTION)item);
        }

        public void SaveSpecificationItem(BaseObjectController controller, IBusinessObject item)
        {
            // Hands the item, with no row, to SaveItem subscribers such as the edit form's
            // DoItemSave.
            OnSaveItem(controller, new ItemEventArgs(item, null));
        }

        #endregion
        
        #region LoadItem event

        public new event EventHandler<ItemEventArgs> LoadItem;

        private void OnLoadItem(object sender, ItemEventArgs e)
        {
            var handler = LoadItem;
            if (handler != null)
                handler(this, e);
        }

        #endregion

        public bool ValidateObject(AUCTION obj)
        {
            return true;
        }
    }
}
