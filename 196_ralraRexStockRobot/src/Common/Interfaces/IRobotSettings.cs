/*
 * Read-only settings for one robot: identifiers, host name, IP address with a UseIPAddress flag,
 * port, type, store ids, login credentials, and separate timeouts for diagnostics, quantity
 * queries and picking.
 */
using System;

namespace ralraRex.StockRobot.Common.Interfaces
{
    /// <seealso>
    ///    <cref>IRobotSettings</cref>
    /// </seealso>
    public interface IRobotSettings
    {
        Guid RobotId { get; }

        string HostName { get; }

        string IPAddress { get; }
        
        bool UseIPAddress { get; }
        
        int Port { get; }
        
        string Type { get; }
            
        int IdStore { get; }

        int DiagnosticTimeout { get; }

        int GetQuantityTimeout { get; }

        int PickOrderTimeout { get; }
          
        string Login{get;}

        string Password {get;}
        int Robot_Id { get; }

        int Storage_Id { get; }

        int IdStoreReturn { get; }
    }
}
