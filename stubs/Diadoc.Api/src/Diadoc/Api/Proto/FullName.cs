// Stand-in for the Diadoc SDK's FullName: a person's name.
namespace Diadoc.Api.Proto
{
    public class FullName
    {
        public string LastName { get; set; }

        public string FirstName { get; set; }

        public string MiddleName { get; set; }
    }
}
