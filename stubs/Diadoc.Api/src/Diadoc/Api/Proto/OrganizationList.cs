// Stand-in for the Diadoc SDK's OrganizationList: the organizations of the signed-in user.
using System.Collections.Generic;

namespace Diadoc.Api.Proto
{
    public class OrganizationList
    {
        public OrganizationList()
        {
            Organizations = new List<Organization>();
        }

        public List<Organization> Organizations { get; set; }
    }
}
