/*
 * Carries a ZipBody string and a DestinationDirectory string, with no behaviour of its own.
 */
using System.Data.SqlClient;
using NLog;
using System.IO.Compression;

namespace ralraRex.Replication.Domain.Service
{
    public class Update
    {
        public string ZipBody { get; set; }
        public string DestinationDirectory { get; set; }
    }
}
