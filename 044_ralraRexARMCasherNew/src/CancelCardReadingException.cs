/*
 * Exception type carrying a fixed message that card reading was cancelled.
 */
using System;

namespace ralraRex.ARMCasherNew
{
    public class CancelCardReadingException : Exception
    {
        public CancelCardReadingException():base("Отмена чтения карты")
        {
            ;
        }
    }
}
