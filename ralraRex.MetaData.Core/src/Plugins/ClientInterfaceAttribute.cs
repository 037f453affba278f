using System;

namespace ralraRex.MetaData.Core.Plugins
{
    /// <summary>
    /// Отмечает действие или модуль плагина, которые работают только в клиенте (показывают
    /// формы), а не на сервере.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
    public class ClientInterfaceAttribute : Attribute
    {
    }
}
