/*
 * Pairs a client connection with the time it was last referenced, so that a reply for a
 * transaction can be routed back to that client and old pairings can be aged out.
 */
using System;

namespace ralraRex.StockRobot.NewIcon.App
{
    public class AnswerToItem
    {
        public ClientConnectionHandler ClientConnectionHandler { get; set; }
        public DateTime LastUsed { get; set; }

        public AnswerToItem( ClientConnectionHandler aClientConnectionHandler )
        {
            ClientConnectionHandler = aClientConnectionHandler;
            LastUsed = DateTime.Now;
        }

        /// <summary>
        /// Returns the same instance, so a caller can refresh the timestamp and read the handler in
        /// one expression.
        /// </summary>
        public AnswerToItem UpdateLastUsed( )
        {
            LastUsed = DateTime.Now;
            return this;
        }

        public static AnswerToItem Create ( ClientConnectionHandler aClientConnectionHandler )
        {
            return new AnswerToItem( aClientConnectionHandler );
        }


    }
}
