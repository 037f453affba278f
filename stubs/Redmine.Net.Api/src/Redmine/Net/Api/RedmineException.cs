// Stand-in for redmine-net-api's RedmineException: a failed call to the Redmine server.
using System;

namespace Redmine.Net.Api
{
    public class RedmineException : Exception
    {
        public RedmineException(string message)
            : base(message)
        {
        }
    }
}
