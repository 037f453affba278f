// Stand-in for redmine-net-api's Issue: a Redmine issue.
using System.Collections.Generic;

namespace Redmine.Net.Api.Types
{
    public class Issue
    {
        public int Id { get; set; }

        public string Subject { get; set; }

        public string Description { get; set; }

        public IdentifiableName Project { get; set; }

        public IdentifiableName Tracker { get; set; }

        public IdentifiableName Status { get; set; }

        public IdentifiableName Priority { get; set; }

        public IList<IssueCustomField> CustomFields { get; set; }
    }
}
