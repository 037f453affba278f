namespace ralraRex.Kiz.ErrorNotify.BusinessObject
{
    using System;

    /// <summary>
    ///  Сущность, которая отражает справочник типов документов, которые являются источниками создания документов в системе КИЗ.
    /// </summary>
    [Serializable]
    public class KIZ_ERR_NOTIFY_2_KIZ_DOC
    {
        /// <summary>
        ///  Gets or sets the глобальный идентификатор оповещения об ошибках КИЗ.
        /// </summary>
        /// <value>  Глобальный идентификатор оповещения об ошибках КИЗ.  </value>
        public Guid ID_KIZ_ERR_NOTIFY_GLOBAL { get; set; }

        /// <summary>  Gets or sets the идентификатор типа документа. </summary>
        /// <value>
        ///  Идентификатор типа документа в системе КИЗ.
        /// </value>
        public long ID_TABLE_DATA { get; set; }

        /// <summary>  Gets или sets the описание. </summary>
        /// <value>  The описание. </value>
        public string DESCRIPTION { get; set; }

        /// <summary>  Gets or sets the наименование.</summary>
        /// <value>  Наименование типа документа.  </value>
        public string NAME { get; set; }
    }
}
