/*
 * Holds bid data as plain types, and controls specification summaries that are loaded and saved
 * through AuctionBl by Guid. It builds an auction order from the selected grid rows. All selected
 * rows must share one supplier, and each row's bid summary is copied into an order item with zero
 * quantity. The order is then shown in a dialog. After OK, empty items are dropped, the order is
 * saved, the grid is refreshed and the chosen store is remembered in the registry for the next
 * order.
 */
using System;
using System.Collections.Generic;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.Auction.BusinessObjects;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using System.Data;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Auction.Client.SpecificationSummary.Validation;

namespace ralraRex.Auction.Client
{
    /// <summary>
    /// Plain holder for one bid's goods and bid ids, price and quantity; it has no behaviour.
    /// </summary>
    public class BidInfo
    {
        public long ID_AUCTION_GOODS;
        public long ID_AUCTION_BID;
        public decimal PRICE;
        public int QUANTITY;
    }

    /// <summary>
    /// Groups bids under one supplier id; the list is created with the object, so Bids is non-null
    /// from construction.
    /// </summary>
    public class SupplierInfo
    {
        public long ID_SUPPLIER;

        private List<BidInfo> _bids = new List<BidInfo>();

        public List<BidInfo> Bids
        {
            get { return _bids; }
        }
    }

    public class AuctionSpecificationSummaryController : BaseObjectController
    {
        public AuctionSpecificationSummaryController(IGridController gridController)
            : base(gridController)
        {
        }

        public override bool CanNavigate
        {
            get { return true; }
        }

        public override BaseForm EditForm
        {
            // Unlike a cached form, a new form instance is returned on every read.
            get { return new AuctionSpecificationSummaryForm(); }
        }

        public override string LockResourceCode
        {
            get { return "AUCTION_SPECIFICATION_SUMMARY_LOCK"; }
        }

        public override bool Lockable
        {
            get
            {
                return false;
            }
        }

        public override bool CanModifyObject(IBusinessObject editObject)
        {
            return (editObject is AUCTION_SPECIFICATION_SUMMARY);
        }

        public override IBusinessObject Load(DataRowItem dataRowItem, EEditMode editMode)
        {
            // editMode is ignored, and dataRowItem must be non-null because its Guid is read.
            return AuctionBl.Instance.LoadAuctionSpecificationSummary(dataRowItem.Guid);
        }

        public override void Save(IBusinessObject item)
        {
            // Objects of any other type are ignored without error.
            if (item is AUCTION_SPECIFICATION_SUMMARY)
            {
                AuctionBl.Instance.SaveAuctionSpecificationSummary(item as AUCTION_SPECIFICATION_SUMMARY);
            }
        }

        /// <summary>
        /// The order is returned whether or not it was saved: with no selection it is empty, and
        /// after a cancelled dialog it is filled but unsaved.
        /// </summary>
        public AUCTION_ORDER CreateAuctionOrder(IGridController gridController)
        {
            AUCTION_ORDER order = new AUCTION_ORDER();
            if (gridController.SelectedRows().Count > 0)
            {
                // The first selected row sets the reference supplier; rows with suppliers 5, 5, 7
                // throw here before any summary is loaded.
                long ID_SUPPLIER = gridController.SelectedRows()[0].Field<long>("ID_SUPPLIER");

                // проверка
                foreach (DataRow row in gridController.SelectedRows())
                {
                    if (ID_SUPPLIER != row.Field<long>("ID_SUPPLIER"))
                    {
                        throw new Exception("Создание заявки невозможно. Для выбранных строк должен быть один поставщик.");
                    }
                }

                foreach (DataRow row in gridController.SelectedRows())
                {
                    Guid ID_AUCTION_BID_GLOBAL = row.Field<Guid>("ID_AUCTION_BID_GLOBAL");
                    
                    // Each row's summary is found by its ID_AUCTION_BID_GLOBAL Guid; a row with no
                    // summary aborts the whole order.
                    AUCTION_SPECIFICATION_SUMMARY spec_summary = AuctionBl.Instance.LoadAuctionSpecificationSummary(ID_AUCTION_BID_GLOBAL);
                    if (spec_summary == null)
                    {
                        throw new Exception("Предложение поставщика не найдено.");
                    }

                    AUCTION_ORDER_ITEM order_item = new AUCTION_ORDER_ITEM();
                    // This is assigned on each pass with the same value, since the check above
                    // guarantees one supplier.
                    order.ID_SUPPLIER = ID_SUPPLIER;
                    // Defaults to the store saved after the last successful order, or "0" if none;
                    // long.Parse throws if the stored text is not a number.
                    order.ID_STORE = long.Parse(ralraRex.MetaData.Core.Utils.RegistryLoad("auctionOrder.ID_STORE", "0"));

                    order_item.ID_AUCTION_BID = spec_summary.ID_AUCTION_BID;
                    order_item.GOODS_TRADE_NAME = spec_summary.GOODS_TRADE_NAME;
                    order_item.GOODS_PRODUCER_INFO = spec_summary.GOODS_PRODUCER_INFO;
                    order_item.PRICE = spec_summary.BID_PRICE;
                    // Quantity starts at zero so the user must enter it in the dialog; items left
                    // at zero are removed after OK.
                    order_item.QUANTITY = 0;
                    order_item.SPECIFICATION_DESCRIPTION = spec_summary.DESCRIPTION_EX;
                    order_item.SUBSTANCE_NAME = spec_summary.SUBSTANCE_NAME;

                    order.Items.Add(order_item);
                }

                using (AuctionNewOrderForm frm = new AuctionNewOrderForm())
                {
                    frm.Order = order;

                    if (frm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        // Items with quantities 10, 0 and -1 leave a single item.
                        order.Items.RemoveAll(delegate(AUCTION_ORDER_ITEM x)
                        {
                            // уберем все пустые заявки
                            return x.QUANTITY <= 0;
                        });

                        if (order.Items.Count == 0)
                        {
                            throw new Exception("Создание заявки невозможно. Не найдено ни одной строки для формирования заявки");
                        }

                        AuctionBl.Instance.SaveAuctionOrder(order);
                        gridController.RefreshData();
                        // The store is remembered only after the order has been saved.
                        ralraRex.MetaData.Core.Utils.RegistrySave("auctionOrder.ID_STORE", order.ID_STORE.ToString());
                    }
                }
            }

            return order;
        }

        public bool ValidateObject(AUCTION_SPECIFICATION_SUMMARY obj)
        {
            // Registers the empty-comment and empty-quantity checks; ValidationUtils decides the
            // outcome from these two entries.
            ValidationArgs args = new ValidationArgs(obj);
            args.AddError(new EmptyCommentValidationError(obj));
            args.AddError(new EmptyQuantityValidationError(obj));
            return ValidationUtils.ContinueWithWarningsAndBreakOnErrors(args);
        }
    }
}
