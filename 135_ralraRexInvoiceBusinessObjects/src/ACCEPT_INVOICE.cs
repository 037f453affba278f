using System;
using System.Collections.Generic;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.MetaData.Server;

namespace ralraRex.Invoice.BusinessObjects
{
    /// <summary>
    /// Акт приема товара по накладным (по коробу): строки приема, строки претензий и склады,
    /// куда перемещаются принятый товар и брак. Сохраняется целиком одним XML (USP_ACCEPT_INVOICE_PROC).
    /// </summary>
    [Serializable]
    public class ACCEPT_INVOICE : IBusinessObject
    {
        /// <summary>
        /// Проверки строк: список строк передает их сюда, контроллер назначает обработчик.
        /// </summary>
        public ValidationHandler ValidateItem;

        private readonly ValidatableList<ACCEPT_INVOICE_ITEM> items;
        private readonly List<PRETENSION_INVOICE_ITEM> pretensionItems = new List<PRETENSION_INVOICE_ITEM>();

        public ACCEPT_INVOICE()
        {
            items = new ValidatableList<ACCEPT_INVOICE_ITEM>(OnValidateItem);
        }

        private void OnValidateItem(object sender, ValidationArgs e)
        {
            if (ValidateItem != null)
                ValidateItem(sender, e);
        }

        /// <summary>
        /// Основной склад (для принятого товара)
        /// </summary>
        [XmlProperty]
        public long ID_STORE_MAIN { get; set; }

        /// <summary>
        /// Склад брака (для товара по претензиям)
        /// </summary>
        [XmlProperty]
        public long ID_STORE_DEFECT { get; set; }

        /// <summary>
        /// Строки приема
        /// </summary>
        [XmlProperty("ITEM")]
        public ValidatableList<ACCEPT_INVOICE_ITEM> Items
        {
            get { return items; }
        }

        /// <summary>
        /// Строки претензий
        /// </summary>
        [XmlProperty("PRETENSION_ITEM")]
        public List<PRETENSION_INVOICE_ITEM> PretensionItems
        {
            get { return pretensionItems; }
        }

        /// <summary>
        /// Есть принятый товар: его нужно переместить на основной склад.
        /// </summary>
        public bool CanMoveToMainStore
        {
            get { return items.Exists(x => x.QTY_ACCEPT > 0); }
        }

        /// <summary>
        /// Есть товар по претензиям: его нужно переместить на склад брака.
        /// </summary>
        public bool CanMoveToDefectStore
        {
            get { return pretensionItems.Exists(x => x.QTY_PRETENSION > 0); }
        }

        #region IBusinessObject

        long IBusinessObject.RowId
        {
            get { return 0; }
        }

        Guid IBusinessObject.RowGuid
        {
            get { return Guid.Empty; }
        }

        string IBusinessObject.RowText
        {
            get { return string.Empty; }
        }

        #endregion
    }
}
