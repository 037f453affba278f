/*
 * Wraps a QUERY whose COMMAND holds compressed XML with SQL_PRE, SQL, SQL_POST and PARAMETER
 * elements, and exposes those parts as editable strings and a list. The constructor checks the
 * signature, parses the parts only when it holds, and always calls SaveState. Every later
 * serialization rebuilds the command XML from the current parts through GetCommandText. That
 * method writes the XML back into the QUERY, compressed and signed, when it differs, so IsChanged
 * both detects edits and updates the wrapped query.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Security.Cryptography;
using ralraRex.QueryExecutor.BusinessObject;
using ralraRex.MetaData.Core;
using Ionic.Zip;

namespace ralraRex.QueryExecutor.BusinessObject
{
    public class QueryWrapper : QueryBase
    {
        private readonly QUERY _query;
        private string _sqlPost;
        private string _sqlPre;
        private string _sql;
        /// <summary>
        /// Last command XML text taken as current; edits are detected by comparing it with a
        /// freshly built document.
        /// </summary>
        private string _command;
        private readonly bool _correct;
        private readonly List<string> _parameters;

        public QueryWrapper(QUERY query)
        {
            if (query == null)
            {
                throw new ArgumentNullException("query");
            }
            _query = query;
            _parameters = new List<string>();

            // No command counts as correct. A failed check leaves every SQL part null and the
            // parameter list empty.
            _correct = query.COMMAND == null || query.COMMAND.Length == 0 || Check(query.COMMAND, query.SIGNED_HASH);
            if (query.COMMAND != null && query.COMMAND.Length > 0 && _correct)
            {
                var doc1 = new XmlDocument();
                doc1.LoadXml(Decompress(query.COMMAND));

                var rootGroups = doc1.SelectSingleNode("XML");

                // Each part is optional, and a missing element leaves its string null.
                var sqlPre = rootGroups.SelectSingleNode("SQL_PRE");
                if (sqlPre != null)
                {
                    _sqlPre = sqlPre.InnerText;
                }
                var sql = rootGroups.SelectSingleNode("SQL");
                if (sql != null)
                {
                    _sql = sql.InnerText;
                }
                var sqlPost = rootGroups.SelectSingleNode("SQL_POST");
                if (sqlPost != null)
                {
                    _sqlPost = sqlPost.InnerText;
                }
                // Parameters are kept in document order, and GetCommandText writes them back in
                // the same order.
                var ps = rootGroups.SelectNodes("PARAMETER");
                if (ps != null)
                {
                    foreach (XmlNode p in ps)
                    {
                        _parameters.Add(p.InnerText);
                    }
                }
            }

            // Runs even when the signature failed, so IsChanged works on every wrapper. The first
            // GetCommandText call happens here.
            SaveState();
        }

        protected override void ToXml(XmlNode root)
        {
            base.ToXml(root);
            _query.ToXml(root);
            // Building the command text may replace COMMAND and SIGNED_HASH on the wrapped query.
            // The rebuilt text also goes into the fingerprint, so SQL edits count as changes.
            Utils.AddNode(root, "QUERY_WRAPPER_COMMAND", GetCommandText());
        }

        private string GetCommandText()
        {
            var doc = new XmlDocument();

            var rootGroups = Utils.AddNode(doc, "XML");
            Utils.AddNode(rootGroups, "SQL_PRE", SqlPre);
            Utils.AddNode(rootGroups, "SQL", Sql);
            Utils.AddNode(rootGroups, "SQL_POST", SqlPost);
            foreach (var p in Parameters)
            {
                Utils.AddNode(rootGroups, "PARAMETER", p);
            }
            // The first call, from the constructor, keeps the text as loaded. The command is
            // rewritten and signed only when it is missing or the text was edited since, so an
            // unedited query keeps its bytes and one whose signature fails is not signed again.
            if (_command == null)
            {
                _command = doc.InnerXml;
            }
            if (_query.COMMAND == null || _query.COMMAND.Length == 0 || _command != doc.InnerXml)
            {
                _command = doc.InnerXml;
                _query.COMMAND = Compress(doc.InnerXml);
                // The signature covers the compressed bytes just stored, which are the bytes the
                // constructor checks on the next load.
                _query.SIGNED_HASH = Create(_query.COMMAND);
            }

            return doc.InnerXml;
        }

        // ReSharper disable InconsistentNaming
        public QUERY Query
        // ReSharper restore InconsistentNaming
        {
            get
            {
                return _query;
            }
        }

        public bool Correct
        {
            get
            {
                return _correct;
            }
        }

        /// <summary>
        /// The live list is returned, so adding or removing items changes the command rebuilt on
        /// the next serialization.
        /// </summary>
        public List<string> Parameters
        {
            get
            {
                return _parameters;
            }
        }

        public string SqlPost
        {
            get
            {
                return _sqlPost;
            }
            set
            {
                _sqlPost = value;
            }
        }

        public string SqlPre
        {
            get
            {
                return _sqlPre;
            }
            set
            {
                _sqlPre = value;
            }
        }

        public string Sql
        {
            get
            {
                return _sql;
            }
            set
            {
                _sql = value;
            }
        }
    }
}
