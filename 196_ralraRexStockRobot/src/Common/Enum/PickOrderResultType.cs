namespace ralraRex.StockRobot.Common.Enum
{
    /// <seealso>
    ///    <cref>PickOrderResultType</cref>
    /// </seealso>
    public enum PickOrderResultType
    {
        /// <summary>
        /// Values follow declaration order starting at 0, so persisted codes depend on this order.
        /// </summary>
        NotConnected, // Подключение не установлено
        OK, // Все заказанное из заказа выдано
        Canceled, // Выдача товаров отменена, все порции из очереди удалены
        QueueFull, // Очередь выдач для выдачи товаров из очереди переполнена
        Timeout, // Превышено время ожидания ответа на выдачу товаров
        NoTray, // В хранилище нет товаров для выдачи
        NoPicked, //Выдачи товаров совсем не было
        /// <summary>
        /// Not terminal: the pick is still running and picked quantities may grow.
        /// </summary>
        Pending,  //Выдача еще идет, товары не доданы
        Partial, //Выдача была, но она не полная
        Exception, // Ошибка обращения к РС
        HaveNoFreeCellsForPickedItems, // Нет свободных ячеек, чтобы принять обратно выданные товары
        ItemsIgnored, // Пользователь продолжил без выдачи товаров из РС

        // Синонимы, которыми результат называют функторы выгрузки документов.
        Complete = OK,
        Completed = OK,
        Success = OK,
        Cancel = Canceled,
        Aborted = Canceled
    }
}
