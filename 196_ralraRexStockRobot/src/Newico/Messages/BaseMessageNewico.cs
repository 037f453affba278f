/*
 * Holds the header fields shared by the incoming message classes, mirroring the command header, so
 * answering commands can copy credentials, requester number, transaction, robot and storage IDs
 * field by field.
 */
namespace ralraRex.StockRobot.Newico.Messages
{
    using System;
    using System.Xml.Serialization;

    using ralraRex.StockRobot.Common.Data.Base;

    public class BaseMessageNewico : BaseMessage
    {
        #region Constructor
        public BaseMessageNewico()
        {
        }

        #endregion

        [XmlAttribute("version")]
        public string Version { get; set; }

        [XmlAttribute("method")]
        public string Method { get; set; }

        public string Username { get; set; }
        public string Password { get; set; }

        /// <summary>
        /// Exposes the inherited RequesterNumber under the element name RequesterNumber and passes
        /// reads and writes straight through.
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
