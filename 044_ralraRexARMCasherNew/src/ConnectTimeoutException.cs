/*
 * Lets one DbException catch handle timeouts and database errors alike.
 */
namespace ralraRex.ARMCasherNew
{
    using System.Data.Common;

    public class ConnectTimeoutException : DbException
    {
        public ConnectTimeoutException(string message) : base(message)
        {
        }
    }
}
