using System;

namespace ralraRex.Kiz.Extensions.Bases
{
    /// <summary>
    /// Порядковый номер значения перечисления в списке выбора.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class DisplayIndexAttribute : Attribute
    {
        public DisplayIndexAttribute(int index)
        {
            Index = index;
        }

        public int Index { get; private set; }
    }
}
