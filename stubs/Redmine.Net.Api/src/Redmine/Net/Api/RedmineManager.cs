// Stand-in for redmine-net-api's RedmineManager, the client of a Redmine server. No Redmine server can be
// reached from here: every call fails with a RedmineException, as with an unreachable server.
using System.Collections.Specialized;

namespace Redmine.Net.Api
{
    public class RedmineManager
    {
        private readonly string _host;

        public RedmineManager(string host, string apiKey)
        {
            _host = host;
        }

        public T GetObject<T>(string id, NameValueCollection parameters) where T : class, new()
        {
            throw Unreachable();
        }

        public T CreateObject<T>(T obj) where T : class, new()
        {
            throw Unreachable();
        }

        public void UpdateObject<T>(string id, T obj) where T : class, new()
        {
            throw Unreachable();
        }

        private RedmineException Unreachable()
        {
            return new RedmineException("Сервер Redmine недоступен: " + _host);
        }
    }
}
