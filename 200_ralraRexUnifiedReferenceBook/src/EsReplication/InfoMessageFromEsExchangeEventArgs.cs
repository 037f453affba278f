/*
 * Splits an info message at its first colon into Name and Value.
 */
using System;
using System.Linq;
using WrClientLib;

namespace ralraRex.UnifiedReferenceBook.EsReplication
{
    internal class InfoMessageFromEsExchangeEventArgs : EventArgs
    {
        public string InfoMessage { get; set; }

        public string Name { get; set; }

        public string Value { get; set; }

        public InfoMessageFromEsExchangeEventArgs(string aInfoMessage)
        {
            // "Rows:12:30" gives Name "Rows" and Value "12:30"; without a colon, Value stays null.
            string[] aData = aInfoMessage.Split(new[] { ':' });

            InfoMessage = aInfoMessage;
            Name = aData.Length > 0 ? aData[0] : string.Empty;
            Value = aData.Length > 1 ? string.Join(":", aData, 1, aData.Length - 1) : Value;
        }
    }
}
