using System;

namespace ralraRex.Kiz.Extensions.Bases
{
    /// <summary>
    /// Показывать ли значение перечисления пользователю при выборе.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class DisplayVisibleAttribute : Attribute
    {
        public DisplayVisibleAttribute(bool visible)
        {
            Visible = visible;
        }

        public bool Visible { get; private set; }
    }
}
