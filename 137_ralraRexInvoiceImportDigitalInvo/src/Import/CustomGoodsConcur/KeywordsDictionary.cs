/*
 * Maps each keyword to the goods ids linked to it. A keyword's links are loaded through the
 * supplied delegate the first time the indexer reads it, and a null list means not loaded yet.
 * Keys keeps the keywords in order, and Update moves a replaced keyword to the end.
 */
using System.Collections.Generic;

namespace ralraRex.Invoice.Import.DigitalInvoicesImport.Import.CustomGoodsConcur
{
    public class KeywordsDictionary
    {
        private readonly LoadLinksDelegate _loadLinks;
        private readonly Dictionary<string, List<long>> _keywordsLinks;
        private readonly List<string> _keys;

        private readonly object _lockObj;

        /// <summary>
        /// Duplicate keywords make Dictionary.Add throw ArgumentException.
        /// </summary>
        public KeywordsDictionary(string[] keywords, LoadLinksDelegate loadLinks)
        {
            _lockObj = new object();
            _loadLinks = loadLinks;

            _keywordsLinks = new Dictionary<string, List<long>>();
            _keys = new List<string>(keywords);
            foreach (string keyword in keywords)
            {
                _keywordsLinks.Add(keyword, null);
            }
        }

        /// <summary>
        /// Replaces the whole link list; passing null makes the next read load it again.
        /// </summary>
        public void Update(string key, List<long> links)
        {
            if (_keywordsLinks.ContainsKey(key))
            {
                _keywordsLinks.Remove(key);
                _keys.Remove(key);
            }
            _keywordsLinks.Add(key, links);
            _keys.Add(key);
        }

        public List<string> Keys
        {
            get { return _keys; }
        }

        public int Count
        {
            get { return _keys.Count; }
        }

        /// <summary>
        /// The lock makes concurrent workers load each keyword once; an unknown key throws
        /// KeyNotFoundException.
        /// </summary>
        public IEnumerable<long> this[string key]
        {
            get
            {
                lock (_lockObj)
                {
                    if (_keywordsLinks[key] == null)
                    {
                        _keywordsLinks[key] = _loadLinks.Invoke(key);
                    }
                }

                return _keywordsLinks[key];
            }
        }
    }
}
