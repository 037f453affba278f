/*
 * Property names are the element names SqlSave sends. String values, EXPIRATION_DATE included, go
 * as given and are left out when null; the two Guids are always sent.
 */
using System;

namespace ralraRex.Kiz.Extensions.Markings
{
    /// <summary>
    /// Сохраняемые сведения о составе короба (USP_KIZ_PACKING_INFO_SAVE).
    /// </summary>
    public interface IPACKING_INFO
    {
        Guid ID_DOCUMENT { get; }

        Guid ID_DOCUMENT_ITEM { get; }

        string KIZ_PACK { get; }

        string KIZ_PACK_SGTIN { get; }

        string GTIN_SGTIN { get; }

        string SERIES_NUMBER { get; }

        string EXPIRATION_DATE { get; }
    }
}
