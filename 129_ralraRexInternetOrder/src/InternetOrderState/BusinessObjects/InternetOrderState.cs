using System;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.MetaData.Server;

namespace ralraRex.InternetOrder.InternetOrderState.BusinessObjects
{
    /// <summary>
    /// Объект, описывающий стандартные внутренние статусы заказа
    /// </summary>
    public class InternetOrderState : IBusinessObject
    {
        /// <summary>
        /// These backing fields are filled by the data loader through the DataProperty names, and
        /// serialized through the XmlProperty names.
        /// </summary>
        private Guid id_internet_order_state_global;
        private string name;
        private DateTime dateModified;
        /// <summary>
        /// DateTime.MinValue here means not deleted. Grid actions and the controller test for
        /// exactly this value.
        /// </summary>
        private DateTime dateDeleted;

        /// <summary>
        /// ID записи о внутреннем статусе заказа
        /// </summary> 
        [XmlProperty("ID_INTERNET_ORDER_STATE_GLOBAL")]
        [DataProperty("ID_INTERNET_ORDER_STATE_GLOBAL")]
        public Guid ID_INTERNET_ORDER_STATE_GLOBAL
        {
            get { return id_internet_order_state_global; }
            set { id_internet_order_state_global = value; }
        }

       /// <summary>
        /// Наименование внутреннего статуса заказа
        /// </summary> 
        [XmlProperty("NAME")]
        [DataProperty("NAME")]
        public string NAME
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// Дата и время модификации
        /// </summary> 
        [DataProperty("DATE_MODIFIED")]
        [XmlProperty("DATE_MODIFIED")]
        public DateTime DATE_MODIFIED
        {
            get { return dateModified; }
            set { dateModified = value; }
        }

        /// <summary>
        /// Дата и время удаления записи
        /// </summary> 
        [XmlProperty("DATE_DELETED")]
        [DataProperty("DATE_DELETED")]
        public DateTime DATE_DELETED
        {
            get { return dateDeleted; }
            set { dateDeleted = value; }
        }

        /// <summary>
        /// Глобальный идентификатор записи описывающего стандартный внутреннй статус заказа
        /// </summary> 
        public Guid RowGuid
        {
            // The grid and framework identify the record by this Guid, so it must stay equal to
            // the stored id.
            get { return ID_INTERNET_ORDER_STATE_GLOBAL; }
        }

        /// <summary>
        /// Локальный идентификатор записи описывающего стандартный внутреннй статус заказа
        /// </summary> 
        public long RowId
        {
            // There is no local numeric id. It is always zero.
            get { return 0; }
        }

        /// <summary>
        /// Строковое представление
        /// </summary> 
        public string RowText
        {
            get
            {
                // A null NAME formats as an empty string, so this never returns null. Surrounding
                // spaces are trimmed.
                return string.Format("{0}", NAME).Trim();
            }
        }
    }
}
