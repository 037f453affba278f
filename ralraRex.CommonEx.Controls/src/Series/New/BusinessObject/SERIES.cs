/*
 * Holds one series row plus its certificates, which SERIES_BL fills when reading and writes back
 * when saving. DateTime.MinValue dates and zero or empty ids mean "not set": IsExpiredOn treats a
 * missing best-before as never expiring, and ToXml skips such fields. The explicit IBusinessObject
 * members expose the local id, global id and number to code working through that interface.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.MetaData.Core;

namespace ralraRex.CommonEx.Series.New.BusinessObject
{
    /// <summary>
    /// Серия товара (таблица SERIES): номер серии, срок годности, дата производства и её
    /// сертификаты.
    /// </summary>
    [Serializable]
    public class SERIES : IBusinessObject
    {
        /// <summary>
        /// Created once and never replaced. SeriesForm wraps this same list in a BindingList, so
        /// grid edits change it in place.
        /// </summary>
        private readonly List<CERTIFICATE> certificates = new List<CERTIFICATE>();

        [TableKeyField]
        public long ID_SERIES { get; set; }

        [TableField]
        public Guid ID_SERIES_GLOBAL { get; set; }

        [TableField]
        public long ID_GOODS { get; set; }

        [TableField]
        public string SERIES_NUMBER { get; set; }

        [TableField]
        public DateTime BEST_BEFORE { get; set; }

        [TableField]
        public DateTime DATE_PRODUCTION { get; set; }

        public List<CERTIFICATE> Certificates
        {
            get { return certificates; }
        }

        /// <summary>Срок годности истёк к дате date (без срока - не истекает).</summary>
        public bool IsExpiredOn(DateTime date)
        {
            // Expiry is strictly before the given day, so a series whose best-before equals date
            // is not yet expired.
            return BEST_BEFORE != DateTime.MinValue && BEST_BEFORE.Date < date.Date;
        }

        /// <summary>Переносит серию в строку документа.</summary>
        public void Assign(ISeriesItem item)
        {
            // IdGoods is not touched. An unsaved series copies a zero ID_SERIES as is.
            item.IdSeries = ID_SERIES;
            item.IdSeriesGlobal = ID_SERIES_GLOBAL;
            item.SeriesNumber = SERIES_NUMBER;
            item.BestBefore = BEST_BEFORE;
            item.DateProduction = DATE_PRODUCTION;
        }

        /// <summary>Серия с её сертификатами в XML, как её сохраняет сервер.</summary>
        public void ToXml(XmlDocument doc, XmlNode root)
        {
            // Series fields go directly under root, and each certificate follows as a CERTIFICATE
            // child element.
            if (ID_SERIES != 0)
                Utils.AddNode(root, "ID_SERIES", ID_SERIES);
            if (ID_SERIES_GLOBAL != Guid.Empty)
                Utils.AddNode(root, "ID_SERIES_GLOBAL", ID_SERIES_GLOBAL);
            Utils.AddNode(root, "ID_GOODS", ID_GOODS);
            Utils.AddNode(root, "SERIES_NUMBER", SERIES_NUMBER);
            if (BEST_BEFORE != DateTime.MinValue)
                Utils.AddNode(root, "BEST_BEFORE", BEST_BEFORE);
            if (DATE_PRODUCTION != DateTime.MinValue)
                Utils.AddNode(root, "DATE_PRODUCTION", DATE_PRODUCTION);
            foreach (CERTIFICATE certificate in certificates)
                certificate.ToXml(doc, root);
        }

        /// <summary>
        /// These members are reachable only through an IBusinessObject reference.
        /// </summary>
        long IBusinessObject.RowId
        {
            get { return ID_SERIES; }
        }

        Guid IBusinessObject.RowGuid
        {
            get { return ID_SERIES_GLOBAL; }
        }

        string IBusinessObject.RowText
        {
            get { return SERIES_NUMBER; }
        }
    }
}
