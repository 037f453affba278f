using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.Dictionary.Client
{
    /// <summary>
    /// Журнал действий пользователя: код действия, текст и пользователь - в журнал программы.
    /// </summary>
    public static class UserLogger
    {
        public static void Write(string actionCode, string text)
        {
            Logger.Info("[{0}] {1}: {2}", SecurityContextEx.IsLogin() ? SecurityContextEx.USER_NAME : string.Empty, actionCode, text);
        }
    }
}
