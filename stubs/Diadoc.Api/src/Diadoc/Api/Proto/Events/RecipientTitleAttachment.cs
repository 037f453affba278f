// Stand-in for the Diadoc SDK's RecipientTitleAttachment: the signed recipient's title of a formalized
// document.
namespace Diadoc.Api.Proto.Events
{
    public class RecipientTitleAttachment
    {
        public string ParentEntityId { get; set; }

        public SignedContent SignedContent { get; set; }
    }
}
