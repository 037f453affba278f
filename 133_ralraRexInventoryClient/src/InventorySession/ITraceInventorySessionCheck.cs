using System;
using System.Threading;

namespace ralraRex.Inventory.Client.InventorySession
{
    /// <summary>
    /// Трассировщик проверок INVENTORY_SESSION_CHECK: Checking выполняет тело проверки (форма
    /// трассировки - в своём потоке, пустой трассировщик - сразу), Write показывает состояние
    /// проверки, Info и Error - итог и ошибку.
    /// </summary>
    public interface ITraceInventorySessionCheck
    {
        void Write(INVENTORY_SESSION_CHECK check, Guid[] lotGuids);

        void Error(Exception exception);

        void Info(string message);

        void Checking(ThreadStart function);
    }
}
