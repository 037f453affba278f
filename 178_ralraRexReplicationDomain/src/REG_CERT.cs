using System;

namespace ralraRex.Replication.Domain
{
    /// <summary>
    /// Сертификаты
    /// 
    /// </summary>
    public class REG_CERT : IBaseRepl2Entity
    {
        /// <summary>
        /// Сквозной идентификатор объекта
        /// 
        /// </summary>
        public Guid ID_REG_CERT_GLOBAL { get; set; }

        /// <summary>
        /// Наименование структурной компоненты ТП(ПТК)
        /// или Модели комплектации, кода классификатора (КВБ/ДОО/ГО)
        /// </summary>
        public string NAME { get; set; }

        /// <summary>
        /// Дата составления сертификата реализации. /выдачи лицензии
        /// </summary>
        public DateTime? DATE { get; set; }

        /// <summary>
        /// Орган, выдавший сертификат/лицензию.
        /// </summary>
        public string ORGAN { get; set; }

        /// <summary>
        /// Дата изменения строки
        /// </summary>
        public DateTime? DATE_MODIFIED { get; set; }

        /// <summary>
        /// Путь к файлу сертификата
        /// </summary>
        public string CERT_PATH { get; set; }
    }
}
