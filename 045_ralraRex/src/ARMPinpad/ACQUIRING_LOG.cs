/*
 * Holds one acquiring log record as plain settable properties and writes it into an XML node for
 * storage. ACQUIRING_LOG_BL.Save passes the node built here to a stored procedure, and
 * ACQUIRING_LOG_BL.Load rebuilds the object from a result row. The pinpad type is fixed at
 * construction and has no setter, so a record cannot change type after it is created. Zero amounts
 * and empty reply text fields are left out of the XML, while every other field is always written.
 */
using System;
using System.Xml;

using ralraRex.MetaData.Core.MetaGe;
using ralraRex.MetaData.Core;

namespace ralraRex.ARMPinpad
{
    public class ACQUIRING_LOG : ITableEditorItem
    {
        private long id_acquiring;
        private int state;
        private DateTime query_date;
        private int ttype;
        private decimal amount;
        private decimal cheque_sum;
        private string kkm_serial_number;
        private int kkm_cheque_number;
        private DateTime reply_date;
        private string rcode;
        private string amessage;
        private string ctype;
        private string authcode;
        private string cardid;
        private bool cheque_exists;
        private string user_login;
        private Guid id_cheque_global;
        private PinpadType acq_type;

        /// <summary>
        /// The only constructor requires the pinpad type because ACQ_TYPE is read-only; this is
        /// also why Load reads that column before creating the object.
        /// </summary>
        public ACQUIRING_LOG(PinpadType acqType)
        {
            acq_type = acqType;
        }

        public void ToXml(XmlNode root)
        {
            Utils.AddNode(root, "ID_ACQUIRING", ID_ACQUIRING);
            // STATE and TTYPE are widened to long, as are KKM_CHEQUE_NUMBER and ACQ_TYPE below, so
            // every integer field reaches AddNode as a long.
            Utils.AddNode(root, "STATE", (long)STATE);
            Utils.AddNode(root, "QUERY_DATE", QUERY_DATE);
            Utils.AddNode(root, "TTYPE", (long)TTYPE);

            // A zero amount is omitted, so zero and absent look the same in the XML; Load also
            // maps a NULL AMOUNT or CHEQUE_SUM to 0, so that record saved again has no such nodes.
            if (AMOUNT != 0)
            {
                Utils.AddNode(root, "AMOUNT", AMOUNT);
            }

            if (CHEQUE_SUM != 0)
            {
                Utils.AddNode(root, "CHEQUE_SUM", CHEQUE_SUM);
            }

            // Serial number, cheque number, reply date, login and cheque id are written
            // unconditionally, including REPLY_DATE still holding DateTime.MinValue when Load
            // found it NULL or it was never set.
            Utils.AddNode(root, "KKM_SERIAL_NUMBER", KKM_SERIAL_NUMBER);
            Utils.AddNode(root, "KKM_CHEQUE_NUMBER", (long)KKM_CHEQUE_NUMBER);
            Utils.AddNode(root, "REPLY_DATE", REPLY_DATE);

            // Each reply text field is added only when it is neither null nor empty; Load turns
            // NULL text columns into null, which this check skips.
            if (!String.IsNullOrEmpty(RCODE))
            {
                Utils.AddNode(root, "RCODE", RCODE);
            }

            if (!String.IsNullOrEmpty(AMESSAGE))
            {
                Utils.AddNode(root, "AMESSAGE", AMESSAGE);
            }

            if (!String.IsNullOrEmpty(CTYPE))
            {
                Utils.AddNode(root, "CTYPE", CTYPE);
            }

            if (!String.IsNullOrEmpty(AUTHCODE))
            {
                Utils.AddNode(root, "AUTHCODE", AUTHCODE);
            }

            if (!String.IsNullOrEmpty(CARDID))
            {
                Utils.AddNode(root, "CARDID", CARDID);
            }

            Utils.AddNode(root, "CHEQUE_EXISTS", CHEQUE_EXISTS);
            Utils.AddNode(root, "USER_LOGIN", USER_LOGIN);
            Utils.AddNode(root, "ID_CHEQUE_GLOBAL", ID_CHEQUE_GLOBAL);
            // The enum goes through int before long, so the stored value is its underlying
            // integer, the same one Load casts back from GetInt32.
            Utils.AddNode(root, "ACQ_TYPE", (long)(int)ACQ_TYPE);
        }

        public long ID_ACQUIRING
        {
            get { return id_acquiring; }
            set { id_acquiring = value; }
        }

        public int STATE
        {
            get { return state; }
            set { state = value; }
        }

        public DateTime QUERY_DATE
        {
            get { return query_date; }
            set { query_date = value; }
        }

        public int TTYPE
        {
            get { return ttype; }
            set { ttype = value; }
        }

        public decimal AMOUNT
        {
            get { return amount; }
            set { amount = value; }
        }

        public decimal CHEQUE_SUM
        {
            get { return cheque_sum; }
            set { cheque_sum = value; }
        }

        public string KKM_SERIAL_NUMBER
        {
            set { kkm_serial_number = value; }
            get { return kkm_serial_number; }
        }

        public int KKM_CHEQUE_NUMBER
        {
            get { return kkm_cheque_number; }
            set { kkm_cheque_number = value; }
        }

        public DateTime REPLY_DATE
        {
            get { return reply_date; }
            set { reply_date = value; }
        }

        public string RCODE
        {
            get { return rcode; }
            set { rcode = value; }
        }

        public string AMESSAGE
        {
            get { return amessage; }
            set { amessage = value; }
        }

        public string CTYPE
        {
            get { return ctype; }
            set { ctype = value; }
        }

        public string AUTHCODE
        {
            get { return authcode; }
            set { authcode = value; }
        }

        public string CARDID
        {
            get { return cardid; }
            set { cardid = value; }
        }

        public bool CHEQUE_EXISTS
        {
            get { return cheque_exists; }
            set { cheque_exists = value; }
        }

        public string USER_LOGIN
        {
            get { return user_login; }
            set { user_login = value; }
        }

        public Guid ID_CHEQUE_GLOBAL
        {
            get { return id_cheque_global; }
            set { id_cheque_global = value; }
        }

        /// <summary>
        /// Read-only; the value is set only by the constructor.
        /// </summary>
        public PinpadType ACQ_TYPE
        {
            get { return acq_type; }
        }
    }
}
