/*
 * Exception of type GTINException whose message quotes both type names, stating that the first is
 * not a subtype of the second.
 */
using System;
using ralraRex.Kiz.Extensions.Bases;

namespace ralraRex.Kiz.Extensions.Commands
{
    /// <summary>
    /// Тип не является подтипом требуемого.
    /// </summary>
    [Serializable]
    public class TypeNotSubtypeException : GTINException
    {
        public TypeNotSubtypeException(string typeName, string baseTypeName)
            : base(string.Format("Тип \"{0}\" не является подтипом \"{1}\"", typeName, baseTypeName))
        {
        }
    }
}
