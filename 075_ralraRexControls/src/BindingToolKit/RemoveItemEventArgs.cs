using System;

namespace BindingToolKit
{
    /// <summary>
    /// Аргументы события удаления элемента списка (RemoveItemEventHandler).
    /// </summary>
    public class RemoveItemEventArgs : EventArgs
    {
    }
}
