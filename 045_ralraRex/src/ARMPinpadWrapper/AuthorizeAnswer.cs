/*
 * Read-only result of a card authorization: PinpadWrapper.CardAuthorize builds it from the native
 * answer structure after the external library has filled it in.
 */
using System.Runtime.InteropServices;
using ralraRex.MetaData.Core;

namespace ralraRex.ARMPinpadWrapper
{
    public class AuthorizeAnswer
    {
        /// <summary>
        /// The parameterless constructor leaves every field null or false; only the native
        /// constructor or a subclass, which can reach these protected fields, sets them.
        /// </summary>
        protected string authResultCode;
        protected string description;
        protected string cheque;
        protected string authCode;
        protected string cardID;
        protected bool isSbCard;

        public string Hash { get; private set; }

        public AuthorizeAnswer()
        {

        }

        #region NativeMethod
        //Конвертирование параметров из ответов внешних библиотек
        internal AuthorizeAnswer(auth_answer12 native_data)
        {
            authResultCode = native_data.auth_answ.RCode;
            description = native_data.auth_answ.AMessage;
            // The slip text comes from an unmanaged ANSI string pointer; a zero pointer yields
            // null.
            cheque = Marshal.PtrToStringAnsi(native_data.auth_answ.Check);
            authCode = native_data.AuthCode;
            cardID = native_data.CardID;
            // Only the exact value 1 marks the card as the bank's own card; any other value gives
            // false.
            isSbCard = (native_data.SberOwnCard == 1);
            Hash = native_data.Hash;
            RRN = native_data.RRN;
        }
        #endregion

        #region Properties
        //Код возврата авторизации
        public string AuthResultCode
        {
            get { return authResultCode; }
        }

        //Сообщение
        public string Description
        {
            get
            {
                return description;
            }
        }

        //Чек
        public string Cheque
        {
            get
            {
                return cheque;
            }
        }
        
        //Является карта картой Сбербанка (иначе МеждуНародной)
        public bool IsSbCard
        {
            get
            {
                return isSbCard;
            }
        }
        
        public string CardID
        {
            get
            {
                return cardID;
            }
        }
        
        public string AuthCode
        {
            get
            {
                return authCode;
            }
        }

        public string RRN { get; private set; }

        #endregion
    }
}
