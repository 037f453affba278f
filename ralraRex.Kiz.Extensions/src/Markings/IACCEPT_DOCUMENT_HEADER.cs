/*
 * SqlSave derives USP_KIZ_ACCEPT_DOCUMENT_HEADER_SAVE from this name. OPERATION_DATE is a
 * DateTime, so it is always written, even when unset.
 */
using System;

namespace ralraRex.Kiz.Extensions.Markings
{
    /// <summary>
    /// Сохраняемые сведения о документе после шага обмена (USP_KIZ_ACCEPT_DOCUMENT_HEADER_SAVE).
    /// </summary>
    public interface IACCEPT_DOCUMENT_HEADER
    {
        Guid ID_DOCUMENT { get; }

        int DOCUMENT_TYPE { get; }

        int KIZ_OPERATION { get; }

        Guid REQUEST_ID { get; }

        Guid DOCUMENT_OUT_ID { get; }

        string OPERATION_ID { get; }

        DateTime OPERATION_DATE { get; }

        int ERROR_OUTER { get; }

        string ERROR_OUTER_NOTE { get; }
    }
}
