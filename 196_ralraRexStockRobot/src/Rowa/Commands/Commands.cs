using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using ralraRex.StockRobot.Common.Data.Base;
using ralraRex.StockRobot.Common.Enum;
using ralraRex.StockRobot.Rowa.Messages;

namespace ralraRex.StockRobot.Rowa.Commands
{
    /// <summary>
    /// Command 'A': a pick order, one record a batch.
    /// </summary>
    [Serializable]
    [XmlType("ACmd")]
    public class ACommand : BaseCommand
    {
        [XmlAttribute("OrderNumber")]
        public int OrderNumber { get; set; }

        [XmlAttribute("OutputNumber")]
        public int OutputNumber { get; set; }

        [XmlAttribute("Priority")]
        public ACommandPriority Priority { get; set; }

        [XmlElement("Record")]
        public List<ACommandRecord> Records { get; set; }

        public ACommand()
        {
            MessageId = 'A';
            Records = new List<ACommandRecord>();
        }
    }

    [Serializable]
    public class ACommandRecord
    {
        [XmlAttribute("BarCode")]
        public string BarCode { get; set; }

        [XmlAttribute("BatchNumber")]
        public string BatchNumber { get; set; }

        [XmlAttribute("ExternalIdCode")]
        public string ExternalIdCode { get; set; }

        [XmlAttribute("Quantity")]
        public int Quantity { get; set; }
    }

    /// <summary>
    /// Command 'B': asks the stock of an article.
    /// </summary>
    [Serializable]
    [XmlType("BCmd")]
    public class BCommand : BaseCommand
    {
        [XmlAttribute("BarCode")]
        public string BarCode { get; set; }

        public BCommand()
        {
            MessageId = 'B';
        }
    }

    /// <summary>
    /// Command 'V': asks the packs of one batch.
    /// </summary>
    [Serializable]
    [XmlType("VCmd")]
    public class VCommand : BaseCommand
    {
        [XmlAttribute("BarCode")]
        public string BarCode { get; set; }

        [XmlAttribute("BatchNumber")]
        public string BatchNumber { get; set; }

        [XmlAttribute("ExternalIdCode")]
        public string ExternalIdCode { get; set; }

        public VCommand()
        {
            MessageId = 'V';
        }
    }

    /// <summary>
    /// Command 'I': the answer to an input request 'i' (may the pack go in, with which batch and
    /// expiry date).
    /// </summary>
    [Serializable]
    [XmlType("ICmd")]
    public class ICommand : BaseCommand
    {
        [XmlAttribute("DeliveryNumber")]
        public string DeliveryNumber { get; set; }

        [XmlAttribute("BarCode")]
        public string BarCode { get; set; }

        [XmlAttribute("BatchNumber")]
        public string BatchNumber { get; set; }

        [XmlAttribute("ExternalIdCode")]
        public string ExternalIdCode { get; set; }

        [XmlAttribute("Quantity")]
        public int Quantity { get; set; }

        [XmlAttribute("Date", DataType = "date")]
        public DateTime Date { get; set; }

        [XmlAttribute("State")]
        public ICommandState State { get; set; }

        [XmlAttribute("Text")]
        public string Text { get; set; }

        public ICommand()
        {
            MessageId = 'I';
            Text = string.Empty;
        }

        /// <summary>
        /// The answer to a request: takes its requester, delivery, pack and date.
        /// </summary>
        public ICommand(IMessage message)
            : this()
        {
            RequesterNumber = message.RequesterNumber;
            DeliveryNumber = message.DeliveryNumber;
            BarCode = message.BarCode;
            BatchNumber = message.BatchNumber;
            ExternalIdCode = message.ExternalIdCode;
            Quantity = message.Quantity;
            Date = message.ExpiryDate;
        }
    }

    /// <summary>
    /// Command 'P': the article data the robot asked for by 'p'.
    /// </summary>
    [Serializable]
    [XmlType("PCmd")]
    public class PCommand : BaseCommand
    {
        [XmlAttribute("BarCode")]
        public string BarCode { get; set; }

        [XmlAttribute("ItemName")]
        public string ItemName { get; set; }

        [XmlAttribute("ItemType")]
        public string ItemType { get; set; }

        [XmlAttribute("ItemUnit")]
        public string ItemUnit { get; set; }

        [XmlAttribute("EAN")]
        public EANType EAN { get; set; }

        public PCommand()
        {
            MessageId = 'P';
        }
    }

    /// <summary>
    /// Command 'S': asks the state of the robot.
    /// </summary>
    [Serializable]
    [XmlType("SCmd")]
    public class SCommand : BaseCommand
    {
        public SCommand()
        {
            MessageId = 'S';
        }
    }
}
