namespace ralraRex.ARMSysMessage.SysMessageCaches
{
    using ralraRex.CommonEx;
    using ralraRex.ARMCommon.Log;
    using Dapper;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlClient;
    using System.Linq;

    public class SysMessageCacheBL
    {
        private const int DefaultTimeout = 600;

        /// <summary>
        /// Returns null, never an empty dictionary, when the query or connection fails; the error
        /// is only logged, and the cache does not keep the null, so the next request loads again.
        /// </summary>
        public Dictionary<string, string> LoadSysMessageCache()
        {
            Dictionary<string, string> dictionary = null;
            try
            {
                using (SqlConnection connection = new SqlConnection(MultiServerBL.ClientConnectionString))
                {
                    // A repeated CODE in the table keeps the first VALUE read for it.
                    dictionary = connection.Query<KeyValuePair<string, string>>("SELECT CODE as [Key], VALUE as [Value] FROM SYS_MESSAGE", null, null, true, new int?(DefaultTimeout), new CommandType?(CommandType.Text))
                        .GroupBy(pair => pair.Key)
                        .ToDictionary(group => group.Key, group => group.First().Value);
                }
            }
            catch (Exception exception)
            {
                ARMLogger.Error("Ошибка при загрузке SYS_MESSAGE.");
                ARMLogger.Error(exception.ToString());
            }
            return dictionary;
        }
    }
}
