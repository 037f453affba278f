using System;
using ralraRex.ARMCasher.BusinessLogic.Events;

namespace ralraRex.ARMBusinessLogic.Interfaces
{
    /// <summary>
    /// Устройство, сообщающее о ходе долгой операции: окно ожидания кассира показывает текущее
    /// сообщение (ProcessMessage), постоянную подсказку (ProcessStaticMessage) и сообщение о
    /// получении QR-кода оплаты (GetQRMessage).
    /// </summary>
    public interface IBusyMessage
    {
        event EventHandler<MessageEventArgs> ProcessMessage;

        event EventHandler<MessageEventArgs> ProcessStaticMessage;

        event EventHandler<MessageEventArgs> GetQRMessage;
    }
}
