/*
 * Derives a document's signer text from its attachments: deleted or null attachments are skipped,
 * each signature whose certificate has a non-blank full name contributes that name, repeated names
 * are kept once, and the names are joined with a comma and space.
 */
namespace ralraRex.EDM.Sbis.Mappings
{
    using System;
    using System.Linq;

    using AutoMapper;

    using Common.Models;

    /// <summary>
    /// Подписанты документа СБИС для <see cref="DocumentEntity.Signer"/>.
    /// </summary>
    public partial class DocumentEntityMap
    {
        /// <summary>
        /// Подписант - владельцы сертификатов подписей действующих вложений через запятую, без
        /// повторов; null, если документ не подписан.
        /// </summary>
        private readonly Action<IMemberConfigurationExpression<Sbis.Models.Document, DocumentEntity, string>> s =
            opt => opt.MapFrom((src, dest) =>
            {
                if (src.AttachmentList == null || src.AttachmentList.List == null)
                {
                    return null;
                }

                var signers = src.AttachmentList.List
                    .Where(a => a != null && !a.Deleted && a.SignatureList != null && a.SignatureList.List != null)
                    .SelectMany(a => a.SignatureList.List)
                    .Where(signature => signature != null && signature.Certificate != null && !string.IsNullOrWhiteSpace(signature.Certificate.FullName))
                    .Select(signature => signature.Certificate.FullName)
                    .Distinct()
                    .ToList();

                // An empty list gives null, not an empty string, so a document whose attachments
                // are all deleted or unsigned reads the same as one with no attachments.
                return signers.Any() ? string.Join(", ", signers) : null;
            });
    }
}
