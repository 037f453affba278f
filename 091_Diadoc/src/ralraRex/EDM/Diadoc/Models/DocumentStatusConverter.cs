/*
 * Translates a SenderSignatureStatus value into a fixed Russian-language description, which the
 * entity mapping stores as the document status.
 */
using Diadoc.Api.Proto.Documents;
using System;

namespace ralraRex.EDM.Diadoc.Models
{
    internal class DocumentStatusConverter
    {
        public string ConvertToDocumentStatus(SenderSignatureStatus status)
        {
            switch (status)
            {
                case SenderSignatureStatus.UnknownSenderSignatureStatus:
                    return "Неизвестно";
                case SenderSignatureStatus.WaitingForSenderSignature:
                    return "Ожидается подпись отправителя";
                case SenderSignatureStatus.SenderSignatureUnchecked:
                    return "Подпись отправителя еще не проверена";
                case SenderSignatureStatus.SenderSignatureCheckedAndValid:
                    return "Подпись отправителя проверена и валидна";
                case SenderSignatureStatus.SenderSignatureCheckedAndInvalid:
                    return "Подпись отправителя проверена и невалидна";
            }
            // A value outside the five named cases, such as an undefined number cast to the enum,
            // throws instead of getting a default text.
            throw new ArgumentOutOfRangeException("status");
        }
    }
}
