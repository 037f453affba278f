using System.Collections.Generic;

namespace ralraRex.Kiz.Extensions.Markings
{
    /// <summary>
    /// Позиция документа, которая помнит КИЗ партии-источника (например позиция перемещения:
    /// КИЗ партии, с которой товар списан).
    /// </summary>
    public interface IKizOrigin
    {
        /// <summary>КИЗ партии-источника.</summary>
        IList<KizItem> KizOrigin { get; }
    }
}
