using System;
using ralraRex.ARMCommon;

namespace ralraRex.ARMCasher.BusinessObjects
{
    /// <summary>
    /// Оплата чека. Вид оплаты хранится кодом (SEPARATE_TYPE, TYPE_PAYMENT); *_ENUM — те же
    /// значения перечислением.
    /// </summary>
    public class CHEQUE_PAYMENT : ICloneable
    {
        public CHEQUE_PAYMENT()
        {
            ID_CHEQUE_PAYMENT_GLOBAL = Guid.NewGuid();
        }

        /// <summary>
        /// Оплата наличными на сумму summ.
        /// </summary>
        public CHEQUE_PAYMENT(decimal summ)
            : this(summ, PaymentType.Cash)
        {
        }

        public CHEQUE_PAYMENT(decimal summ, PaymentType paymentType)
            : this()
        {
            SUMM = summ;
            SEPARATE_TYPE_ENUM = paymentType;
            TYPE_PAYMENT_ENUM = paymentType;
        }

        /// <summary>
        /// Оплата по карте: номер карты и реквизиты операции эквайринга.
        /// </summary>
        public CHEQUE_PAYMENT(decimal summ, PaymentType paymentType, string cardNumber, ACQUIRING_PARAMS acquiringParams)
            : this(summ, paymentType)
        {
            CARD_NUMBER = cardNumber;
            AcquiringParams = acquiringParams;
        }

        /// <summary>
        /// Оплата через платёжный терминал: к реквизитам карты — подробности операции от
        /// терминала и тип терминала (имя PinpadType).
        /// </summary>
        public CHEQUE_PAYMENT(decimal summ, PaymentType paymentType, string cardNumber, ACQUIRING_PARAMS acquiringParams,
            string details, string terminalType)
            : this(summ, paymentType, cardNumber, acquiringParams)
        {
            DETAILS = details;
            TERMINAL_TYPE = terminalType;
        }

        public Guid ID_CHEQUE_PAYMENT_GLOBAL { get; set; }

        public Guid ID_CHEQUE_GLOBAL { get; set; }

        public decimal SUMM { get; set; }

        public string CARD_NUMBER { get; set; }

        /// <summary>Название вида оплаты на кассе (как он заведён в ККМ).</summary>
        public string PAYMENT_TYPE_NAME { get; set; }

        /// <summary>Тип платёжного терминала, которым проведена оплата.</summary>
        public string TERMINAL_TYPE { get; set; }

        /// <summary>Подробности операции, переданные платёжным терминалом.</summary>
        public string DETAILS { get; set; }

        /// <summary>Код вида оплаты.</summary>
        public string SEPARATE_TYPE { get; set; }

        /// <summary>Код вида оплаты документа.</summary>
        public string TYPE_PAYMENT { get; set; }

        public PaymentType SEPARATE_TYPE_ENUM
        {
            get { return EnumStoreValue.FromStore(SEPARATE_TYPE, PaymentType.Unknown); }
            set { SEPARATE_TYPE = EnumStoreValue.ToStore(value); }
        }

        public PaymentType TYPE_PAYMENT_ENUM
        {
            get { return EnumStoreValue.FromStore(TYPE_PAYMENT, PaymentType.Unknown); }
            set { TYPE_PAYMENT = EnumStoreValue.ToStore(value); }
        }

        public ACQUIRING_PARAMS AcquiringParams { get; set; }

        /// <summary>
        /// Копия оплаты с теми же реквизитами (реквизиты эквайринга копируются отдельно).
        /// </summary>
        public CHEQUE_PAYMENT Clone()
        {
            CHEQUE_PAYMENT copy = (CHEQUE_PAYMENT)MemberwiseClone();
            if (AcquiringParams != null)
                copy.AcquiringParams = ACQUIRING_PARAMS.FromString(AcquiringParams.ToString());
            return copy;
        }

        object ICloneable.Clone()
        {
            return Clone();
        }
    }
}
