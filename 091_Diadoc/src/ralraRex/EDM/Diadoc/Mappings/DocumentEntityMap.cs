/*
 * An AutoMapper profile that builds a DocumentEntity from a DocumentList. Id, date, number and
 * status come from the first document in the list, and the status becomes text through
 * DocumentStatusConverter. Both sums come from the first XmlTorg12 document's metadata, or from
 * the first Invoice document's metadata if that is missing. Comment and Signer are left unmapped.
 * ReverseMap also registers the opposite direction.
 */
using AutoMapper;
using Diadoc.Api.Proto.Documents;
using ralraRex.EDM.Common.Models;
using ralraRex.EDM.Diadoc.Models;
using System;
using System.Globalization;
using System.Linq;
using ComDocumentType = Diadoc.Api.Com.DocumentType;

namespace ralraRex.EDM.Diadoc.Mappings
{
	public class DocumentEntityMap : Profile
	{
		public DocumentEntityMap()
		{
			CreateMap<DocumentList, DocumentEntity>()
				.ForMember((DocumentEntity d) => d.ExternalId, opt =>
				{
					// Every per-document member reads Documents[0], so the list must hold at least
					// one document or the mapping fails.
					opt.MapFrom((DocumentList src) => src.Documents[0].MessageId);
				})
				.ForMember((DocumentEntity d) => d.Date, opt =>
				{
					// A missing or unparsable date becomes DateTime.MinValue instead of failing
					// the map; TryParse here uses the current culture.
					opt.MapFrom((DocumentList src, DocumentEntity dest) => DateTime.TryParse(src.Documents[0].DocumentDate, out DateTime result) ? result : DateTime.MinValue);
				})
				.ForMember((DocumentEntity d) => d.Number, opt =>
				{
					opt.MapFrom((DocumentList src) => src.Documents[0].DocumentNumber);
				})
				.ForMember((DocumentEntity d) => d.Status, opt =>
				{
					opt.MapFrom((DocumentList src, DocumentEntity dest) => new DocumentStatusConverter().ConvertToDocumentStatus(src.Documents[0].SenderSignatureStatus));
				})
				.ForMember((DocumentEntity d) => d.Comment, opt =>
				{
					opt.Ignore();
				})
				.ForMember((DocumentEntity d) => d.Signer, opt =>
				{
					opt.Ignore();
				})
				.ForMember((DocumentEntity d) => d.SupplierSumWithVat, opt =>
				{
					opt.MapFrom((DocumentList src, DocumentEntity dest) =>
					{
						// The Invoice total is read only when the first XmlTorg12 total is null,
						// so an XmlTorg12 document wins even if an invoice comes first.
						string totalText = (from document in src.Documents
							where document.Type == ComDocumentType.XmlTorg12
							select document into xmlTorg12
							select xmlTorg12.XmlTorg12Metadata.Total).FirstOrDefault() ?? (from document in src.Documents
							where document.Type == ComDocumentType.Invoice
							select document into invoice
							select invoice.InvoiceMetadata.Total).FirstOrDefault();
						// "1,234.50" parses to 1234.50 because NumberStyles.Any allows thousands
						// separators; null or unparsable text gives 0.
						return decimal.TryParse(totalText, NumberStyles.Any, CultureInfo.InvariantCulture, out decimal result) ? result : 0.0m;
					});
				})
				.ForMember((DocumentEntity d) => d.SupplierSumVat, opt =>
				{
					opt.MapFrom((DocumentList src, DocumentEntity dest) =>
					{
						string vatText = (from document in src.Documents
							where document.Type == ComDocumentType.XmlTorg12
							select document into xmlTorg12
							select xmlTorg12.XmlTorg12Metadata.Vat).FirstOrDefault() ?? (from document in src.Documents
							where document.Type == ComDocumentType.Invoice
							select document into invoice
							select invoice.InvoiceMetadata.Vat).FirstOrDefault();
						// The VAT uses the same XmlTorg12-then-Invoice fallback and the same
						// parsing as the total.
						return decimal.TryParse(vatText, NumberStyles.Any, CultureInfo.InvariantCulture, out decimal result) ? result : 0.0m;
					});
				})
				.ReverseMap();
		}
	}
}
