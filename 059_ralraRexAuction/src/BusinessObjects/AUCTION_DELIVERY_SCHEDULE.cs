/*
 * Defines a delivery schedule row: a date and a quantity tied to a supplier and a price offer. It
 * is an IBusinessObject that exposes its global id, row id and a display text joining the
 * contractor name with the short date. It is also an IValidatableItem: the validation handler is a
 * plain settable slot, and the item text used for validation reuses RowText.
 */
using System;

using ralraRex.MetaData.Server;
using ralraRex.MetaData.Core;
using ralraRex.CommonEx.Base.Validation;

namespace ralraRex.Auction.BusinessObjects
{
    public class AUCTION_DELIVERY_SCHEDULE : ralraRex.CommonEx.Base.ObjectController.IBusinessObject, IValidatableItem
    {
        /// <summary>
        /// конструктор объекта
        /// </summary>
        public AUCTION_DELIVERY_SCHEDULE()
        {
            // The global id is made once here; ID_AUCTION_DELIVERY_SCHEDULE is not set in this
            // class and stays 0 on a new object.
            ID_AUCTION_DELIVERY_SCHEDULE_GLOBAL = Guid.NewGuid();
        }

        /// <summary>
        /// Идентификатор графика поставки
        /// </summary>
        [DataProperty()]
        [XmlProperty()]
        public long ID_AUCTION_DELIVERY_SCHEDULE { get; private set; }

        /// <summary>
        /// Глобальный идентификатор графика поставки
        /// </summary>
        [DataProperty()]
        [XmlProperty()]
        public Guid ID_AUCTION_DELIVERY_SCHEDULE_GLOBAL { get; private set; }

        /// <summary>
        /// Дата поставки
        /// </summary>
        [XmlProperty()]
        [DataProperty()]
        public DateTime DELIVERY_DATE { get; set; }

        /// <summary>
        /// Количество
        /// </summary>
        [XmlProperty()]
        [DataProperty()]
        public int QUANTITY { get; set; }

        /// <summary>
        /// Идентификатор поставщика
        /// </summary>
        [XmlProperty()]
        [DataProperty()]
        public long ID_SUPPLIER { get; set; }

        /// <summary>
        /// Идентификатор ценового предложения
        /// </summary>
        [XmlProperty()]
        [DataProperty()]
        public long ID_AUCTION_BID { get; set; }

        /// <summary>
        /// Наименование поставщика
        /// </summary>
        [XmlProperty()]
        [DataProperty()]
        public string CONTRACTOR_NAME { get; private set; }

        #region IBusinessObject Members

        public Guid RowGuid
        {
            get { return ID_AUCTION_DELIVERY_SCHEDULE_GLOBAL; }
        }

        public long RowId
        {
            get { return ID_AUCTION_DELIVERY_SCHEDULE; }
        }

        public string RowText
        {
            // The result is the name, a space, then the date in the current culture's short
            // format. With CONTRACTOR_NAME null and DELIVERY_DATE unset, you get just a leading
            // space followed by the short date of DateTime.MinValue.
            get { return string.Format("{0} {1}", CONTRACTOR_NAME, DELIVERY_DATE.ToShortDateString()); }
            
        }

        #endregion

        #region IValidatableItem Members

        /// <summary>
        /// The interface property is implemented explicitly, so callers reach it only through an
        /// IValidatableItem reference.
        /// </summary>
        ValidationHandler IValidatableItem.ValidationHandler { get; set; }

        private ItemValidator _validator;
        public ItemValidator Validator
        {
            get { return _validator; }
        }

        string IValidatableItem.ItemText
        {
            // Validation text matches RowText, so a renamed contractor or a moved date changes
            // both at once.
            get { return RowText; }
        }

        #endregion

	}
}
