/*
 * Read-only result of closing the day on the pinpad: PinpadWrapper.CloseCashSession builds it from
 * the native answer, keeping the slip text, the library return code and its message.
 */
using ralraRex.MetaData.Core;
using System.Runtime.InteropServices;

namespace ralraRex.ARMPinpadWrapper
{
    public class CloseDayAnswer
    {
        private string cheque;
        private string returnCode;
        private string description;

        #region NativeMethod
        //Конвертирование параметров из ответов внешних библиотек
        internal CloseDayAnswer(auth_answer data)
        {
            // A zero slip pointer in the answer gives a null Cheque.
            this.cheque = Marshal.PtrToStringAnsi(data.Check);
            this.returnCode = data.RCode;
            this.description = data.AMessage;
        }
        #endregion


        //Код возврата сторонней библиотеки
        public string ReturnCode
        {
            get { return returnCode; }
        }

        //Чек
        public string Cheque
        {
            get { return cheque; }
        }

        public string Description
        {
            get { return description; }
        }
    }
}
