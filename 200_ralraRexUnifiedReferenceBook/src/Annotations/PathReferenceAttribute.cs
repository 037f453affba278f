using System;

namespace ralraRex.UnifiedReferenceBook.Annotations
{
    /// <summary>
    /// Помечает параметр как путь к файлу или папке (основа атрибутов представлений).
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    public class PathReferenceAttribute : Attribute { }
}
