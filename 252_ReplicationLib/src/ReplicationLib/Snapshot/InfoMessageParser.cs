/*
 * Splits an info message on semicolons and calls the given handler once for each non-empty block.
 * Each call gets an argument object that splits its block into a name and a value at the first
 * colon.
 */
using System;
using System.Linq;

namespace ReplicationLib.Snapshot
{
    class InfoMessageParserEventArgs : EventArgs
    {
        public string InfoMessage { get; set; }
        public string Name { get; set; }

        public string Value { get; set; }

        /// <summary>
        /// For example, "rows:10:20" gives Name "rows" and Value "10:20". A block with no colon
        /// leaves Value null.
        /// </summary>
        public InfoMessageParserEventArgs(String aInfoMessage)
        {
            var infoMessageParts = aInfoMessage.Split(':');

            this.InfoMessage = aInfoMessage;
            this.Name = infoMessageParts.Length > 0 ? infoMessageParts[0] : String.Empty;
            this.Value = infoMessageParts.Length > 1
                ? String.Join(":", infoMessageParts, 1, infoMessageParts.Length - 1)
                : this.Value;
        }
    }

    class InfoMessageParser
    {
        public void Parse(String aInfoMessage, EventHandler<InfoMessageParserEventArgs> aInfoMessageEventHandler)
        {
            // Null or empty input returns without calling the handler.
            if (String.IsNullOrEmpty(aInfoMessage))
                return;

            var infoMessageBlocks = aInfoMessage.Split(';');

            infoMessageBlocks
            .Where((a) => { return !String.IsNullOrEmpty(a); })
            .ToList()
            .ForEach((s) =>
            {
                aInfoMessageEventHandler.Invoke(this, new InfoMessageParserEventArgs(s));
            });
        }
    }
}
