namespace ralraRex.CommonEx.Controls
{
    /// <summary>
    /// Режимы проверки типа склада при выборе (StoreContractor.StoreTypeCheckMode): какие склады
    /// справочник предлагает документу.
    /// </summary>
    public static class StoreTypeCheck
    {
        /// <summary>Все склады.</summary>
        public const int ShowAll = 0;

        /// <summary>Основные склады аптек - склад-отправитель документа.</summary>
        public const int Pharmacy = 1;

        /// <summary>Склад-получатель документа.</summary>
        public const int Recipient = 2;

        /// <summary>Транзитный склад отправителя.</summary>
        public const int TransitSender = 4;

        /// <summary>Транзитный склад получателя.</summary>
        public const int TransitRecipient = 8;

        /// <summary>Склады, кроме складов робота.</summary>
        public const int NotStockRobot = 16;
    }
}
