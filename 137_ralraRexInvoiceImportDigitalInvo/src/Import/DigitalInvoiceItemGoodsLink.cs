/*
 * Pairs one digital invoice line with the goods record it has been matched to, and exposes both
 * sides as flat properties for a table editor. Setting InvoiceItem parses the line into a
 * normalized name, producer, country and first word through the CustomGoodsConcur helpers.
 * Candidate matches are kept in Concursion and the chosen one in ConcuredGoods; assigning it
 * raises PropertyChanged so bound views refresh. Validation and IDataErrorInfo requests all go to
 * one ItemValidator built in the constructor. The invoice-side getters read invoiceItem directly,
 * so InvoiceItem must be set before they are used.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using ralraRex.Common.DigitalInvoice.Interfaces;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Invoice.Import.DigitalInvoicesImport.Import.CustomGoodsConcur;
using ralraRex.MetaData.Core.MetaGe;
using ralraRex.SupplierDataCheck;

namespace ralraRex.Invoice.Import.DigitalInvoicesImport.Import {
    public class DigitalInvoiceItemGoodsLink : ITableEditorItem, INotifyPropertyChanged, ralraRex.CommonEx.Base.Validation.IValidatableItem, IDataErrorInfo {
        /// <summary>
        /// Starts as Unknown, but the ConcuredBy getter reports NotConcured while no goods are
        /// chosen, so this value only shows once ConcuredGoods is non-empty.
        /// </summary>
        private ConcuredType concuredBy = ConcuredType.Unknown;
        private ConcurGoods concuredGoods;

        /// <summary>
        /// Readonly, so the list reference never changes; callers fill and clear the candidates
        /// through the Concursion getter.
        /// </summary>
        private readonly List<ConcurGoods> concursion = new List<ConcurGoods>();
        private string firstWord = "";
        private IDigitalInvoiceItem invoiceItem;
        private string normalizedCountry = "";
        private string normalizedName = "";
        private string normalizedNameForCreate = "";
        private string normalizedProducer = "";

        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DigitalInvoiceItemGoodsLink() {
            TrustSupplierGoodsInfo = false;
            // One validator per link, given this item so it can inspect it; the IValidatableItem
            // and IDataErrorInfo members below all delegate to it.
            _itemValidator = new ItemValidator(this);
        }

        public IDigitalInvoiceItem InvoiceItem {
            get { return invoiceItem; }
            set {
                // Reparsing on every assignment keeps the normalized fields matched to the current
                // item; assigning null leaves the previous normalized values in place, because
                // ParseInvoiceItem returns early.
                invoiceItem = value;
                ParseInvoiceItem();
            }
        }

        public string NormalizedNameForCreate {
            get { return normalizedNameForCreate; }
        }

        public string NormalizedName {
            get { return normalizedName; }
        }

        public string NormalizedProducer {
            get { return normalizedProducer; }
        }

        public string NormalizedCountry {
            get { return normalizedCountry; }
        }

        public ConcurGoods ConcuredGoods {
            get { return concuredGoods; }
            // A clone is stored, so later edits to the passed object, such as a candidate in
            // Concursion, do not change the chosen match; null clears the match.
            set { concuredGoods = value != null ? (ConcurGoods) value.Clone() : null; OnPropertyChanged("ConcuredGoods");  }
        }

        public List<ConcurGoods> Concursion {
            get { return concursion; }
        }


        public bool TrustSupplierGoodsInfo { get; set; }

        public string InvoiceItemGoodsCode {
            get { return invoiceItem.GoodsCode; }
        }

        public string InvoiceItemGoodsBarcode {
            get { return invoiceItem.Barcode; }
        }

        public string InvoiceItemGoodsName {
            get { return invoiceItem.Goods ?? string.Empty; }
        }

        public string InvoiceItemGoodsProducer {
            get { return invoiceItem.Manufacturer ?? string.Empty; }
        }

        public string InvoiceItemGoodsCountry {
            get { return invoiceItem.Country; }
        }

        public Nullable<bool> InvoiceItemGoodsImportant {
            get { return invoiceItem.Important; }
        }


        [SupplierDataCheck(TypeSupplierDataCheck.DiCancelExceedsThreshold)]
        [SupplierDataCheck(TypeSupplierDataCheck.DiCancelExceedsRegistryValue)]
        public Nullable<decimal> InvoiceItemGoodsRegisterPrice {
            get {
                Nullable<decimal> viaReturn = invoiceItem.RegisterPrice;

                // Null and zero both come back as null, so a zero register price shows as missing:
                // 0 gives null, 12.5 gives 12.5.
                if (viaReturn == null) {
                    return null;
                }

                if (viaReturn.Value == 0) {
                    return null;
                }

                return viaReturn.Value;
            }
        }

        public decimal InvoiceItemVatRate {
            get {
                // Derives the VAT percentage from the gross and net prices: with 120 and 100 it
                // computes 120/(100/100) - 100 = 20. A zero net price returns 0 instead of
                // dividing by zero.
                if (invoiceItem.SupplierPriceWithoutVat!=0) {
                    return invoiceItem.SupplierPrice/(invoiceItem.SupplierPriceWithoutVat/100) - 100;
                }
                return 0;
            }
        }


        public string ConcuredGoodsCode {
            // Each Concured getter returns an empty string or null when ConcurGoods.IsNullOrEmpty
            // says that no usable match is chosen.
            get { return !ConcurGoods.IsNullOrEmpty(concuredGoods) ? concuredGoods.CODE : string.Empty; }
        }

        public string ConcuredGoodsBarcode {
            get { return !ConcurGoods.IsNullOrEmpty(concuredGoods) ? concuredGoods.BARCODE : string.Empty; }
        }

        public string ConcuredGoodsName {
            get { return !ConcurGoods.IsNullOrEmpty(concuredGoods) ? concuredGoods.NAME : string.Empty; }
        }

        public string ConcuredGoodsProducer {
            get { return !ConcurGoods.IsNullOrEmpty(concuredGoods) ? concuredGoods.PRODUCER : string.Empty; }
        }

        public string ConcuredGoodsCountry {
            get { return !ConcurGoods.IsNullOrEmpty(concuredGoods) ? concuredGoods.COUNTRY : string.Empty; }
        }

        public Nullable<bool> ConcuredGoodsImportant {
            get { return !ConcurGoods.IsNullOrEmpty(concuredGoods) ? concuredGoods.IMPORTANT : (Nullable<bool>) null; }
        }

        public Nullable<decimal> ConcuredGoodsRegisterPrice {
            get
            {
                if (!ConcurGoods.IsNullOrEmpty(concuredGoods) )
                {
                    // Follows the same rule as the invoice side: a zero register price is reported
                    // as null.
                    return concuredGoods.REGISTER_PRICE != 0 ? concuredGoods.REGISTER_PRICE : (decimal?) null;
                }
                return null;
            }
        }

        public Nullable<decimal> ConcuredGoodsVatRate {
            get { return !ConcurGoods.IsNullOrEmpty(concuredGoods) ? concuredGoods.VAT_RATE : (Nullable<decimal>) null; }
        }

        public string FirstWord {
            get { return firstWord; }
        }

        public ConcuredType ConcuredBy {
            // The stored match type is only trusted while a non-empty match exists.
            get { return !ConcurGoods.IsNullOrEmpty(concuredGoods) ? concuredBy : ConcuredType.NotConcured; }
            set { concuredBy = value; }
        }

        public void ParseInvoiceItem() {
            if (invoiceItem==null) {
                return;
            }

            // The two name forms differ only in the first flag passed to NormGoodsName. Each
            // result falls back to an empty string, so the Split below and later comparisons never
            // see null.
            normalizedName = CustomGoodsConcur.CustomGoodsConcur.NormGoodsName(invoiceItem.Goods, true, true, true) ?? string.Empty;
            normalizedNameForCreate = CustomGoodsConcur.CustomGoodsConcur.NormGoodsName(invoiceItem.Goods, false, true, true) ?? string.Empty;
            // Split() with no arguments splits on whitespace, and an empty name yields one empty
            // element, so firstWord becomes an empty string instead of the call throwing.
            firstWord = normalizedName.Split()[0];
            normalizedProducer = CustomGoodsConcur.CustomGoodsConcur.NormProducer(invoiceItem.Manufacturer, true) ?? string.Empty;
            normalizedCountry = CustomGoodsConcur.CustomGoodsConcur.NormCountry(invoiceItem.Country, true) ?? string.Empty;
        }

        #region Реализация IValidatableItem
        ValidationHandler ralraRex.CommonEx.Base.Validation.IValidatableItem.ValidationHandler { get; set; }

        /// <summary>
        /// Uses the invoice goods name, which is an empty string when Goods is null.
        /// </summary>
        string ralraRex.CommonEx.Base.Validation.IValidatableItem.ItemText { get { return InvoiceItemGoodsName; } }

        ItemValidator ralraRex.CommonEx.Base.Validation.IValidatableItem.Validator { get { return _itemValidator; } }
        #endregion

        #region Реализация IDataErrorInfo
        /// <summary>
        /// Per-column error text comes from the validator; it is not computed here.
        /// </summary>
        string IDataErrorInfo.this[string columnName] { get { return _itemValidator[columnName]; } }

        string IDataErrorInfo.Error { get { return _itemValidator.Error; } }

        #endregion

        private readonly ItemValidator _itemValidator;

        #region Реализация ITableEditorItem

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName) {
            // Copying the delegate first means a subscriber leaving between the null check and the
            // call cannot cause a null invocation.
            var handler = PropertyChanged;
            if (handler != null) {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion
    }
}
