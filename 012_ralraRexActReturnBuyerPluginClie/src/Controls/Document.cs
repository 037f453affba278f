/*
 * Document is a value type that pairs a document-type id with a document id inside one
 * KeyValuePair. DocumentChangedEventArgs carries one such value, which is fixed when the event is
 * raised.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;

namespace ralraRex.ActReturnBuyerPlugin.Client.Controls {
    public struct Document {
        public Document(Int64 idDocumentType, Int64 idDocument) {
            _document = new KeyValuePair<long, long>(idDocumentType, idDocument);
        }

        /// <summary>
        /// Both ids are zero here, the same values a default(Document) holds, so comparing with
        /// this field cannot tell the two apart.
        /// </summary>
        public static readonly Document UNDEFINED_DOCUMENT = new Document(0, 0);

        #region Private data.

        private KeyValuePair<Int64, Int64> _document;

        #endregion

        #region Public interface.

        public Int64 IdDocumentType {
            get { return _document.Key; }
            // KeyValuePair's Key and Value are read-only, so each setter builds a new pair and
            // copies the other half from the current value.
            set { _document = new KeyValuePair<Int64, Int64>(value, IdDocument); }
        }

        public Int64 IdDocument {
            get { return _document.Value; }
            set { _document = new KeyValuePair<Int64, Int64>(IdDocumentType, value); }
        }

        #endregion
    }

    public class DocumentChangedEventArgs : System.EventArgs {
        #region .ctor
        public DocumentChangedEventArgs(Document document) {
            this.Document = document;
        }
        #endregion

        #region Properties
        public Document Document {
            get {
                return _document; 
            }
            private set {
                _document = value; 
            }
        }
        #endregion

        #region Members
        private Document _document;
        #endregion
    }
}
