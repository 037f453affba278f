// Stand-in for the Diadoc SDK's Organization: an organization registered in Diadoc, with its boxes and
// departments.
using System.Collections.Generic;

namespace Diadoc.Api.Proto
{
    public class Organization
    {
        public Organization()
        {
            Boxes = new List<Box>();
            Departments = new List<Department>();
        }

        public string Inn { get; set; }

        public string ShortName { get; set; }

        public string FnsParticipantId { get; set; }

        public List<Box> Boxes { get; set; }

        public List<Department> Departments { get; set; }

        public override string ToString()
        {
            return ShortName + " (ИНН " + Inn + ")";
        }
    }
}
