/*
 * Handles editing of a single auction specification item through a lazily created, reused edit
 * form. Loading gives a new empty item for inserts or a missing row. Otherwise both loading and
 * saving go through the parent auction controller when one was supplied, and through AuctionBl by
 * row Guid when none was. Navigation and locking are switched off.
 */
using System;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.Auction.BusinessObjects;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.Auction.Client
{
    public class AuctionSpecificationItemController : BaseObjectController
    {
        /// <summary>
        /// Created on the first read of EditForm and then reused for the life of this controller.
        /// </summary>
        private AuctionSpecificationItemForm _editForm;
        /// <summary>
        /// May be null; when set, loading of existing items and all saving go through it instead of
        /// directly through AuctionBl.
        /// </summary>
        private AuctionController _parentController;

        public AuctionSpecificationItemController(AuctionController parentController, IGridController gridController)
            : base(gridController)
        {
            _parentController = parentController;
        }

        public override bool CanNavigate
        {
            get { return false; }
        }

        public override ralraRex.CommonEx.Base.ObjectController.BaseForm EditForm
        {
            get
            {
                if (_editForm == null)
                {
                    _editForm = new AuctionSpecificationItemForm();
                }

                return _editForm;
            }
        }

        public override bool CanModifyObject(IBusinessObject editObject)
        {
            return (editObject is AUCTION_SPECIFICATION_ITEM);
        }

        public override ralraRex.CommonEx.Base.ObjectController.IBusinessObject Load(ralraRex.MetaData.Client.DataRowItem dataRowItem, ralraRex.MetaData.Core.EEditMode editMode)
        {
            // A null row is treated like an insert, which also keeps dataRowItem.Guid below from
            // being read on null.
            if (editMode == ralraRex.MetaData.Core.EEditMode.Insert || dataRowItem == null)
            {
                return new AUCTION_SPECIFICATION_ITEM();
            }
            else
            {
                if (_parentController != null)
                {
                    return _parentController.LoadSpecificationItem(this, dataRowItem, editMode);
                }
                else
                {
                    return AuctionBl.Instance.LoadAuctionSpecificationItem(dataRowItem.Guid);
                }
            }
        }

        public override string LockResourceCode
        {
            get { return "AUCTION_SPECIFICATION_ITEM_LOCK"; }
        }

        public override bool Lockable
        {
            get
            {
                return false;
            }
        }

        public override void Save(IBusinessObject item)
        {
            if (_parentController != null)
            {
                _parentController.SaveSpecificationItem(this, item);
            }
            else
            {
                // The as-cast hands an item of any other type to AuctionBl as null.
                AuctionBl.Instance.SaveAuctionSpecificationItem(item as AUCTION_SPECIFICATION_ITEM);
            }
        }

        /// <summary>
        /// Performs no checks; returns true for any argument, including null.
        /// </summary>
        public bool ValidateObject(AUCTION_SPECIFICATION_ITEM obj)
        {
            return true;
        }

    }
}
