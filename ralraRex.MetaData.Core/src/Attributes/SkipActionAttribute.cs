using System;

namespace ralraRex.MetaData.Core.Attributes
{
    /// <summary>
    /// Отмечает класс действия, который не предлагается при выборе типа в описании плагина
    /// (NetTypeForm): его вызывают другие действия, а не кнопка таблицы.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public class SkipActionAttribute : Attribute
    {
    }
}
