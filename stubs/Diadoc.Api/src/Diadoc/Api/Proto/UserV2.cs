// Stand-in for the Diadoc SDK's UserV2: the signed-in user.
namespace Diadoc.Api.Proto
{
    public class UserV2
    {
        public FullName FullName { get; set; }
    }
}
