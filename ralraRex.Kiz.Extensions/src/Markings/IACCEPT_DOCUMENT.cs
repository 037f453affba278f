/*
 * SqlSave derives USP_KIZ_ACCEPT_DOCUMENT_SAVE from this name and turns each property name into an
 * element name, so renaming a property renames its element; Guid and int values are always sent.
 */
using System;

namespace ralraRex.Kiz.Extensions.Markings
{
    /// <summary>
    /// Сохраняемые сведения о КИЗ после шага обмена (USP_KIZ_ACCEPT_DOCUMENT_SAVE).
    /// </summary>
    public interface IACCEPT_DOCUMENT
    {
        Guid ID_KIZ_ITEM_GLOBAL { get; }

        Guid ID_KIZ_GLOBAL { get; }

        Guid ID_DOCUMENT { get; }

        Guid ID_DOCUMENT_ITEM { get; }

        string GTIN_SGTIN { get; }

        string SSCC { get; }

        int STATE_OUTER { get; }

        int ERROR_OUTER { get; }

        string ERROR_OUTER_NOTE { get; }

        Guid DOCUMENT_OUT_ID { get; }

        Guid REQUEST_ID { get; }
    }
}
