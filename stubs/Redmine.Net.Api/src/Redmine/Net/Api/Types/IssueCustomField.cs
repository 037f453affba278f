// Stand-in for redmine-net-api's IssueCustomField: a custom field of an issue and its values.
using System.Collections.Generic;

namespace Redmine.Net.Api.Types
{
    public class IssueCustomField
    {
        public int Id { get; set; }

        public IList<CustomFieldValue> Values { get; set; }
    }
}
