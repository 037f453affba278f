using System;
using System.Xml.Serialization;

namespace ralraRex.Kiz.Extensions.Markings
{
    /// <summary>
    /// Элемент настройки отправки КИЗ: идентификатор и наименование выбранного объекта.
    /// </summary>
    [Serializable]
    public class KizSendingSettingBase : KizSendingSettingContainer
    {
        [XmlAttribute]
        public Guid Id { get; set; }

        /// <summary>Наименование (не хранится в настройке, подставляется из справочника).</summary>
        [XmlIgnore]
        public string Name { get; set; }

        public override string ToString()
        {
            return Name ?? Id.ToString();
        }
    }
}
