using System;

namespace ralraRex.Kiz.Extensions.Markings
{
    /// <summary>
    /// Позиция документа с маркированным товаром: партия и доли упаковки в дополнение к списку КИЗ.
    /// </summary>
    public interface IKizEntity : ISimpleKizEntity
    {
        int KIZ_NUMERATOR { get; }

        int KIZ_DENOMINATOR { get; }

        Guid ID_LOT_GLOBAL { get; }
    }
}
