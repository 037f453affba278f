/*
 * Object controller for AUCTION_DELIVERY_SCHEDULE entries, used by the delivery schedule grid
 * actions and by AuctionDeliveryForm's validation. Add prefills a new entry with its auction bid
 * and opens the edit dialog in insert mode. Load and Save go through AuctionBl, and Delete removes
 * an entry by Guid before refreshing the grid. ValidateObject gathers the three emptiness checks
 * for quantity, supplier and delivery date.
 */
using ralraRex.Auction.BusinessObjects;
using ralraRex.Auction.Client.DeliverySchedule.Validation;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.Auction.Client
{
    public class AuctionDeliveryScheduleController : BaseObjectController
    {
        public AuctionDeliveryScheduleController(IGridController gridController)
            : base(gridController)
        {
        }

        public override bool CanNavigate
        {
            get { return true; }
        }

        public override BaseForm EditForm
        {
            // Returns a new form on every access, unlike AuctionController, which keeps one.
            get { return new AuctionDeliveryForm(); }
        }

        public override string LockResourceCode
        {
            get { return "AUCTION_DELIVERY_SCHEDULE_LOCK"; }
        }

        public override bool Lockable
        {
            get { return false; }
        }

        public override bool CanModifyObject(IBusinessObject editObject)
        {
            return editObject is AUCTION_DELIVERY_SCHEDULE;
        }

        public override IBusinessObject Load(DataRowItem dataRowItem, EEditMode editMode)
        {
            // Insert mode or a missing row yields an empty schedule entry.
            if (editMode == EEditMode.Insert || null == dataRowItem)
            {
                return new AUCTION_DELIVERY_SCHEDULE();
            }
            return AuctionBl.Instance.LoadAuctionDeliverySchedule(dataRowItem.Guid);
        }

        public void Delete(DataRowItem item)
        {
            AuctionBl.Instance.DeleteAuctionDeliverySchedule(item.Guid);
            RefreshGrid(item);
        }

        public override void Save(IBusinessObject item)
        {
            // The direct cast throws InvalidCastException for other types; CanModifyObject admits
            // only schedule entries.
            AuctionBl.Instance.SaveAuctionDeliverySchedule((AUCTION_DELIVERY_SCHEDULE)item);
        }

        public void Add(long auctionBidId)
        {
            var obj = new AUCTION_DELIVERY_SCHEDULE();
            // The bid id is set before the dialog opens, because
            // AuctionDeliveryForm.Object2Control reads ID_AUCTION_BID to load the supplier list.
            obj.ID_AUCTION_BID = auctionBidId;
            DataRowItem newItem;
            ObjectEditDialog(obj, EEditMode.Insert, out newItem);
            // newItem is filled by the dialog and used to refresh the grid around the new entry.
            RefreshGrid(newItem);
        }

        public bool ValidateObject(AUCTION_DELIVERY_SCHEDULE obj)
        {
            // Each error object is added whether or not its check failed; an object whose check
            // passed leaves its message unset.
            var validationArgs = new ValidationArgs(obj);

            validationArgs.AddError(new EmptyQuantityValidationError(obj));
            validationArgs.AddError(new EmptySupplierValidationError(obj));
            validationArgs.AddError(new EmptyDeliveryDateValidationError(obj));

            return ValidationUtils.ContinueWithWarningsAndBreakOnErrors(validationArgs);
        }
    }
}
