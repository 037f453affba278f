using System;

namespace ralraRex.Kiz.Extensions.Markings
{
    /// <summary>
    /// Сохраняемые сведения о документе отказа или отзыва (USP_KIZ_CANCEL_DOCUMENT_HEADER_SAVE).
    /// </summary>
    public interface ICANCEL_DOCUMENT_HEADER
    {
        Guid ID_DOCUMENT { get; }

        int DOCUMENT_TYPE { get; }

        Guid DOCUMENT_OUT_ID { get; }

        string SUBJECT_ID { get; }

        string SHIPPER_ID { get; }

        string RECEIVER_ID { get; }

        string CANCEL_REASON { get; }

        DateTime OPERATION_DATE { get; }
    }
}
