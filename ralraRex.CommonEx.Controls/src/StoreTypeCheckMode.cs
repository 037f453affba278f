using ralraRex.CommonEx.Controls;

namespace ralraRex.CommonEx
{
    /// <summary>
    /// Режимы проверки типа склада под именами, которыми их называют формы документов (см.
    /// StoreTypeCheck).
    /// </summary>
    public static class StoreTypeCheckMode
    {
        /// <summary>Склады по типу, допустимому для документа.</summary>
        public const int StoreType = StoreTypeCheck.Pharmacy;

        public const int NotStockRobot = StoreTypeCheck.NotStockRobot;
    }
}
