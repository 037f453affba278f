/*
 * Shape of one transport packet: creation time, sender and receiver global codes, version, type
 * name and a TransportContainer payload.
 */
using ralraRex.Replication;
using Newtonsoft.Json;
using ReplicationLib;
using System;

namespace ReplicationTransportLib
{
    public class ReplTransportPacket
    {
        public DateTime Created { get; set; }

        public String GlobalCodeFrom { get; set; }

        public String GlobalCodeTo { get; set; }

        public String Version { get; set; }

        public String TypeName { get; set; }

        public TransportContainer Container { get; set; }
    }
}
