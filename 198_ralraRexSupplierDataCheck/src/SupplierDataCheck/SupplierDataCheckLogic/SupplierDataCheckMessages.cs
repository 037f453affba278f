/*
 * Holds the detailed and summary messages a check writes, both starting as empty strings, and
 * records in Changed whether either one was ever assigned.
 */
namespace ralraRex.SupplierDataCheck.SupplierDataCheck.SupplierDataCheckLogic {
    internal class SupplierDataCheckMessages {
        private string _message;
        private string _summaryMessage;

        public SupplierDataCheckMessages() {
            _message = string.Empty;
            _summaryMessage = string.Empty;
            this.Changed = false; ;
        }

        public string Message {
            get { return _message; }
            // Any assignment sets Changed, even of an empty string or of the value already held.
            set {
                _message = value;
                Changed = true;
            }
        }

        public string SummaryMessage {
            get { return _summaryMessage; }
            set {
                _summaryMessage = value;
                Changed = true;
            }
        }

        public bool Changed { get; private set; }
    }
}
