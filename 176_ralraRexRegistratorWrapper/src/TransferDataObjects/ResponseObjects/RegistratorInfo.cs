/*
 * Holds one registrator's identity, software, serial numbers and registration period. ToString
 * renders them as a tab-aligned, multi-line Russian text block closed by a separator line.
 */
using System;
namespace ralraRex.RegistratorWrapper.TransferDataObjects.ResponseObjects
{
    public class RegistratorInfo
    {
        public string ConnectionType { get; set; }
        public string DeviceSerialNumber { get; set; }
        public DateTime EndDateRegistration { get; set; }
        public string Id { get; set; }
        public string ModelInfo { get; set; }
        public string ModuleSerialNumber { get; set; }
        public string RegistarionNumber { get; set; }
        public string SoftwareVersion { get; set; }
        public DateTime StartDateRegistration { get; set; }

        /// <summary>
        /// RegistarionNumber is not included in the text.
        /// </summary>
        public override string ToString()
        {
            // Every line after the first begins with CRLF, and the block ends with the separator
            // line and no line break. The two DateTime values are formatted with the current
            // culture's default format.
            return $"Идентификатор: \t\t\t{Id}" +
                   $"\r\nТип подключения: \t\t\t{ConnectionType}" +
                   $"\r\nСведения о модели: \t\t{ModelInfo}" +
                   $"\r\nВерсия ПО: \t\t\t{SoftwareVersion}" +
                   $"\r\nСерийный номер: \t\t\t{DeviceSerialNumber}" +
                   $"\r\nСерийный номер МБ: \t\t{ModuleSerialNumber}" +
                   $"\r\nДата регистрации: \t\t{StartDateRegistration}" +
                   $"\r\nДата окончания регистрации: \t{EndDateRegistration}" +
                   $"\r\n================================================";
        }
    }
}
