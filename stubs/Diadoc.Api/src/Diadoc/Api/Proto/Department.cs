// Stand-in for the Diadoc SDK's Department: a department of an organization.
namespace Diadoc.Api.Proto
{
    public class Department
    {
        public string DepartmentId { get; set; }

        public string Kpp { get; set; }

        public string Name { get; set; }
    }
}
