/*
 * Holds the data for a barcode market promotion: a header (MarketAct) with a list of item rows
 * (MarketActItem). DataProperty and XmlProperty attributes map each property to a column or XML
 * name. Each item answers IDataErrorInfo queries through its own ItemValidator. The act's item
 * list reports validation through the act's OnValidateItem callback, which forwards to the public
 * ValidateItem handler.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Dictionary.Client.BarcodeMarketAct.Validation;
using ralraRex.MetaData.Core.MetaGe;
using ralraRex.MetaData.Server;

namespace ralraRex.Dictionary.Client.BarcodeMarketAct
{
    #region MarketActItem

    /// <summary>
    /// A single barcode row in a promotion; ItemText shows the barcode.
    /// </summary>
    internal class MarketActItem : ITableEditorItem, IDataErrorInfo, IValidatableItem
    {
        [DataProperty("BARCODE"), XmlProperty("BARCODE")]
        public string BarCode
        {
            get { return _barCode; }
            set { _barCode = value; }
        }
        [XmlProperty("NAME"), DataProperty("NAME")]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        /// <summary>
        /// Goods has a DataProperty but no XmlProperty, unlike BarCode and Name.
        /// </summary>
        [DataProperty("GOODS")]
        public string Goods { get { return _goods; } set { _goods = value; } }

        #region member fields
        private string _barCode;
        private string _name;
        private readonly ItemValidator _itemValidator;
        private string _goods;
        private ValidationHandler _validationHandler;
        #endregion

        #region public MarketActItem
        /// <summary>
        /// The indexer and Error both forward to the validator. Because the constructor creates the
        /// validator, neither can hit a null validator.
        /// </summary>
        public string this[string columnName] { get { return _itemValidator[columnName]; } }
        public string Error { get { return _itemValidator.Error; } }
        #endregion

        #region IValidatableItem
        /// <summary>
        /// The handler is only stored here; nothing in this class invokes it.
        /// </summary>
        public ValidationHandler ValidationHandler
        {
            get { return _validationHandler; }
            set { _validationHandler = value; }
        }

        public MarketActItem()
        {
            _itemValidator = new ItemValidator(this);
        }
        #endregion

        public ItemValidator Validator
        {
            get { return _itemValidator; }
        }


        public string ItemText
        {
            get { return this.BarCode; }
        }
    }

    #endregion

    #region MarketAct

    /// <summary>
    /// The promotion header, exposed to the object controller as an IBusinessObject.
    /// </summary>
    internal class MarketAct : IBusinessObject
    {
        // id
        [DataProperty("ID_PBARCODE_MARKET_ACT")]
        public Int32 Id { get { return _id; } set { _id = value; } }
        // name
        [XmlProperty("NAME"), DataProperty("NAME")]
        public string Name { get { return _name; } set { _name = value; } }
        // organizer
        [XmlProperty("ORGANIZER"), DataProperty("ORGANIZER")]
        public string Organizer { get { return _organizer; } set { _organizer = value; } }
        // date_from
        [XmlProperty("DATE_FROM"), DataProperty("DATE_FROM")]
        public DateTime DateFrom { get { return _dateFrom.Date; } set { _dateFrom = value; } }
        // date_to
        [XmlProperty("DATE_TO"), DataProperty("DATE_TO")]
        public DateTime DateTo { get { return _dateTo.Date; } set { _dateTo = value; } }

        /// <summary>
        /// Items has no setter. The list is created once in the constructor and is never replaced.
        /// </summary>
        [XmlProperty("ITEM")]
        public ValidatableList<MarketActItem> Items { get { return _items; } }

        /// <summary>
        /// RowGuid always returns Guid.Empty. RowId widens the int id to long.
        /// </summary>
        public Guid RowGuid { get { return Guid.Empty; } }

        public long RowId { get { return _id; } }

        public string RowText { get { return _name; } }

        #region member fields

        private int _id;
        private string _name;
        private string _organizer;
        /// <summary>
        /// The stored value may include a time of day. The DateFrom and DateTo getters return only
        /// the Date part, so 10:30 on a given day reads as midnight of that day.
        /// </summary>
        private DateTime _dateFrom;
        private DateTime _dateTo;
        private readonly ValidatableList<MarketActItem> _items;

        #endregion

        #region Validation

        /// <summary>
        /// A public delegate field. OnValidateItem re-raises it with this act as the sender, and
        /// does nothing when no handler is attached.
        /// </summary>
        public ValidationHandler ValidateItem;
        private void OnValidateItem(object sender, ValidationArgs e)
        {
            if (ValidateItem != null)
            {
                ValidateItem(this, e);
            }
        }

        public MarketAct()
        {
            // The list is given OnValidateItem as its callback, which links item validation to the
            // act's ValidateItem subscribers.
            _items = new ValidatableList<MarketActItem>(OnValidateItem);
        }

        #endregion
    }
    #endregion
}
