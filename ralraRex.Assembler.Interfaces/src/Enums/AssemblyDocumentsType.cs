namespace ralraRex.Assembler.Interfaces.Enums
{
    /// <summary>
    /// Вид собираемого документа: ID_TABLE его таблицы (ASSEMBLY.ID_TABLE, колонка IdTable журнала
    /// сборки). 59 — заказ интернет-магазина (его проверяет валидатор сборки заказа).
    /// Пары имён — один и тот же вид документа под именами, которыми его зовут сборка и данные.
    /// </summary>
    public enum AssemblyDocumentsType
    {
        InterfirmMoving = 37,
        InternalFirmsDocument = InterfirmMoving,
        EshopOrder = 59,
        EShop = EshopOrder,
        SupplierReturn = 5,
        Kiz2Documents = 204,
    }
}
