using System;
using System.Xml.Serialization;

namespace ralraRex.Kiz.Extensions.Markings
{
    /// <summary>
    /// Настройка отправки КИЗ в ГИС "Маркировка" (значение системной настройки в XML): по видам документов,
    /// складам, контрагентам и их группам задаются схемы отправки.
    /// </summary>
    [Serializable]
    [XmlRoot("KizSendingSetting")]
    public class KizSendingSetting : KizSendingSettingContainer
    {
    }
}
