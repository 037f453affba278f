/*
 * Wraps a QUERY_LOG so that its signed, compressed RESULT bytes can be used as a DataSet. The
 * constructor verifies the signature and, only when it holds, decompresses the XML into Result; by
 * default it then records a change fingerprint. Whenever state is serialized through SaveState or
 * IsChanged, ToXml writes Result's XML back into RESULT and re-signs it if the text differs. It
 * then writes the log fields.
 */
using System;
using System.Xml;
using System.IO;
using System.Data;
using ralraRex.MetaData.Core;

namespace ralraRex.QueryExecutor.BusinessObject
{
    public class QueryLogWrapper : QueryBase
    {
        private readonly QUERY_LOG _queryLog;

        public QueryLogWrapper(QUERY_LOG queryLog, bool needSave = true)
        {
            if (queryLog == null)
            {
                throw new ArgumentNullException("queryLog");
            }
            _queryLog = queryLog;
            _result = new DataSet();
            // Correct stays true when there is no result. A failed signature check leaves Result
            // as an empty DataSet and blocks any later re-signing.
            _correct = _queryLog.RESULT == null || _queryLog.RESULT.Length == 0 || Check(_queryLog.RESULT, _queryLog.SIGNED_HASH);
            if (_queryLog.RESULT != null && _queryLog.RESULT.Length > 0 && _correct)
            {
                var str = Decompress(_queryLog.RESULT);
                using (var reader = new StringReader(str))
                {
                    _result.ReadXml(reader);
                }
            }
            // Passing needSave false skips the baseline, so IsChanged throws until SaveState is
            // called.
            if (needSave)
            {
                SaveState();
            }
        }

        protected override void ToXml(XmlNode root)
        {
            base.ToXml(root);
            // If a caller sets Result to null, nothing is written, not even the log fields.
            if (Result == null)
            {
                return;
            }
            var str = Result.GetXml();
            // Rewrites only when the stored bytes are missing or decompress to different text, so
            // an unchanged result keeps its bytes and signature. A record that failed its check is
            // never re-signed.
            if (_correct && (_queryLog.RESULT == null || _queryLog.RESULT.Length == 0 || Decompress(_queryLog.RESULT) != str))
            {
                _queryLog.RESULT = Compress(str);
                _queryLog.SIGNED_HASH = Create(_queryLog.RESULT);
            }
            _queryLog.ToXml(root);
        }

        // ReSharper disable InconsistentNaming
        public QUERY_LOG QueryLog
        // ReSharper restore InconsistentNaming
        {
            get
            {
                return _queryLog;
            }
        }

        public bool Correct
        {
            get
            {
                return _correct;
            }
        }

        private bool _correct = true;

        // ReSharper disable ConvertToAutoProperty
        public DataSet Result
        // ReSharper restore ConvertToAutoProperty
        {
            get
            {
                return _result;
            }
            set
            {
                _result = value;
            }
        }
        private DataSet _result;
    }
}
