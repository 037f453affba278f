using System;
using ralraRex.Kiz.Extensions.Bases;

namespace ralraRex.Kiz.Extensions.Commands
{
    /// <summary>
    /// Тип команды или параметра не найден.
    /// </summary>
    [Serializable]
    public class TypeNotFoundException : GTINException
    {
        public TypeNotFoundException(string typeName)
            : base(string.Format("Не найден тип \"{0}\"", typeName))
        {
        }
    }
}
