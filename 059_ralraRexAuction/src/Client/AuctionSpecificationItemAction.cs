/*
 * Grid actions for auction specification items. A base action takes an edit mode at construction
 * and hands the work to an item controller, either for a new item or for the grid's single
 * selected row; two nested subclasses fix the mode to NEW or EDIT. A separate action opens a goods
 * picker filtered by the chosen item's substance, collects the picked rows through the picker's
 * Selected event, and saves one auction goods record per picked row, linked to that item. Nothing
 * is saved if the picker is not closed with OK.
 */
using ralraRex.Auction.BusinessObjects;
using ralraRex.Dictionary.Client;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using System.Collections.Generic;


namespace ralraRex.Auction.Client
{
    public class AuctionSpecificationItemAction : IPluginGridAction
    {
        /// <summary>
        /// Only NEW and EDIT are handled; IsEnabled throws for any other mode.
        /// </summary>
        private EEditMode editMode;
        public AuctionSpecificationItemAction(EEditMode editMode)
        {
            this.editMode = editMode;
        }
        #region IPluginGridAction Members

        public bool IsEnabled(IGridController gridController, System.Data.DataRow row)
        {
            switch (editMode)
            {
                case EEditMode.NEW:
                    return true;
                case EEditMode.EDIT:
                    // NEW is always enabled, while EDIT needs exactly one selected row.
                    return gridController.SelectedRows().Count == 1;
                default:
                    // The exception message names the method and the unsupported mode.
                    throw new System.Exception(string.Format("Метод {0}() не определён для режима {1}!", "IsEnabled", editMode.ToString()));
            }
        }

        public void Execute(IGridController gridController, System.Data.DataRow row)
        {
            // Any exception from the controller is logged and swallowed, so the action never
            // throws to the grid.
            try
            {
                AuctionSpecificationItemController controller = new AuctionSpecificationItemController(null, gridController);
                // With no default branch, a mode other than NEW or EDIT does nothing here.
                switch (editMode)
                {
                    case EEditMode.NEW:
                        // The null item marks a new record; the cast picks the DataRowItem
                        // overload of Edit.
                        controller.Edit((DataRowItem)null, editMode);
                        break;
                    case EEditMode.EDIT:
                        // Uses the grid's selected row, not the row argument.
                        controller.Edit(new DataRowItem(gridController, gridController.SelectedRow()), editMode);
                        break;
                }
            }
            catch (System.Exception e)
            {
                Logger.Exception(e);
            }
        }
        #endregion

        internal class AddAuctionSpecificationItemAction : AuctionSpecificationItemAction
        {
            public AddAuctionSpecificationItemAction() : base(EEditMode.NEW)
            {
            }
        }

        internal class EditAuctionSpecificationItemAction : AuctionSpecificationItemAction
        {
            public EditAuctionSpecificationItemAction() : base(EEditMode.EDIT)
            {
            }
        }

        internal class AddAuctionSpecificationItemFromGoodsAction : IPluginGridAction
        {
            #region IPluginGridAction Members

            public bool IsEnabled(IGridController gridController, System.Data.DataRow row)
            {
                return gridController.SelectedRows().Count == 1;
            }

            /// <summary>
            /// The item is loaded by guid to get the substance id and name for the picker filter
            /// and the numeric item id for the new goods records.
            /// </summary>
            public static void Execute(System.Guid specificationItemGuid)
            {
                var specItem=AuctionBl.Instance.LoadAuctionSpecificationItem(specificationItemGuid);
                List<AUCTION_GOODS> goodsList = new List<AUCTION_GOODS>();
                using (GoodsSelectWrapper goodsSelWrapper = new GoodsSelectWrapper())
                {
                    goodsSelWrapper.SetAdvFilter(GoodsSelectWrapper.AdvFilterType.SUBSTANCE, specItem.ID_SUBSTANCE);
                    goodsSelWrapper.Substance = specItem.SUBSTANCE_NAME;
                    goodsSelWrapper.Selected += new System.EventHandler((o, e) =>
                    {
                        // Reads the selection from the picker plugin's first grid when the
                        // Selected event fires; each selected row adds one goods record.
                        var grid = goodsSelWrapper.Plugin.Grid(0);
                        foreach (System.Data.DataRow r in grid.SelectedRows())
                            goodsList.Add(new AUCTION_GOODS() { ID_GOODS = Utils.GetLong(r, "ID_GOODS"), ID_AUCTION_SPECIFICATION_ITEM = specItem.ID_AUCTION_SPECIFICATION_ITEM });
                    });
                    // Returning inside the using block still disposes the picker.
                    if (goodsSelWrapper.Show() != EChooseResult.OK) return;
                }
                if (goodsList.Count > 0)
                    AuctionBl.Instance.SaveAuctionGoods(goodsList);
            }

            public void Execute(IGridController gridController, System.Data.DataRow row)
            {
                // Repeats the single-selection check, so a call made without checking IsEnabled
                // does nothing.
                if (gridController.SelectedRows().Count != 1)
                    return;
                // The item guid is read from the row argument.
                System.Guid id_auction_specification_item_global = Utils.GetGuid(row, "ID_AUCTION_SPECIFICATION_ITEM_GLOBAL");
                Execute(id_auction_specification_item_global);
            }

            #endregion
        }
    }
}
