// Written for the build: the business object was missing from the first commit. EGK_STOCK_DETAIL_BL
// loads it from MV_EGK_STOCK_DETAIL through SqlLoader; ESFIExporter writes these columns to the DBF.
using System;
using ralraRex.MetaData.Core;

namespace ralraRex.Export.PharmReferenceExport.BusinessObjects
{
    /// <summary>
    /// Остаток препарата (ЕГК) по партии для выгрузки в справочную
    /// </summary>
    [Serializable]
    public class EGK_STOCK_DETAIL
    {
        [TableKeyField()]
        public long ID_EGK { get; set; }

        [TableField()]
        public decimal REMAINS { get; set; }

        [TableField()]
        public decimal LOT_PRICE_VAT { get; set; }

        [TableField()]
        public long CONTRACTOR_ESFI { get; set; }

        [TableField()]
        public long MNEMOCODE_ESFI { get; set; }
    }
}
