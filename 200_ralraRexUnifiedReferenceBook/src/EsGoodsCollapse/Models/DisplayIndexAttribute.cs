using System;

namespace ralraRex.UnifiedReferenceBook.EsGoodsCollapse.Models
{
    /// <summary>
    /// Порядок атрибута реестра (поля перечисления EsAttributes) в списке; без него порядком служит
    /// значение поля (EsAttribute).
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class DisplayIndexAttribute : Attribute
    {
        public DisplayIndexAttribute(int displayIndex)
        {
            DisplayIndex = displayIndex;
        }

        public int DisplayIndex { get; private set; }
    }
}
