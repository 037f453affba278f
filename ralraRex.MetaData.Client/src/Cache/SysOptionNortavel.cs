using System;
using System.Collections.Generic;
using ralraRex.MetaData.Core;

namespace ralraRex.MetaData.Cache
{
    /// <summary>
    /// Настройки работы с заказами Nortavel (системная опция NORTAVEL, XML).
    /// </summary>
    [Serializable]
    public class SysOptionNortavel
    {
        /// <summary>Адрес службы заказов.</summary>
        public string ApiAddress { get; set; }

        /// <summary>Контрагент - поставщик заказов.</summary>
        public Guid IdContractorGlobal { get; set; }

        /// <summary>Типы складов по видам документов.</summary>
        public List<SysOptionNortavelDocStore> DocStoreList { get; set; } = new List<SysOptionNortavelDocStore>();

        /// <summary>На сколько дней резервируется товар заказа.</summary>
        public int ReserveDays { get; set; }

        /// <summary>Время ежедневного обновления цен.</summary>
        public DateTime TimeUpdatePrices { get; set; }

        /// <summary>Настройки из XML; пусто - настройки по умолчанию.</summary>
        public static SysOptionNortavel FromXml(string xml)
        {
            return string.IsNullOrEmpty(xml) ? new SysOptionNortavel() : Utils.FromXml<SysOptionNortavel>(xml);
        }

        public string ToXml()
        {
            return Utils.ToXml(this);
        }
    }

    /// <summary>
    /// Тип склада, на который приходуется документ вида IdDocumentType.
    /// </summary>
    [Serializable]
    public class SysOptionNortavelDocStore
    {
        public long IdDocumentType { get; set; }

        public string StoreTypeCode { get; set; }
    }
}
