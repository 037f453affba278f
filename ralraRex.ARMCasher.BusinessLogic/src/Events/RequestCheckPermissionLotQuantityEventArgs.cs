using System;

namespace ralraRex.ARMCasher.BusinessLogic.Events
{
    /// <summary>
    /// Запрос: нужна ли проверка права на изменение количества партии с ограничением. Подписчик
    /// выставляет Check; без подписчиков проверка не нужна.
    /// </summary>
    public class RequestCheckPermissionLotQuantityEventArgs : EventArgs
    {
        public bool Check { get; set; }
    }
}
