// Stand-in for the Diadoc SDK's MessagePatchToPost: signatures and titles to add to a message.
using System.Collections.Generic;

namespace Diadoc.Api.Proto.Events
{
    /// <summary>
    /// Only signatures and recipient titles; the SDK's patch also holds rejections and resolutions.
    /// </summary>
    public class MessagePatchToPost
    {
        public MessagePatchToPost()
        {
            Signatures = new List<DocumentSignature>();
            RecipientTitles = new List<RecipientTitleAttachment>();
        }

        public string BoxId { get; set; }

        public string MessageId { get; set; }

        public List<DocumentSignature> Signatures { get; private set; }

        public List<RecipientTitleAttachment> RecipientTitles { get; private set; }

        public void AddSignature(DocumentSignature signature)
        {
            Signatures.Add(signature);
        }

        public void AddRecipientTitle(RecipientTitleAttachment attachment)
        {
            RecipientTitles.Add(attachment);
        }
    }
}
