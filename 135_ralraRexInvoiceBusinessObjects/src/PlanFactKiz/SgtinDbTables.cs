using ralraRex.MetaData.Core;
using ralraRex.Request.BusinessObjects;

namespace ralraRex.Invoice.BusinessObjects.PlanFactKiz {
    /// <summary>
    /// Таблица, в которой обнаружен КИЗ
    /// </summary>
    public enum SgtinDbTables {
        /// <summary>
        /// Values are stored as ints in ID_TABLE, so existing numbers must not be renumbered; an
        /// unmatched int still casts without error.
        /// </summary>
        UNKNOWN = 0,
        KIZ_ITEM_EX = 1,
        SGTIN = 2
    }
}
