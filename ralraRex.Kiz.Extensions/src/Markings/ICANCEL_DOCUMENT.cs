using System;

namespace ralraRex.Kiz.Extensions.Markings
{
    /// <summary>
    /// Сохраняемые сведения о КИЗ отказа или отзыва (USP_KIZ_CANCEL_DOCUMENT_SAVE).
    /// </summary>
    public interface ICANCEL_DOCUMENT
    {
        Guid ID_DOCUMENT { get; }

        string GTIN_SGTIN { get; }

        string SSCC { get; }

        int STATE_OUTER { get; }

        int ERROR_OUTER { get; }

        string ERROR_OUTER_NOTE { get; }

        Guid DOCUMENT_OUT_ID { get; }
    }
}
