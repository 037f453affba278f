using System;
using System.ComponentModel;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.MetaData.Core.MetaGe;
using ralraRex.MetaData.Server;

namespace ralraRex.Invoice.BusinessObjects
{
    /// <summary>
    /// Строка акта приема: позиция накладной из короба с количествами поставщика, перемещенным,
    /// принятым, по претензиям и в обработке, и с серией товара.
    /// </summary>
    [Serializable]
    public class ACCEPT_INVOICE_ITEM : ITableEditorItem, IDataErrorInfo, IValidatableItem, ICloneable
    {
        [NonSerialized]
        private ValidationHandler handler;

        [NonSerialized]
        private ItemValidator objectValidator;

        public ACCEPT_INVOICE_ITEM()
        {
            objectValidator = new ItemValidator(this);
        }

        /// <summary>
        /// Накладная
        /// </summary>
        public Guid ID_INVOICE_GLOBAL { get; set; }

        /// <summary>
        /// Позиция накладной
        /// </summary>
        [XmlProperty]
        public long ID_INVOICE_ITEM { get; set; }

        /// <summary>
        /// Идентификатор строки (новая строка при смене серии получает свой)
        /// </summary>
        [XmlProperty]
        public Guid ID_INVOICE_ITEM_GLOBAL { get; set; }

        /// <summary>
        /// Партия, по которой печатаются ценники
        /// </summary>
        public Guid ID_LOT_GLOBAL { get; set; }

        /// <summary>
        /// Короб
        /// </summary>
        public string BOX { get; set; }

        public long ID_GOODS { get; set; }
        public string GOODS_NAME { get; set; }
        public string PRODUCER_NAME { get; set; }
        public string BAR_CODE { get; set; }

        /// <summary>
        /// Серия
        /// </summary>
        [XmlProperty]
        public long ID_SERIES { get; set; }
        public string SERIES_NUMBER { get; set; }
        public DateTime BEST_BEFORE { get; set; }

        /// <summary>
        /// Регистрационное удостоверение
        /// </summary>
        public string REG_CERT_NAME { get; set; }
        public string REG_CERT_ORGAN { get; set; }
        public DateTime REG_CERT_DATE { get; set; }

        /// <summary>
        /// Количество поставщика
        /// </summary>
        [XmlProperty]
        public decimal QTY_SUPPLIER { get; set; }

        /// <summary>
        /// Количество забракованное
        /// </summary>
        public decimal QTY_REJECT { get; set; }

        /// <summary>
        /// Количество уже перемещенное
        /// </summary>
        [XmlProperty]
        public decimal QTY_MOVED { get; set; }

        /// <summary>
        /// Количество принятое
        /// </summary>
        [XmlProperty]
        public decimal QTY_ACCEPT { get; set; }

        /// <summary>
        /// Количество по претензиям
        /// </summary>
        [XmlProperty]
        public decimal QTY_PRETENSION { get; set; }

        /// <summary>
        /// Количество в обработке (еще не принятое и не отнесенное к претензии)
        /// </summary>
        public decimal QTY_IN_PROCESS { get; set; }

        /// <summary>
        /// Копия строки со своим валидатором; обработчик проверок ей даст список, в который ее добавят.
        /// </summary>
        public object Clone()
        {
            var copy = (ACCEPT_INVOICE_ITEM)MemberwiseClone();
            copy.objectValidator = new ItemValidator(copy);
            copy.handler = null;
            return copy;
        }

        #region IValidatableItem Members

        ValidationHandler IValidatableItem.ValidationHandler
        {
            get { return handler; }
            set { handler = value; }
        }

        public ItemValidator Validator
        {
            get { return objectValidator; }
        }

        string IValidatableItem.ItemText
        {
            get { return GOODS_NAME; }
        }

        string IDataErrorInfo.this[string columnName]
        {
            get { return objectValidator[columnName]; }
        }

        string IDataErrorInfo.Error
        {
            get { return objectValidator.Error; }
        }

        #endregion
    }
}
