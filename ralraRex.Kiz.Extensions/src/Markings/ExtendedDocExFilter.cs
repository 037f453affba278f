/*
 * Adds sender and date checks on top of the number check of CommonDocExFilter; any failed check
 * makes TrySkip return true.
 */
using System;
using System.Globalization;

namespace ralraRex.Kiz.Extensions.Markings
{
    /// <summary>
    /// Отбор входящих документов по номеру схемы, отправителю и дате документа.
    /// </summary>
    public class ExtendedDocExFilter : CommonDocExFilter
    {
        readonly string _shipperId;
        readonly DateTime _docDate;

        public ExtendedDocExFilter(int documentType, string shipperId, DateTime docDate) : base(documentType)
        {
            _shipperId = shipperId;
            _docDate = docDate;
        }

        public override bool TrySkip(KizDocEx docEx)
        {
            if (base.TrySkip(docEx))
                return true;
            // A blank shipper filter accepts every sender; otherwise SubjectId must match exactly,
            // case-sensitive.
            if (!string.IsNullOrWhiteSpace(_shipperId) && docEx.SubjectId != _shipperId)
                return true;
            DateTime date;
            // The date skips a document only when DocDate parses as dd.MM.yyyy and differs from
            // the filter's local date; blank or unparseable dates pass. ToLocalTime treats an
            // Unspecified-kind _docDate as UTC, so near midnight its day can shift.
            return !string.IsNullOrWhiteSpace(docEx.DocDate)
                   && DateTime.TryParseExact(docEx.DocDate, "dd.MM.yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out date)
                   && date != _docDate.ToLocalTime().Date;
        }
    }
}
