/*
 * Wraps a cheque being edited, attaches item validation to it and keeps lookup caches that the
 * validation reuses. Both constructors and the Cheque setter point the cheque's ValidateItem
 * callback at this object, which adds the item-edit checks. The internet order option is reused
 * until the cheque's base document changes. State-contract goods lists are cached per recipe
 * series and sale day. A copy of the cheque, taken in the Cheque setter, is exposed as
 * ChequeOriginal.
 */
using System;
using System.Collections.Generic;
using ralraRex.ARMBusinessLogic;
using ralraRex.ARMCasherNew.Validation;
using ralraRex.ARMCasher.BusinessObjects;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Discount2.BusinessObjects;
using ralraRex.InternetOrder.BusinessLogic;

namespace ralraRex.ARMCasherNew
{
    public class ChequeQueueInfo
    {
        private CHEQUE _cheque;
        /// <summary>
        /// Clone of the cheque taken in the Cheque setter; the constructors leave it null.
        /// </summary>
        private CHEQUE _chequeOriginal;
        private InternetOrderValidateOption _validateOption;
        /// <summary>
        /// Per-instance cache of state-contract goods by recipe series and sale day, so repeated
        /// item checks do not load them again.
        /// </summary>
        readonly GosContractCacheBySeriaNumber _gosContractGoodsCacheBySeriaNumber = new GosContractCacheBySeriaNumber();
        private readonly LgotaStoresCache _lgotaStores = new LgotaStoresCache();

        public ChequeQueueInfo()
        {
            _cheque = new CHEQUE();
            BindValidateChequeItem();
        }

        public ChequeQueueInfo(CHEQUE cheque)
        {
            _cheque = cheque;
            BindValidateChequeItem();
        }

        public InternetOrderValidateOption ValidateOption
        {
            get
            {
                // The cached option belongs to one internet order. When the cheque's base document
                // ID changes, the option is dropped and rebuilt for the new ID, unless that ID is
                // Guid.Empty, in which case a cheque without a base document gets null.
                if (_validateOption != null && _validateOption.ID_INTERNET_ORDER_GLOBAL != _cheque.ID_DOCUMENT_BASE_GLOBAL)
                    _validateOption = null;
                if (_validateOption == null && _cheque.ID_DOCUMENT_BASE_GLOBAL != Guid.Empty)
                    _validateOption = new InternetOrderValidateOption(_cheque.ID_DOCUMENT_BASE_GLOBAL);

                return _validateOption;
            }
        }

        public CHEQUE Cheque
        {
            get { return _cheque; }
            set
            {
                _cheque = value;
                BindValidateChequeItem();
                // ChequeOriginal returns this clone; its setter ignores assigned values.
                _chequeOriginal = (CHEQUE)_cheque.Clone();
            }
        }

        public CHEQUE ChequeOriginal
        {
            get { return _chequeOriginal; }
            // Assignments are ignored; the original changes only through the Cheque setter.
            set { }
        }

        public List<DISCOUNT2_PROGRAM> DiscountProgramList
        {
            get { return _cheque.DiscountProgramList; }
            set { _cheque.DiscountProgramList = value; }
        }

        public List<DISCOUNT2_CARD_POLICY> DiscountCardList
        {
            get { return Cheque.DiscountCardPolicyList; }
        }
       
        private void BindValidateChequeItem()
        {
            if (_cheque != null)
            {
                _cheque.ValidateItem = ValidateItem;
            }
        }

        private void ValidateItem(object sender, ValidationArgs e)
        {
            CHEQUE_ITEM chequeItem = (CHEQUE_ITEM)e.Item;
            CHEQUE cheque = (CHEQUE)sender;
            // Only the item-edit level adds errors, and any other level returns with none; each
            // check is added as its own error object, in this order.
            switch (e.Level)
            {
                case ValidationLevel.ItemEdit:
                    e.AddError(new InvalidChequeItemKizValidationError(chequeItem));
                    e.AddError(new InvalidChequeItemLgotaValidationError(cheque, chequeItem));
                    e.AddError(new InvalidChequeItemLotDocDateValidationError(cheque.LgotaRecipeSaleDate, chequeItem.LOT_DOC_DATE));
                    e.AddError(new InvalidChequeItemGosContractValidationError(_gosContractGoodsCacheBySeriaNumber.GetGosContractGoods(cheque.LGOTA_RECIPE_SERIA_NUMBER, cheque.LgotaRecipeSaleDate), chequeItem.LOT_GOS_CONTRACT_GOODS));
                    e.AddError(new PreventSaleWithoutRecipeFromLgotaStoreValidationError(_lgotaStores, cheque.LGOTA_RECIPE_SERIA_NUMBER, chequeItem.ID_STORE));
                    e.AddError(new PreventSaleWithBindingToGovernmentContractsFromNotLgotaStoreValidationError(_lgotaStores, chequeItem.ID_STORE, chequeItem.LOT_GOS_CONTRACT_GOODS));
                    e.AddError(new InvalidChequeItemIsKizFromGoodsValidationError(chequeItem));
                    e.AddError(new InternetOrderValidationError(ValidateOption, cheque, chequeItem));
                    e.AddError(new InvalidChequeItemKizOnKKMValidationError(chequeItem));
                    e.AddError(new InvalidChequeItemRetailRecipeGoodsCodesInChequeValidationError(cheque, chequeItem));
                    e.AddError(new InvalidChequeItemRetailRecipeGoodsCodesInChequeItemValidationError(cheque, chequeItem));
                    e.AddError(new InvalidChequeItemRetailRecipeGoodsCodesInInternetOrderValidationError(cheque, chequeItem));
                    break;
            }
        }

        /// <summary>
        /// Stores state-contract goods per recipe series number and sale day; entries are never
        /// removed, so they last as long as the owning ChequeQueueInfo.
        /// </summary>
        private sealed class GosContractCacheBySeriaNumber
        {
            private readonly Dictionary<string, List<Guid>> _gosContractGoodsBySeriaNumber = new Dictionary<string, List<Guid>>();

            private string GetKey(string seriaNumber, DateTime saleDate)
            {
                // Keeps only the day part, so sale times on the same day share one entry: series
                // "X1" gives "X1|" followed by the date in yyyy-MM-dd form.
                return seriaNumber + "|" + saleDate.ToString("yyyy-MM-dd");
            }

            public List<Guid> GetGosContractGoods(string lgotaRecipeSeriaNumber, DateTime saleDate)
            {
                // With no recipe series there are no state-contract goods, and null is returned
                // without touching the cache.
                if (String.IsNullOrEmpty(lgotaRecipeSeriaNumber)) return null;

                string key = GetKey(lgotaRecipeSeriaNumber, saleDate);
                if (!_gosContractGoodsBySeriaNumber.ContainsKey(key))
                {
                    // Whatever the load returns, null included, is stored, so each key is loaded
                    // at most once.
                    _gosContractGoodsBySeriaNumber.Add(key, LoadGosContractGoods(lgotaRecipeSeriaNumber, saleDate));
                }

                return _gosContractGoodsBySeriaNumber[key];
            }

            private List<Guid> LoadGosContractGoods(string seriaNumber, DateTime saleDate)
            {
                return LgotaRecipeManager.GetGosContractGoods(seriaNumber, saleDate);
            }
        }
    }
}
