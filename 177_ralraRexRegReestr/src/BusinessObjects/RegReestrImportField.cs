/*
 * Lists the import record fields as enum values, numbered from zero in declaration order.
 */
using ralraRex.MetaData.Core;

namespace ralraRex.RegReestr.BusinessObjects
{
    public enum RegReestrImportField
    {
        MNN,
        TN,
        LEKFORM_S,
        LEKFORM,
        PRODUCER,
        UNITS_COUNT,
        PRICE_C,
        MAX_PRICE_SAL,
        CURRENCY,
        PRICE,
        BARCODE,
        ISSUE_NUM
    }
}
