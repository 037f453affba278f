using System;

namespace BindingToolKit
{
    /// <summary>
    /// Аргументы расширенного события смены позиции (IBindingExtendedEventsProvider.PositionChangedEx).
    /// </summary>
    public class PositionChangedEventArgs : EventArgs
    {
    }
}
