using System;
using System.Xml;
using System.Xml.Serialization;
using System.Linq;
using ralraRex.ARMCasher.EvleRia.Data.DataConverter;

namespace ralraRex.ARMCasher.VelvoNia._2.Data.Request
{
    /// <summary>
    /// Класс для сериализации запроса ККТ в xml формате.
    /// </summary>
    /// <typeparam name="T">Параметр, должен наследоваться от <see cref="ArmData"/>.</typeparam>
    [Serializable]
    [XmlRoot("ArmRequest")]
    public class ArmRequest<T> where T : ArmData
    {
        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="command">Команда.</param>
        /// <param name="requestId">Идентификатор запроса.</param>
        /// <param name="dateTime">Дата и время запроса.</param>
        public ArmRequest(string command, Guid requestId, DateTime dateTime)
        {
            // The header always carries these fixed protocol label and version values, so every
            // request built through any constructor is stamped the same way and only the command,
            // id and time vary.
            RequestBody = new RequestBody
            {
                ProtocolLabel = "OFDFNARMUKM",
                ProtocolVersion = "13",
                RequestId = requestId,
                DateTime = dateTime,
                Command = command,
                MsgFFDVer = "4",
                MsgContVer = "1"
            };
        }

        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="command">Команда.</param>
        public ArmRequest(string command)
            : this(command, Guid.NewGuid(), DateTime.Now)
        {
        }

        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <remarks>Задуман для нужд сериализации. Не рекомендуется использовать пользователю.</remarks>
        protected ArmRequest()
            : this(string.Empty, Guid.NewGuid(), DateTime.Now)
        {
        }


        /// <summary>
        /// Заголовок запроса.
        /// </summary>
        [XmlElement("RequestBody", Order = 1)]
        public RequestBody RequestBody { get; set; }

        /// <summary>
        /// Данные запроса.
        /// </summary>
        [XmlIgnore]
        public T RequestDataObject { get; set; }

        // для сериализации
        [XmlElement("RequestData", Order = 2)]
        public XmlCDataSection RequestData
        {
            // The payload goes out as a CDATA section so its own XML markup is carried as text
            // inside RequestData and is not escaped or parsed as part of the envelope.
            get
            {
                // A payload type marked with XmlExraData is written through AttributeSerializer,
                // which turns its properties into attributes; any other type falls back to its own
                // ToString. Removing the attribute from a data class silently switches it to the
                // other format.
                if (typeof(T).GetCustomAttributes(typeof(XmlExraDataAttribute), true).Any())
                {
                    // есть кастомные атрибуты
                    // сериализация запроса заключается в замене свойств классов на атрибуты
                    return
                        new XmlDocument().CreateCDataSection(
                            AttributeSerializer.Serialize(RequestDataObject).ToString());
                }
                // Getting this property while RequestDataObject is null throws, so the data object
                // must be set before the request is serialized.
                return new XmlDocument().CreateCDataSection(RequestDataObject.ToString());
            }

            // The setter must mirror the getter: an attributed type is first read as a generic
            // Element and then mapped back onto T, otherwise T is deserialized directly.
            set
            {
                if (typeof(T).GetCustomAttributes(typeof(XmlExraDataAttribute), true).Any())
                {
                    // есть кастомные атрибуты
                    // десериализация запроса заключается в замене атрибутов классов на свойства
                    RequestDataObject = (T)AttributeSerializer.Deserialize(ArmUtils.DeserializeObject<Element>(value.Value), typeof(T));
                }
                else
                {
                    RequestDataObject = ArmUtils.DeserializeObject<T>(value.Value);
                }
            }
        }

        /// <summary>
        /// Метод конвертации объекта в строку (формат xml).
        /// </summary>
        /// <returns>Объект, сериализованный в xml формате.</returns>
        public override string ToString()
        {
            // The false flag is passed through to ArmUtils.SerializeObject unchanged; the XML
            // produced is whatever that helper makes of it.
            return ArmUtils.SerializeObject(this, false);
        }
    }

    /// <summary>
    /// Класс для представления заголовка запроса.
    /// </summary>
    [Serializable]
    public class RequestBody
    {
        /// <summary>
        /// Метка протокола. Неизменное значение OFDFNARMUKM.
        /// </summary>
        [XmlElement("ProtocolLabel", Order = 1)]
        public string ProtocolLabel { get; set; }

        /// <summary>
        /// Версия протокола. Значение 13.
        /// </summary>
        [XmlElement("ProtocolVersion", Order = 2)]
        public string ProtocolVersion { get; set; }

        /// <summary>
        /// Идентификатор запроса. Сквозной идентификатор запроса. Формат Guid.
        /// </summary>
        [XmlElement("RequestId", Order = 3)]
        public Guid RequestId { get; set; }

        
        /// <summary>
        /// Дата и время запроса.
        /// </summary>
        [XmlIgnore]
        public DateTime DateTime { get; set; }

        // для сериализации
        [XmlElement("DateTime", Order = 4)]
        public string DateTimeString
        {
            get
            {
                // The time is written with a fixed pattern, e.g. 2024-03-05 14:07:09, 24-hour and
                // without milliseconds, so sub-second precision is lost on a round trip.
                return DateTime.ToString("yyyy-MM-dd HH:mm:ss");
            }
            set
            {
                // Parsing goes through the invariant helper so the text written by the getter is
                // read back the same way regardless of the workstation culture.
                DateTime = ArmUtils.ParseDateTimeInvariant(value);
            }
        }


        /// <summary>
        /// Команда.
        /// </summary>
        [XmlElement("Command", Order = 5)]
        public string Command { get; set; }

        /// <summary>
        /// Версия формата протокола ФФД, обеспечиваемая ФН. Значение 4.
        /// </summary>
        [XmlElement("msgFFDVer", Order = 6)]
        public string MsgFFDVer { get; set; }

        /// <summary>
        /// Версия содержания документов ФФД. Значение 1.
        /// </summary>
        [XmlElement("msgContVer", Order = 7)]
        public string MsgContVer { get; set; }
    }
}
