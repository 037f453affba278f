using System.ComponentModel;
using ralraRex.Common;

namespace ralraRex.ARMCasher.BusinessObjects
{
    /// <summary>
    /// Вид продажи позиции; в БД хранится код (CHEQUE_ITEM.SALE_KIND).
    /// </summary>
    public enum SaleKind
    {
        [Description("Продажа")]
        [EnumDbStoreValue("O")]
        Ordinary = 0,

        /// <summary>Продажа товара с рейтингом (баллами за единицу).</summary>
        [Description("Продажа с рейтингом")]
        [EnumDbStoreValue("R")]
        Rating = 1
    }
}
