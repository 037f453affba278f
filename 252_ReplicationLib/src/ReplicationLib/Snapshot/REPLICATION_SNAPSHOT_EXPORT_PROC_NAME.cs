/*
 * Holds one SQL command with an OrderBy number, with no behaviour of its own.
 */
using Dapper;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.Replication;
using System;
using System.IO.Compression;
using System.Windows.Forms;

namespace ReplicationLib.Snapshot
{
    public class REPLICATION_SNAPSHOT_EXPORT_PROC_NAME
    {
        public int OrderBy { get; set; }

        public String SqlCmd { get; set; }
    }
}
