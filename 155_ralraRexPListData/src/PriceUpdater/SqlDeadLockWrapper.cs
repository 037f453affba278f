/*
 * Runs an action and retries it when SQL Server picks the session as a deadlock victim. Before
 * each attempt it sets the session's deadlock priority to LOW and then invokes the action. Error
 * 1205 starts another attempt until the try limit is reached, and any other SqlException ends the
 * loop at once.
 */
using Dapper;
using System;
using System.Data;
using System.Data.SqlClient;

namespace ralraRex.PList.Data.PriceUpdater
{
    public static class SqlDeadLockWrapper
    {
        public static void Execute(IDbConnection aDbConnection, int aHowManyTry, Action aAction)
        {
            Execute(aDbConnection, null, aHowManyTry, aAction);
        }

        public static void Execute(IDbConnection aDbConnection, IDbTransaction aTransaction, int aHowManyTry, Action aAction)
        {
            // A null action, or a try count below 1, returns without touching the connection or
            // running anything.
            if (aAction == null)
                return;

            if (aHowManyTry < 1)
                return;

            var currentTry = 0;
            while (true)
            {
                try
                {
                    //указываем, что данное соеднение будет выбрано жертвой deadlock, при нескольких одновременных обработках роли 
                    aDbConnection.Execute("SET DEADLOCK_PRIORITY LOW", transaction: aTransaction, commandTimeout : (int)TimeSpan.FromMinutes(1).TotalSeconds);
                    // SET DEADLOCK_PRIORITY applies to the session, so it only affects work the
                    // action does on aDbConnection.
                    aAction.Invoke();
                    return;
                }
                catch (SqlException ex)
                {
                    // With aHowManyTry set to 3, the first two deadlocks cause an immediate retry
                    // with no delay, and the third is thrown to the caller.
                    if (ex.Number == 1205)
                    {
                        currentTry++;
                        if (currentTry == aHowManyTry)
                            throw ex;
                    }
                    else
                        throw ex;
                }
            }
        }
    }
}
