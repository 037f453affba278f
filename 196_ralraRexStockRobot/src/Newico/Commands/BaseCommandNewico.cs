/*
 * Holds the header fields shared by the command classes. Each instance gets a new random
 * TransactionID at construction, which constructors that answer a message replace with that
 * message's ID.
 */
namespace ralraRex.StockRobot.Newico.Commands
{
    using System;
    using ralraRex.StockRobot.Common.Data.Base;
    using System.Xml.Serialization;

    public class BaseCommandNewico : BaseCommand
    {
        #region Constructor
        public BaseCommandNewico()
        {
            this.TransactionID = Guid.NewGuid();
        }
        #endregion


        [XmlAttribute("version")]
        public string Version { get; set; }

        [XmlAttribute("method")]
        public string Method { get; set; }

        public string Username { get; set; }
        public string Password { get; set; }

        /// <summary>
        /// Exposes the inherited RequesterNumber under the element name RequesterNumber and reads
        /// and writes straight through to it.
        /// </summary>
        [XmlElement("RequesterNumber")]
        public int _RequesterNumber
        {
            set { this.RequesterNumber = value; }
            get { return this.RequesterNumber; }
        }

        public Guid TransactionID { get; set; }

        public int RobotID { get; set; }

        public int StorageID { get; set; }
    }
}
