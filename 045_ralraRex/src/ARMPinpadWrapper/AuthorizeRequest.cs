/*
 * Collects the parameters of a card authorization and converts them into the native answer
 * structure that PinpadWrapper.CardAuthorize passes to the external library.
 */
namespace ralraRex.ARMPinpadWrapper
{
    public class AuthorizeRequest
    {
        private AcquiringTransaction transactionType;
        private AcquiringCardType cardType;
        private decimal summ;
        private string _hash;

        #region Параметры запроса
        public AcquiringTransaction TransactionType
        {
            get { return transactionType; }
            set { transactionType = value; }
        }
        
        public decimal Summ
        {
            get { return summ; }
            set { summ = value; }
        }
        
        public AcquiringCardType CardType
        {
            get { return cardType; }
            set { cardType = value; }
        }

        public string Hash
        {
            get => _hash;
            set => _hash = value;
        }

        public string RRN { get; set; }

        #endregion

        #region NativeMethod
        //Конвертирование параметров запроса в формат вызова функций внешних библиотек
        internal auth_answer12 ToNativeFormat()
        {
            auth_answer12 result = new auth_answer12();
            // The decimal amount is cast to uint, dropping any fraction, so 150.75 becomes 150; an
            // amount outside the uint range throws OverflowException. Only Amount, TType and RRN
            // are filled, so CardType and Hash are not passed on.
            result.auth_answ.Amount = (uint)Summ;
            result.auth_answ.TType = (int)transactionType;
            result.RRN = this.RRN;
            return result;
        }
        #endregion
    }
}
