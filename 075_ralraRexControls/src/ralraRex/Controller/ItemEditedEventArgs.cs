using System;

namespace ralraRex.Controller
{
    /// <summary>
    /// Аргументы события изменения элемента коллекции (ItemEditedEventHandler).
    /// </summary>
    public class ItemEditedEventArgs : EventArgs
    {
    }
}
