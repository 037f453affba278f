/*
 * Translates a ClientType value into the matching ClientType2 value. Most members map to the
 * member of the same name, but ChildDoorCore maps to DocumentServer and Metadata maps to MetaData.
 * Any value not listed in the switch throws ArgumentOutOfRangeException naming the clientType
 * parameter, so a new ClientType member needs its own case here.
 */
using System;
using ralraRex.Hosts;

namespace ralraRex.UpdateServer
{
    public static class ClientTypeToClientType2
    {
        public static ClientType2 GetClientType(ClientType clientType)
        {
            switch (clientType)
            {
                case ClientType.UpdateServer:
                    return ClientType2.UpdateServer;
                case ClientType.Core:
                    return ClientType2.Core;
                case ClientType.ChildDoorCore:
                    return ClientType2.DocumentServer;
                case ClientType.Metadata:
                    return ClientType2.MetaData;
                case ClientType.StockRobot:
                    return ClientType2.StockRobot;
                case ClientType.SyteTor:
                    return ClientType2.SyteTor;
                case ClientType.WebDesigner:
                    return ClientType2.WebDesigner;
                case ClientType.Data:
                    return ClientType2.Data;
                case ClientType.PriceListUpdateServer:
                    return ClientType2.PriceListUpdateServer;
                default:
                    throw new ArgumentOutOfRangeException("clientType");
            }
        }
    }
}
