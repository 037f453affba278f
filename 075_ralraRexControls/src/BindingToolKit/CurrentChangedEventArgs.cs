using System;

namespace BindingToolKit
{
    /// <summary>
    /// Аргументы расширенного события смены текущего элемента (IBindingExtendedEventsProvider.CurrentChangedEx).
    /// </summary>
    public class CurrentChangedEventArgs : EventArgs
    {
    }

    public delegate void CurrentChangedEventHandler(object sender, CurrentChangedEventArgs e);
}
