/*
 * Collects a prepayment amount, a VAT rate, an optional store and a description, turns them into
 * one item on the cheque it was given, and asks the parent presenter to print it. The constructor
 * fills both drop-down lists and preselects the store saved in AppConfigManager. ProcessCmdKey
 * drives the rest. F9 and Shift+F11 each build the item, hide the form and request printing; they
 * differ only in the third flag of PrintChequeRequestEventArgs. If printing is cancelled, the form
 * shows again and the cheque's items are cleared.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using ralraRex.ARMBusinessLogic;
using System.Linq.Expressions;
using ralraRex.ARMBusinessLogic.Caches.Store;
using ralraRex.ARMCacheManager;
using ralraRex.ARMCasher.BusinessObjects;
using ralraRex.ARMCasherNew.Presenter;
using ralraRex.ARMCasherNew.View;
using ralraRex.ARMCommon.Config;
using ralraRex.ARMUtils;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.MetaData.Core;

namespace ralraRex.ARMCasherNew.Forms 
{
    public partial class FrmPrepaymentCheque : Form 
	{
        /// <summary>
        /// Shared with the caller. A print cancel clears every item in its CHEQUE_ITEMS, not only
        /// the one added here.
        /// </summary>
        private CHEQUE _cheque;
        private MainPresenter _parent;

        public FrmPrepaymentCheque(MainPresenter parent, CHEQUE cheque ) 
		{
            _parent = parent;
            _cheque = cheque;
            InitializeComponent();

            comboBoxNDSValue.DropDownStyle = ComboBoxStyle.DropDownList;

            foreach ( var taxType in PREPAYMENT_BL.GetTaxType() ) 
			{
                comboBoxNDSValue.Items.Add( taxType );
            }
            comboBoxNDSValue.DisplayMember = PREPAYMENT_BL.GetPropertyName<TaxType, string>(tt => tt.Name);
            // With no rate preselected, CreatePrepaymentCheque rejects the input until the cashier
            // picks one.
            comboBoxNDSValue.SelectedIndex = -1;

            comboBoxStore.DropDownStyle = ComboBoxStyle.DropDownList;

            var cash2store = new CashRegister2StoreCache( MemoryCacheManager.Create() );
            // Entries flagged ONLY_VIEW are left out, so they can neither be listed nor
            // preselected.
            var cashRegister2Stores = cash2store.GetCacheByCashRegister( AppConfigManager.IdCashRegister ).Where( c => !c.ONLY_VIEW );

            if (cashRegister2Stores.Any())
            {
                // The leading entry has an empty STORE_NAME and stands for no store. It is still a
                // CASH_REGISTER_2_STORE, so choosing it passes the null check in
                // CreatePrepaymentCheque.
                comboBoxStore.Items.Add(new CASH_REGISTER_2_STORE() { STORE_NAME = string.Empty });
                foreach (var cashRegister2Store in cashRegister2Stores)
                {
                    comboBoxStore.Items.Add(cashRegister2Store);
                }
            }
                
            comboBoxStore.DisplayMember = PREPAYMENT_BL.GetPropertyName<CASH_REGISTER_2_STORE, string>(tt => tt.STORE_NAME);
            comboBoxStore.SelectedIndex = -1;

            // default(long) means no store is saved. A saved store is preselected only if it is
            // still among the filtered entries.
            if ( AppConfigManager.IdStorePrepayment != default( long ) ) 
			{
                var cashRegister2Store = cashRegister2Stores.Where( c => c.ID_STORE == AppConfigManager.IdStorePrepayment )
                                                            .FirstOrDefault();
                if ( cashRegister2Store != null ) 
				{ 
				    comboBoxStore.SelectedItem = cashRegister2Store;
				}
            }
        }

        private void CreatePrepaymentCheque() 
		{
            decimal prepaymentSumm;
            string description;
            TaxType selectedTaxType;
            try 
			{
                prepaymentSumm = Utils.GetDecimal( textBoxPrepaymentSumm.Text );
                description = textBoxDescription.Text;
                selectedTaxType = comboBoxNDSValue.SelectedItem as TaxType;
                // A parse failure, a missing rate, an empty description and a zero amount all end
                // in the same message. Only zero is rejected, not negative amounts. The exception
                // leaves ProcessCmdKey before Hide, so the form stays open.
                if ( selectedTaxType == null || string.IsNullOrEmpty( description ) || prepaymentSumm == 0 ) 
				{
                    throw new Exception();
                }
            } catch ( Exception ) 
			{
                throw new Exception( "Отсутствуют необходимые данные для авансового чека." );
            }
            var vatRate = selectedTaxType.Tax_Rate;
            // The item has quantity 1 at the entered price. VAT_SAL takes the rate cast to int,
            // and the item and lot ids are new Guids.
            var chequeItem = new CHEQUE_ITEM 
			{
                LOT_PRICE_VAT = prepaymentSumm,
                VAT_SAL = (int)vatRate,
                ACCESSIBLE = 1,
                QUANTITY = 1,
                ID_CHEQUE_ITEM_GLOBAL = Guid.NewGuid(),
                ItemType = ChequeItemType.AnotherService,
                KEEP_CLIENT_PRICE = true,
                ID_LOT_GLOBAL = Guid.NewGuid(),
                GOODS_NAME = description
            };

            var selectedStore = comboBoxStore.SelectedItem as CASH_REGISTER_2_STORE;
            if (selectedStore != null)
            {
                _cheque.ID_STORE_PREPAYMENT = selectedStore.ID_STORE;
                // Saving the store here makes the constructor preselect it the next time the form
                // opens.
                AppConfigManager.IdStorePrepayment = selectedStore.ID_STORE;
            }

            _cheque.CHEQUE_ITEMS.Add( chequeItem );
        }

        /// <summary>
        /// ProcessCmdKey sees keys before the focused control does, so the shortcuts also work
        /// while typing in a text box.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData) 
		{
            Keys key = ( keyData & Keys.KeyCode );

            // The whole keyData is compared, so F9 or F11 with other modifiers falls through.
            // Escape is matched on its key code alone.
            if ( keyData == ( Keys.F11 | Keys.Shift ) ) 
			{
                CreatePrepaymentCheque();
                Hide();
                _parent.View.Activate();
                try 
				{
                    _parent.OnPrintChequeRequest(this, new PrintChequeRequestEventArgs(true, false, true, false));
                } catch ( ChequePrintCancelException ) 
				{
                    Show();
                    // Clearing the items lets a retry rebuild the prepayment item without adding a
                    // second one.
                    _cheque.CHEQUE_ITEMS.Clear();
                    return true;
                }
                Close();
                return true;
            } else if ( keyData == ( Keys.F9 ) ) 
			{
                CreatePrepaymentCheque();
                Hide();
                _parent.View.Activate();
                try 
				{
                    _parent.OnPrintChequeRequest(this, new PrintChequeRequestEventArgs(true, false, false, false));
                } catch ( ChequePrintCancelException ) 
				{
                    Show();
                    _cheque.CHEQUE_ITEMS.Clear();
                    return true;
                }
                Close();
                return true;
            } else if ( key == Keys.Escape ) 
			{
                Close();
                return false;
            }

            bool _returnValue = base.ProcessCmdKey( ref msg, keyData );

            return _returnValue;
        }
    }
}
