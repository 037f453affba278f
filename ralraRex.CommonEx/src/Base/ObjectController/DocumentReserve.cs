using System;
using System.Collections.Generic;
using System.Data;
using ralraRex.CommonEx.DocumentReserve;
using ralraRex.MetaData.Server;

namespace ralraRex.CommonEx.Base.ObjectController
{
    /// <summary>
    /// Резерв товара документом (DocumentReserve_BL): что документ зарезервировал, ставится и
    /// снимается вместе с его правкой, сохранением, проведением и удалением. Документ
    /// резервирует через IReserveDoc; документы с другим устройством переопределяют методы.
    /// </summary>
    public class DocumentReserve
    {
        private readonly DocumentReserve_BL bl;

        public DocumentReserve()
            : this(new DocumentReserve_BL())
        {
        }

        public DocumentReserve(DocumentReserve_BL bl)
        {
            this.bl = bl;
        }

        protected DocumentReserve_BL BL
        {
            get { return bl; }
        }

        /// <summary>
        /// Отметка сеанса правки документа: под ней пишется его резерв правки.
        /// </summary>
        public virtual long GetTimestamp(object editObject)
        {
            return GetTimestamp(AsReserveDoc(editObject).IdDocGlobal);
        }

        public long GetTimestamp(Guid idDocGlobal)
        {
            return bl.GetTimestamp(idDocGlobal);
        }

        /// <summary>
        /// Резерв документа становится его строками (при сохранении); возвращает записанный
        /// резерв.
        /// </summary>
        public virtual List<DocReserveItem> ActualReserve(object editObject, long ts)
        {
            IReserveDoc doc = AsReserveDoc(editObject);
            return bl.SaveReserve(doc.IdDocGlobal, doc.Items, ts);
        }

        /// <summary>
        /// Отмена правки: резерв правки снимается, сохранённый резерв остаётся как был.
        /// </summary>
        public virtual void RevertReserve(object editObject, List<DocReserveItem> reservedItems, long ts)
        {
            bl.RevertReserve(AsReserveDoc(editObject).IdDocGlobal, ts);
        }

        public virtual void ClearReserve(Guid idDocGlobal, long ts)
        {
            bl.ClearReserve(idDocGlobal);
        }

        /// <summary>
        /// Снимает резерв удалённых при правке строк.
        /// </summary>
        public virtual void DelReserve(Guid idDocGlobal, List<IReserveDocItem> items, long ts)
        {
            bl.DelReserve(idDocGlobal, items, ts);
        }

        /// <summary>
        /// Резервирует строку при правке; возвращает зарезервированное (не больше доступного).
        /// </summary>
        public virtual decimal UpdReserve(Guid idDocGlobal, IReserveDocItem item, long ts)
        {
            decimal reserved = bl.UpdReserve(idDocGlobal, item, ts);
            // The row's marking code is kept with its reserve, so that no other document takes it
            // (CheckKizInReserve).
            if (item.ID_KIZ_GLOBAL != null)
                CustomDataService.ExecText(
                    "UPDATE dbo.DOC_RESERVE SET ID_KIZ_GLOBAL = @ID_KIZ_GLOBAL WHERE ID_DOCUMENT_GLOBAL = @ID_DOCUMENT_GLOBAL AND ID_LOT = @ID_LOT AND RESERVE_STATE = 'EDIT'",
                    CustomDataService.CreateSqlParameter("@ID_KIZ_GLOBAL", SqlDbType.UniqueIdentifier, item.ID_KIZ_GLOBAL.Value),
                    CustomDataService.CreateSqlParameter("@ID_DOCUMENT_GLOBAL", SqlDbType.UniqueIdentifier, idDocGlobal),
                    CustomDataService.CreateSqlParameter("@ID_LOT", SqlDbType.BigInt, item.ID_LOT)).AsNonQuery();
            return reserved;
        }

        /// <summary>
        /// Документ, в резерве которого стоит код маркировки строки; null - ни в каком.
        /// </summary>
        public Guid? CheckKizInReserve(IReserveDocItem item)
        {
            if (item.ID_KIZ_GLOBAL == null)
                return null;
            object value = CustomDataService.ExecText(
                "SELECT TOP 1 ID_DOCUMENT_GLOBAL FROM dbo.DOC_RESERVE WHERE ID_KIZ_GLOBAL = @ID_KIZ_GLOBAL AND QUANTITY > 0",
                CustomDataService.CreateSqlParameter("@ID_KIZ_GLOBAL", SqlDbType.UniqueIdentifier, item.ID_KIZ_GLOBAL.Value)).AsScalar();
            return value == null || value == DBNull.Value ? (Guid?)null : (Guid)value;
        }

        /// <summary>
        /// Резервирует при правке все строки документа.
        /// </summary>
        public virtual void UpdReserve(object editObject, long ts)
        {
            IReserveDoc doc = AsReserveDoc(editObject);
            foreach (IReserveDocItem item in doc.Items)
                UpdReserve(doc.IdDocGlobal, item, ts);
        }

        /// <summary>
        /// Резерв документа по его текущим строкам (документ снова действует: восстановлен,
        /// распроведён).
        /// </summary>
        public void ActualCurrentReserve(object editObject)
        {
            ActualReserve(editObject, GetTimestamp(editObject));
        }

        /// <summary>
        /// Снимает весь резерв документа (документ удалён или проведён).
        /// </summary>
        public void ClearCurrentReserve(Guid idDocGlobal)
        {
            ClearReserve(idDocGlobal, GetTimestamp(idDocGlobal));
        }

        private static IReserveDoc AsReserveDoc(object editObject)
        {
            IReserveDoc doc = editObject as IReserveDoc;
            if (doc == null)
                throw new ArgumentException(string.Format("Документ {0} не резервирует товар (нет IReserveDoc)",
                    editObject == null ? "null" : editObject.GetType().Name));
            return doc;
        }
    }
}
