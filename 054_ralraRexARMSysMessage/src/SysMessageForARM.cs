using System.Data.SqlClient;
using ralraRex.CommonEx;
using ralraRex.ARMCommon.Log;
using ralraRex.ARMCacheManager;
using ralraRex.ARMCommon;

namespace ralraRex.ARMSysMessage
{
    /// <summary>
    /// Собщения системы для ARM окружения
    /// </summary>
    public static class SysMessageForARM
    {
        /// <summary>
        /// Получить текст сообщения по его коду
        /// </summary>
        /// <param name="code">Код сообщения</param>
        /// <returns>Текст сообщения</returns>
        public static string GetValue(string code)
        {
            // Null is checked here because a dictionary lookup with a null key would throw instead
            // of reporting a missing code.
            if (code == null)
                return null;

            return BL.SYS_MESSAGE_BL.GetValue(code);
        }

        /// <summary>
        /// Сформировать текст сообщения по его коду со вставлением аргументов
        /// </summary>
        /// <param name="code">Код сообщения</param>
        /// <param name="arg0">Аргумент</param>
        /// <returns>Текст сообщения с вставлением аргументов</returns>
        public static string GetMessage(string code, object arg0)
        {
            var msgText = GetValue(code);
            // An unknown or null code gives the standard not-found text, so arguments are never
            // formatted into a missing template.
            if (msgText == null)
                return SysMessage.GetCodeNotFoundText(code);

            // Placeholders in the stored text follow string.Format rules; a stray brace or an
            // index past the supplied arguments throws FormatException.
            return string.Format(msgText, arg0);
        }

        /// <summary>
        /// Сформировать текст сообщения по его коду со вставлением аргументов
        /// </summary>
        /// <param name="code">Код сообщения</param>
        /// <param name="arg0">Аргумент 1</param>
        /// <param name="arg1">Аргумент 2</param>
        /// <returns>Текст сообщения с вставлением аргументов</returns>
        public static string GetMessage(string code, object arg0, object arg1)
        {
            var msgText = GetValue(code);
            if (msgText == null)
                return SysMessage.GetCodeNotFoundText(code);

            return string.Format(msgText, arg0, arg1);
        }

        /// <summary>
        /// Сформировать текст сообщения по его коду со вставлением аргументов
        /// </summary>
        /// <param name="code">Код сообшения</param>
        /// <param name="arg0">Аргумент 1</param>
        /// <param name="arg1">Аргумент 2</param>
        /// <param name="arg2">Аргумент 3</param>
        /// <returns>Текст сообщения с вставлением арнументов</returns>
        public static string GetMessage(string code, object arg0, object arg1, object arg2)
        {
            var msgText = GetValue(code);
            if (msgText == null)
                return SysMessage.GetCodeNotFoundText(code);

            return string.Format(msgText, arg0, arg1, arg2);
        }

        /// <summary>
        /// Сформировать текст сообщения по его коду со вставлением аргументов
        /// </summary>
        /// <param name="code">Код сообщения</param>
        /// <param name="args">Аргументы</param>
        /// <returns>Текст сообщения с вставлением аргументов</returns>
        public static string GetMessage(string code, params object[] args)
        {
            // Handles any argument count, e.g. "{0} of {1}" with args 3 and 5 gives "3 of 5".
            var msgText = GetValue(code);
            if (msgText == null)
                return SysMessage.GetCodeNotFoundText(code);

            // A null args array makes string.Format throw, unlike the fixed-argument overloads.
            return string.Format(msgText, args);
        }

    }
}
