/*
 * Pairs each PaymentType with a display text and a stored code, and parses stored codes back into
 * the enum. Only CASH and NOCASH have entries, so any other value gets a null code and
 * description.
 */
using System;

namespace ralraRex.InvoiceOut.Bill.New.BusinessObject
{
    public class PaymentTypeDescription
    {
        /// <summary>
        /// Fallback returned through Parse's out value when no code matches.
        /// </summary>
        public static PaymentType Default
        {
            get
            {
                return PaymentType.NOCASH;
            }
        }

        private PaymentType paymentType;

        public PaymentType PaymentType
        {
            get { return paymentType; }
        }

        string description;

        public string Description
        {
            get { return description; }
        }

        string code;

        public string Code 
        { 
            get { return code; } 
        }

        public PaymentTypeDescription(PaymentType paymentType)
        {
            this.paymentType = paymentType;

            // Values without a case leave description and code null, so ToString returns null for
            // them.
            switch(paymentType)
            {
                default:
                    break;

                case PaymentType.CASH:
                    description = "Наличный";
                    code = "CASH";
                    break;

                case PaymentType.NOCASH:
                    description = "Безналичный";
                    code = "NOCASH";
                    break;
            }
        }

        /// <summary>
        /// Sets the out value to Default first, then builds a description for each enum value in
        /// declaration order and compares codes case-sensitively. The first match wins and returns
        /// true. For input "cash" nothing matches, so Parse returns false and leaves NOCASH.
        /// </summary>
        public static bool Parse(string code, out PaymentType paymentType)
        {
            Array arrayOfPaymentType = Enum.GetValues(typeof(PaymentType));
            paymentType = Default;

            foreach (PaymentType paymentTypeStored in arrayOfPaymentType)
            {
                PaymentTypeDescription paymentTypeDescription = new PaymentTypeDescription(paymentTypeStored);
                if (paymentTypeDescription.code.Equals(code))
                {
                    paymentType = paymentTypeStored;
                    return true;
                }
            }

            return false;
        }

        public override string ToString()
        {
            return description;
        }

        /// <summary>
        /// Two descriptions are equal when their payment types match; for any other object the
        /// reference comparison of object.Equals applies.
        /// </summary>
        public override bool Equals(object obj)
        {
            PaymentTypeDescription paymentTypeDescription = obj as PaymentTypeDescription;

            if (paymentTypeDescription != null)
            {
                return paymentTypeDescription.paymentType == paymentType;
            }
            else return base.Equals(obj);
        }
    }
}
