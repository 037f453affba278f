// Stand-in for redmine-net-api's IdentifiableName: a reference to a Redmine object by id.
namespace Redmine.Net.Api.Types
{
    public class IdentifiableName
    {
        public int Id { get; set; }
    }
}
