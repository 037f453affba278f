
/*
 * Holds one failed order's global id and its error text, both read-only after construction; the
 * loader keeps a list of these for its report.
 */
using System.Data.SqlClient;
using System.Windows.Forms;

using ralraRex.MetaData.Core;

namespace ralraRex.UpdateServer.Tasks.LoadInternetOrderTask {
    class XmlLoadErrorList {
        public readonly string IdInternetOrderGlobal;
        public readonly string Text;

        public XmlLoadErrorList(string aIdInternetOrderGlobal, string aText) {
            this.IdInternetOrderGlobal = aIdInternetOrderGlobal;
            this.Text = aText;
        }
    }
}
