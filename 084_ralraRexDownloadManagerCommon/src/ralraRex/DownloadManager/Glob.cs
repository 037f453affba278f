using System.Text;
using System.Text.RegularExpressions;

namespace ralraRex.DownloadManager
{
    /// <summary>
    /// A file mask: '*' stands for any run of characters, '?' for one character, anything else for
    /// itself. The whole name must match.
    /// </summary>
    public class Glob
    {
        private readonly Regex _regex;

        public Glob(string mask, bool caseSensitive)
        {
            var pattern = new StringBuilder("^");
            foreach (var c in mask)
            {
                if (c == '*') pattern.Append(".*");
                else if (c == '?') pattern.Append('.');
                else pattern.Append(Regex.Escape(c.ToString()));
            }
            pattern.Append('$');
            _regex = new Regex(pattern.ToString(), caseSensitive ? RegexOptions.None : RegexOptions.IgnoreCase);
        }

        public bool IsMatch(string name)
        {
            return _regex.IsMatch(name);
        }
    }
}
