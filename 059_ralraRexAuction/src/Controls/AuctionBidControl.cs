/*
 * Edits one auction bid row, binding quantity and price to an AUCTION_BID and keeping its supplier
 * and contract consistent with each other. The delete button raises Remove so the owner can drop
 * the row. Object2Control sets the loading flag while it pushes values into the editors, and both
 * change handlers return early during that time.
 */
using System;
using System.Windows.Forms;
using ralraRex.Auction.BusinessObjects;
using ralraRex.Contracts.Client;
using ralraRex.Contracts.BusinessObjects;

namespace ralraRex.Auction.Controls
{
    public partial class AuctionBidControl : UserControl
    {
        public AuctionBidControl()
        {
            InitializeComponent();
        }

        public AuctionBidControl(AUCTION_BID bid)
            : this()
        {
            // This constructor loads the bid straight away.
            Object2Control(bid);
        }
        
        /// <summary>
        /// Кнопа удаления была нажата
        /// </summary>
        private void buttonDelete_Click(object sender, EventArgs e)
        {
            // The control only signals removal; the subscriber must detach it.
            if (Remove != null)
            {
                Remove.Invoke(this, EventArgs.Empty);
            }
        }

        private void editContract_ValueChanged(object sender, EventArgs e)
        {
            if (loading)
            {
                return;
            }

            _bid.ID_CONTRACTS_GLOBAL = editContract.Guid;

            // Контракт выбран, а контрагент - нет. 
            if (editContract.Contract != null && editSupplier.IdContractor == 0)
            {
                // Fills the supplier from the chosen contract's contractor, but only while no
                // supplier is set yet.
                editSupplier.IdContractor = ((CONTRACTS)editContract.Contract).ID_CONTRACTOR;
                editSupplier.Refresh();
            }
        }

        /// <summary>
        /// Фильтрует договоры по выбранному поставщику
        /// </summary>
        private void ucContract_BeforePluginShow(object sender, ContractsBeforePluginShowCancelEventArgs e)
        {
            // Limits the contract picker to the current supplier's contracts.
            e.IdSupplier = editSupplier.IdContractor;
            e.DocumentType = ContractsDocumentType.Any;
        }

        private void editSupplier_OnValueChanged(object sender, EventArgs e)
        {
            if (loading)
            {
                return;
            }

            _bid.ID_SUPPLIER = editSupplier.IdContractor;

            // Если выбран контракт, а контрагент - другой ...
            if (editContract.Contract != null && ((CONTRACTS)editContract.Contract).ID_CONTRACTOR != editSupplier.IdContractor)
            {
                // Clears a contract that belongs to a different contractor from the newly chosen
                // supplier.
                editContract.Id = 0;
                editContract.Refresh();
            }
        }
    }
}
