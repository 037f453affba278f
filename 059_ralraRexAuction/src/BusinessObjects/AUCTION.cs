using System;

using ralraRex.MetaData.Server;
using ralraRex.MetaData.Core;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Interfaces;

namespace ralraRex.Auction.BusinessObjects
{
    /// <summary>
    /// Аукцион
    /// </summary>
    [Serializable()]
    [DisplayNameEx("Аукцион")]
    public class AUCTION : ralraRex.CommonEx.Base.ObjectController.IBusinessObject
    { /// <summary>
        /// конструктор объекта
        /// </summary>
        public AUCTION()
        {
            // A fresh global identifier is made for every new instance, so RowGuid is never
            // Guid.Empty even before the object is saved.
            ID_AUCTION_GLOBAL = Guid.NewGuid();
            // The list reports item validation through OnValidateItem, which forwards it to
            // ValidateItem; the list is created here and never replaced, so SpecificationItems is
            // never null.
            _items = new ralraRex.CommonEx.Base.Validation.ValidatableList<AUCTION_SPECIFICATION_ITEM>(OnValidateItem);
        }
        /// <summary>
        /// Глобальный идентификатор
        /// </summary>
        [XmlProperty()]
        [DataProperty()]
        public Guid ID_AUCTION_GLOBAL { get; private set; }

        /// <summary>
        /// Идентификатор аукциона
        /// </summary>
        [DataProperty()]
        [XmlProperty()]
        public long ID_AUCTION { get; private set; }


        /// <summary>
        /// Номер аукциона
        /// </summary>
        [XmlProperty()]
        [DataProperty()]
        public string AUCTION_NUM { get; set; }

        /// <summary>
        /// Наименование аукциона
        /// </summary>
        [XmlProperty()]
        [DataProperty()]
        public string NAME { get; set; }

        /// <summary>
        /// Дата аукциона
        /// </summary>
        [XmlProperty()]
        [DataProperty()]
        public DateTime AUCTION_DATE { get; set; }

        /// <summary>
        /// Дата заявок
        /// </summary>
        [XmlProperty()]
        [DataProperty()]
        public DateTime APPLICATION_DATE { get; set; }

        /// <summary>
        /// Дата допуска
        /// </summary>
        [DataProperty()]
        [XmlProperty()]
        public DateTime ADMISSION_DATE { get; set; }

        /// <summary>
        /// Номер извещения
        /// </summary>
        [DataProperty()]
        [XmlProperty()]
        public string NOTICE_NUM { get; set; }

        /// <summary>
        /// Дата извещения
        /// </summary>
        [XmlProperty()]
        [DataProperty()]
        public DateTime NOTICE_DATE { get; set; }

        /// <summary>
        /// Глобальный идентификатор задания на закупку
        /// </summary>
        [DataProperty()]
        [XmlProperty()]
        public Guid ID_TASK_PROGRAM_GLOBAL { get; set; }

        /// <summary>
        /// Комментарии к аукциону
        /// </summary>
        [DataProperty()]
        [XmlProperty()]
        public string COMMENT { get; set; }

        /// <summary>
        /// Дата удаления записи
        /// </summary>
        [DataProperty()]
        [XmlProperty()]
        [TableField()]
        public DateTime DATE_DELETED { get; set; }

        /// <summary>
        /// Строки спецификации
        /// </summary>
        private ralraRex.CommonEx.Base.Validation.ValidatableList<AUCTION_SPECIFICATION_ITEM> _items;

        /// <summary>
        /// Событие валидации позиции спецификации
        /// </summary>
        private void OnValidateItem(object sender, ralraRex.CommonEx.Base.Validation.ValidationArgs e)
        {
            // With no subscriber attached, item validation events are dropped rather than raising
            // a null reference.
            if (ValidateItem != null)
                ValidateItem(sender, e);
        }
        /// <summary>
        /// Public delegate field that callers attach to in order to receive validation of
        /// specification lines; it may be left null.
        /// </summary>
        public ralraRex.CommonEx.Base.Validation.ValidationHandler ValidateItem;

        /// <summary>
        /// Строки спецификации
        /// </summary>
        [XmlProperty("AUCTION_SPECIFICATION_ITEM")]
        public ralraRex.CommonEx.Base.Validation.ValidatableList<AUCTION_SPECIFICATION_ITEM> SpecificationItems
        {
            // Only the list reference is read-only; callers add and remove lines through it, and
            // each goes through the list's validation.
            get { return _items; }
        }

        #region IBusinessObject Members

        /// <summary>
        /// The global identifier serves as the row key because it exists before the database
        /// assigns ID_AUCTION.
        /// </summary>
        public Guid RowGuid
        {
            get { return ID_AUCTION_GLOBAL; }
        }

        /// <summary>
        /// Stays 0 until the identifier is loaded from storage, since the setter is private.
        /// </summary>
        public long RowId
        {
            get { return ID_AUCTION; }
        }

        /// <summary>
        /// Shows the auction name; may be null when NAME is not set.
        /// </summary>
        public string RowText
        {
            get { return NAME; }
        }

        #endregion
    }
}
