using System;

namespace ralraRex.UnifiedReferenceBook.Annotations
{
    /// <summary>
    /// Помечает параметр, свойство или возвращаемое значение, которое не может быть null.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Parameter | AttributeTargets.Property |
                    AttributeTargets.Delegate | AttributeTargets.Field)]
    public sealed class NotNullAttribute : Attribute { }
}
