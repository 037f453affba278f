// Written for the build: the business object was missing from the first commit; its fields are the
// ones its business logic, controller, select control and the order form use.
using System;
using ralraRex.MetaData.Server;
using ralraRex.CommonEx.Base.ObjectController;

namespace ralraRex.InternetOrder.InternetOrderSource.BusinessObjects
{
    /// <summary>
    /// Источник интернет-заказа
    /// </summary>
    public class InternetOrderSource : IBusinessObject
    {
        #region Fields

        private Guid id_internet_order_source_global;
        private string name;
        private DateTime dateModified;
        private DateTime dateDeleted;

        #endregion

        #region Properties

        [XmlProperty("ID_INTERNET_ORDER_SOURCE_GLOBAL")]
        [DataProperty("ID_INTERNET_ORDER_SOURCE_GLOBAL")]
        public Guid ID_INTERNET_ORDER_SOURCE_GLOBAL
        {
            set { id_internet_order_source_global = value; }
            get { return id_internet_order_source_global; }
        }

        [DataProperty("NAME")]
        [XmlProperty("NAME")]
        public string NAME
        {
            set { name = value; }
            get { return name; }
        }
        /// <summary>
        /// Дата изменения 
        /// </summary>
        [XmlProperty("DATE_MODIFIED")]
        [DataProperty("DATE_MODIFIED")]
        public DateTime DATE_MODIFIED
        {
            get { return dateModified; }
            set { dateModified = value; }
        }
        /// <summary>
        /// Дата удаления 
        /// </summary>
        [XmlProperty("DATE_DELETED")]
        [DataProperty("DATE_DELETED")]
        public DateTime DATE_DELETED
        {
            // DateTime.MinValue stands for "not deleted"; every delete, restore, copy and red-row
            // check compares against it.
            get { return dateDeleted; }
            set { dateDeleted = value; }
        }

        public Guid RowGuid
        {
            get { return ID_INTERNET_ORDER_SOURCE_GLOBAL; }
        }


        public long RowId
        {
            // This object is keyed only by RowGuid, so RowId is always 0.
            get { return 0; }
        }


        public string RowText
        {
            // string.Format turns a null NAME into an empty string, so Trim never throws here.
            get { return string.Format("{0}", NAME).Trim(); }
        }

        #endregion
    }
}
