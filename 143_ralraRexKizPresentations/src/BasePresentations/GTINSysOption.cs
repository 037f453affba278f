using System;
using ralraRex.MetaData.Server;

namespace ralraRex.Kiz.Presentations.BasePresentations
{
    /// <summary>
    /// Системная настройка связи с ГИС "Маркировка": адрес API, идентификатор и ключ еФармы,
    /// использование сервиса F3Tail (адрес и порт). Хранится в SYS_OPTION как XML.
    /// </summary>
    [Serializable]
    public class GTINSysOption
    {
        [XmlProperty("SERVICE_HOST")]
        public string ServiceHost { get; set; }

        [XmlProperty("CLIENT_SECRET")]
        public string ClientSecret { get; set; }

        [XmlProperty("CLIENT_ID")]
        public string ClientId { get; set; }

        [XmlProperty("EF_USE")]
        public bool EfUse { get; set; }

        [XmlProperty("EF_HOST")]
        public string EfHost { get; set; }

        [XmlProperty("EF_PORT")]
        public int EfPort { get; set; }

        public GTINSysOption Copy()
        {
            return (GTINSysOption)MemberwiseClone();
        }
    }
}
