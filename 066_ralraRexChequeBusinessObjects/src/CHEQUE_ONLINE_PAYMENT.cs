using System;
using ralraRex.Common;
using ralraRex.Common.EnumConverters;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.MetaGe;
using System.Xml;

namespace ralraRex.Cheque.BusinessObjects
{
    /// <summary>
    /// Запись платежа чека
    /// </summary>
    public class CHEQUE_ONLINE_PAYMENT : ITableEditorItem, System.ICloneable
    {
        /// <summary>
        /// Type values are kept as stored strings. The *_ENUM properties convert through
        /// EnumDescription on every get and set.
        /// </summary>
        protected long idChequePayment;
        /// <summary>
        /// Первичный ключ документа
        /// </summary>
        [TableKeyField]
        public long ID_CHEQUE_PAYMENT
        {
            get { return idChequePayment; }
            set { this.idChequePayment = value; }
        }

        protected string typePayment;
        /// <summary>
        /// Возвращает тип платежа
        /// </summary>
        public PaymentType TYPE_PAYMENT_ENUM
        {
            get
            {
                // The constructors set only the separate type, so typePayment stays null until
                // this setter runs.
                return (PaymentType)EnumDescription.GetEnumFromDbStoreValue<int>(typeof(PaymentType), typePayment);
            }
            set
            {
                typePayment = EnumDescription.GetEnumDbStoreValue<int>(typeof(PaymentType), (int)value);
            }
        }

        protected string cardNumber;
        /// <summary>
        /// Возвращает или устанавливает номер карточки
        /// </summary>
        [TableField]
        public string CARD_NUMBER
        {
            get
            {
                return cardNumber;
            }
            set
            {
                cardNumber = value;
            }
        }

        protected decimal summ;
        /// <summary>
        /// Возвращает или устанвливает сумму платежа
        /// </summary>
        [TableField]
        public decimal SUMM
        {
            get
            {
                return summ;
            }
            set
            {
                summ = value;
            }
        }

        protected System.Guid idChequeGlobal;
        /// <summary>
        /// Идентификатор чека
        /// </summary>
        [TableField]
        public System.Guid ID_CHEQUE_GLOBAL
        {
            get { return idChequeGlobal; }
            set { this.idChequeGlobal = value; }
        }

        protected string paymentTypeName;
        /// <summary>
        /// Имя типа платежа. При онлайн продажах значение не имеет смысла. Определяется как тип оплаты 
        /// из таблицы CASH_SESSION
        /// </summary>
        [TableField]
        public string PAYMENT_TYPE_NAME
        {
            get { return paymentTypeName; }
            set { this.paymentTypeName = value; }
        }

        protected string separateType;
        /// <summary>
        /// Возвращает или устанавливает тип платежа. Устновался за раз
        /// </summary>
        [TableField]
        public string SEPARATE_TYPE
        {
            get
            {
                return separateType;
            }
            set
            {
                separateType = value;
            }
        }

        /// <summary>
        /// Возвращает или устанавливает тип платежа. Устновался за раз
        /// </summary>
        public PaymentType SEPARATE_TYPE_ENUM
        {
            get
            {
                return (PaymentType)EnumDescription.GetEnumFromDbStoreValue<int>(typeof(PaymentType), separateType);
            }
            set
            {
                separateType = EnumDescription.GetEnumDbStoreValue<int>(typeof(PaymentType), (int)value);
            }
        }

        /// <summary>
        /// The default is a zero-sum cash payment.
        /// </summary>
        public CHEQUE_ONLINE_PAYMENT()
            : this(0, PaymentType.Cash)
        {
        }

        public CHEQUE_ONLINE_PAYMENT(PaymentType type)
            : this(0, type)
        {
        }

        public CHEQUE_ONLINE_PAYMENT(decimal cashSumm)
            : this(cashSumm, PaymentType.Cash)
        {
        }

        /// <summary>
        /// The sum goes straight into the backing field. The type goes through SEPARATE_TYPE_ENUM
        /// so that it is held as its store string.
        /// </summary>
        public CHEQUE_ONLINE_PAYMENT(decimal cashSumm, PaymentType type)
        {
            this.SEPARATE_TYPE_ENUM = type;
            this.summ = cashSumm;
        }

        public CHEQUE_ONLINE_PAYMENT(decimal cashSumm, PaymentType type, string cardNumber)
            : this(cashSumm, type, cardNumber, null)
        {

        }

        public CHEQUE_ONLINE_PAYMENT(decimal cashSumm, PaymentType type, string cardNumber, ACQUIRING_PARAMS acquiringParams)
        {
            this.SEPARATE_TYPE_ENUM = type;
            this.summ = cashSumm;
            this.CARD_NUMBER = cardNumber;
            // This assigns the parsed parameters directly and keeps the ACQUIRNING_PARAMS string
            // in step with them. ToXml reads AcquiringParams, so the XML still carries them.
            this.AcquiringParams = acquiringParams;
            this.acquirning_params = acquiringParams == null ? null : acquiringParams.ToString();
        }

        /// <summary>
        /// Название типа платежа
        /// </summary>
        public string TYPE_PAYMENT_NAME
        {
            get { return EnumDescription.EnumToString(typeof(PaymentType), this.TYPE_PAYMENT_ENUM); }
        }

        /// <summary>
        /// Возвращает видимое название платежа по типу платежа SEPARATE_TYPE_ENUM
        /// </summary>
        public string SEPARATE_PAYMENT_NAME
        {
            get { return EnumDescription.EnumToString(typeof(PaymentType), this.SEPARATE_TYPE_ENUM); }
        }

        /// <summary>
        /// Параметры эквайринга
        /// </summary>
        public ACQUIRING_PARAMS AcquiringParams { get; private set; }

        protected string acquirning_params;
        /// <summary>
        /// Строка параметров эквайринга
        /// </summary>
        [TableField]
        public string ACQUIRNING_PARAMS
	    {
		    get { return acquirning_params;}
		    set
            {
                acquirning_params = value;
                // Every assignment parses the string again. A null or empty value clears
                // AcquiringParams instead of being parsed.
                this.AcquiringParams = string.IsNullOrEmpty(acquirning_params) ? null : ACQUIRING_PARAMS.FromString(acquirning_params);
            }
	    }


        public void ToXml(XmlDocument doc, XmlNode root)
        {
            Utils.AddNode(root, "ID_CHEQUE_PAYMENT", this.ID_CHEQUE_PAYMENT);
            Utils.AddNode(root, "ID_CHEQUE_GLOBAL", this.ID_CHEQUE_GLOBAL);
            // This writes the stored string rather than the enum, so the XML carries the store
            // value.
            Utils.AddNode(root, "TYPE_PAYMENT", this.typePayment);
            Utils.AddNode(root, "CARD_NUMBER", this.CARD_NUMBER);
            Utils.AddNode(root, "SUMM", this.SUMM);
            Utils.AddNode(root, "PAYMENT_TYPE_NAME", this.PAYMENT_TYPE_NAME);
            Utils.AddNode(root, "SEPARATE_TYPE", this.SEPARATE_TYPE);
            // The element is left out entirely when there are no acquiring parameters. It is built
            // from the object's ToString, not from the stored string.
            if (this.AcquiringParams != null)
                Utils.AddNode(root, "ACQUIRNING_PARAMS", this.AcquiringParams.ToString());
        }

        #region ICloneable Members

        public object Clone()
        {
            // Backing fields are copied directly, so no enum conversion runs. AcquiringParams is
            // carried over together with its string.
            return new CHEQUE_ONLINE_PAYMENT()
            {
                idChequePayment = this.idChequePayment,
                typePayment = this.typePayment,
                cardNumber = this.cardNumber,
                summ = this.summ,
                idChequeGlobal = this.idChequeGlobal,
                paymentTypeName = this.paymentTypeName,
                separateType = this.separateType,
                acquirning_params = this.acquirning_params,
                AcquiringParams = this.AcquiringParams
            };
        }

        #endregion
    }
}
