/*
 * Base type for exchange messages and commands. It carries a RequesterNumber, which is serialised
 * as an XML attribute, and a one-character MessageId. ToString builds a text dump by reflection,
 * so derived types get a readable form without their own override.
 */
using System;
using System.Reflection;
using System.Text;
using System.Xml.Serialization;
using ralraRex.StockRobot.Common.Interfaces;

namespace ralraRex.StockRobot.Common.Data.Base
{
    /// <summary>
    /// Базовый класс сообщения обмена или команды
    /// </summary>
    [Serializable]
    public abstract class BaseDialog : IDialog
    {
        /// <summary>
        /// Backing field for RequesterNumber.
        /// </summary>
        private int _requesterNumber;

        [XmlAttribute("RequesterNumber")]
        public int RequesterNumber
        {
            get { return _requesterNumber; }
            set { _requesterNumber = value; }
        }

        /// <summary>
        /// Идентификатор сообщения / команды
        /// </summary>
        public char MessageId { get; set; }

	    #region Overrides of Object

        /// <summary>
        /// Возвращает строковое представление сообщений/команд
        /// </summary>
        /// <returns>Строковое представление</returns>
        public override string ToString()
        {
            var stringMessage = new StringBuilder();
            // GetType() gives the runtime type, so the public properties of derived messages are
            // listed as well as the two base properties.
            PropertyInfo[] properties = GetType().GetProperties();
            foreach (PropertyInfo property in properties)
            {
                // Writes one line per property, e.g. "[MessageId]=[A]".
                stringMessage.AppendLine(string.Format("[{0}]=[{1}]", property.Name, property.GetValue(this, null)));
            }
            return stringMessage.ToString();
        }

	    #endregion
    }
}
