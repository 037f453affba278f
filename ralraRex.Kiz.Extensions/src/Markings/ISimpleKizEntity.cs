using System;
using System.Collections.Generic;

namespace ralraRex.Kiz.Extensions.Markings
{
    /// <summary>
    /// Позиция документа, к которой сканируются КИЗ.
    /// </summary>
    public interface ISimpleKizEntity
    {
        Guid ID_DOCUMENT_ITEM { get; set; }

        decimal QUANTITY { get; set; }

        bool IS_KIZ { get; set; }

        IList<KizItem> Kiz { get; }
    }
}
