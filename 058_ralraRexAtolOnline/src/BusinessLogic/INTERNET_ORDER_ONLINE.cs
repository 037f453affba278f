/*
 * Record of one internet order's online receipt: ids, sum, payment code, state, register UUID,
 * fiscal response, client email, lots, the last service reply and the receipt. The state is stored
 * as the int ID_STATE and read as an EStatus name; three flags derive stages from it. A payment
 * code of "0" maps to cash, and any other code maps to card or cashless.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using ralraRex.AtolOnline.API;
using ralraRex.Cheque.BusinessObjects;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.MetaData.Core;
using STOCK_DETAIL = ralraRex.ARMCasher.BusinessObjects.STOCK_DETAIL;

namespace ralraRex.AtolOnline.BusinessLogic
{
    public class INTERNET_ORDER_ONLINE
    {
        public long ID_INTERNET_ORDER_ONLINE { get; set; }

        public Guid ID_INTERNET_ORDER_ONLINE_GLOBAL { get; set; }

        public Guid ID_CHEQUE_GLOBAL { get; set; }

        public decimal SUM { get; set; }

        public string TYPE_PAYMENT { get; set; }

        public string STATE
        {
            // An int that matches no EStatus member comes out as its digits, for example "42".
            get { return ((EStatus) ID_STATE).ToString(); }
        }

        public int ID_STATE { get; set; }

        public DateTime DATE_INSERT { get; set; }

        public DateTime DATE_MODIFIED { get; set; }

        public Guid UUID_REGISTER_CHEQUE { get; set; }

        public string ONLINE_FISCAL_RESPONSE { get; set; }

        public string EMAIL_CLIENT { get; set; }

        public List<STOCK_DETAIL> Lots { get; set; }

        public ApiResult ApiResult { get; set; }

        /// <summary>
        /// Only "0" gives Cash. "1", null and any other value give cashless.
        /// </summary>
        public EPayments GetPaymentTypeChequeAtol()
        {
            EPayments result = EPayments.Сashless;

            if (TYPE_PAYMENT == "0")
            {
                result = EPayments.Cash;
            }
            else if (TYPE_PAYMENT == "1")
            {
                result = EPayments.Сashless;
            }

            return result;
        }

        public PaymentType GetPaymentTypeChequeEF()
        {
            PaymentType result = PaymentType.Card;

            if (TYPE_PAYMENT == "0")
            {
                result = PaymentType.Cash;
            }
            else if (TYPE_PAYMENT == "1")
            {
                result = PaymentType.Card;
            }

            return result;
        }

        public void ToXml(XmlNode node)
        {
            // Writes only the id, the state name and number, and the register UUID.
            Utils.AddNode(node, "ID_INTERNET_ORDER_ONLINE", ID_INTERNET_ORDER_ONLINE);
            Utils.AddNode(node, "STATE", STATE);
            Utils.AddNode(node, "ID_STATE", (long)ID_STATE);
            Utils.AddNode(node, "UUID_REGISTER_CHEQUE", UUID_REGISTER_CHEQUE);
        }

        /// <summary>
        /// True only in the none state, whatever the register UUID holds.
        /// </summary>
        public bool IsRegister
        {
            get
            {
                EStatus status = (EStatus)ID_STATE;
                return status == EStatus.none;
            }
        }

        public bool IsRegistered
        {
            get
            {
                EStatus status = (EStatus)ID_STATE;
                // The wait state counts as registered only once a non-empty register UUID is set.
                // Wait with Guid.Empty makes all three flags false.
                return status == EStatus.wait && UUID_REGISTER_CHEQUE != Guid.Empty;
            }
        }

        public bool IsDone
        {
            get
            {
                EStatus status = (EStatus)ID_STATE;
                return status == EStatus.done;
            }
        }

        public CHEQUE_ONLINE Cheque { get; set; }
    }
}
