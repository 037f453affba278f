namespace ralraRex.StockRobot
{
    /// <summary>
    /// Номера заказчиков (RequesterNumber), под которыми программы отправляют заказы роботу.
    /// Клиент учёта выгружает документы под номером 902 (акты возврата, расходные накладные).
    /// </summary>
    public enum RobotDevice
    {
        /// <summary>Выгрузка по перемещению из клиента учёта.</summary>
        MovementManagement = 902
    }
}
