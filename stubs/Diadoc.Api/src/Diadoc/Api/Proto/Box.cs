// Stand-in for the Diadoc SDK's Box: a mailbox of an organization.
namespace Diadoc.Api.Proto
{
    public class Box
    {
        public string BoxId { get; set; }
    }
}
