using System.Collections.Generic;

namespace ralraRex.Kiz.Extensions.Markings
{
    /// <summary>
    /// Позиция, список КИЗ которой заменяется целиком.
    /// </summary>
    public interface IKizItems
    {
        IList<KizItem> KizItems { set; }
    }
}
