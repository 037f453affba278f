using System.ComponentModel;

namespace BindingToolKit
{
    /// <summary>
    /// Обработчик события добавления нового элемента (IBindingExtendedEventsProvider.AddingNew).
    /// </summary>
    public delegate void AddingNewHandler(object sender, AddingNewEventArgs e);
}
