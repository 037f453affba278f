using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.MetaGe;

namespace ralraRex.Invoice.BusinessObjects.PlanFactKiz {
    /// <summary>
    /// Scanned marking codes grouped by GTIN, series and expiry. SGTIN_COUNT enumerates Items on
    /// each read and throws if Items was never assigned.
    /// </summary>
    public class SCANNED_GTIN_GROUP : ITableEditorItem {
        /// <summary>
        /// GTIN
        /// </summary>
        public string GTIN { get; set; }
        /// <summary>
        /// Серийный номер
        /// </summary>
        public string SERIES_NUMBER { get; set; }
        /// <summary>
        /// Срок годности упаковки
        /// </summary>
        public string EXPIRATION_DATE_RAW { get; set; } //Срок годности Раз.уп
        /// <summary>
        /// Число SGTIN
        /// </summary>
        public int SGTIN_COUNT => Items.Count();
        /// <summary>
        /// Список КИЗ
        /// </summary>
        public IList<SGTIN> Items { get; set; } //Список Кизов
    }
}
