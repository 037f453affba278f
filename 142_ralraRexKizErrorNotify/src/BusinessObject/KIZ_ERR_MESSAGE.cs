namespace ralraRex.Kiz.ErrorNotify.BusinessObject
{
    using System;
    using System.Drawing;

    /// <summary>  Сообщения об ошибках КИЗ с документами. </summary>
    [Serializable]
    public class KIZ_ERR_MESSAGE
    {
        /// <summary>
        ///  Gets или sets the глобальный идентификатор оповещения об
        ///  ошибки к документы.
        /// </summary>
        /// <value>
        ///  Глобальный идентификатор оповещения об ошибки к документы
        ///  .
        /// </value>
        public Guid ID_KIZ_ERR_NOTIFY_2_KIZ_DOC_GLOBAL { get; set; }

        /// <summary>
        ///  Gets или sets the глобальный идентификатор оповещения об
        ///  ошибке КИЗ.
        /// </summary>
        /// <value>
        ///  Глобальный идентификатор оповещения об ошибки КИЗ.
        /// </value>
        public Guid ID_KIZ_ERR_NOTIFY_GLOBAL { get; set; }

        /// <summary>
        ///  Gets или sets the глобальный идентификатор документа, по
        ///  которому была сгенерирован запрос КИЗ. 
        /// </summary>
        /// <value>
        ///  Глобальный идентификатор документа, по которому была
        ///  сгенерирован запрос КИЗ.
        /// </value>
        public Guid ID_KIZ_DOC_GLOBAL { get; set; }

        /// <summary>
        ///  Gets или sets the глобальный идентификатор документа  по
        ///  которому произошел запрос КИЗ в приложении.
        /// </summary>
        /// <value>
        ///  Глобальный идентификатор документа  по которому произошел
        ///  запрос КИЗ в приложении.
        /// </value>
        public Guid ID_DOCUMENT { get; set; }

        /// <summary>
        ///  Gets или sets the иконка обозначающая, что запрос КИЗ не
        ///  выполняется, уже отработан или отработан с ошибкой.
        /// </summary>
        /// <value>  Иконка обозначающая состояние запроса КИЗ. </value>
        public Image STATE { get; set; }

        /// <summary>  Gets или sets the сообщение об ошибке КИЗ. </summary>
        /// <value>  Сообщение об ошибке КИЗ.  </value>
        public string ERR_TEXT { get; set; }

        /// <summary>
        ///  Gets или sets the дата изменения записи в базе данных .
        /// </summary>
        /// <value>
        ///  Дата последнего изменения записи в базе данных.
        /// </value>
        public DateTime DATE_MODIFIED { get; set; }

        /// <summary>
        ///  Gets или sets the глобальный идентификатор сообщения об
        ///  ошибке КИЗ.
        /// </summary>
        /// <value>
        ///  The глобальный идентификатор сообщения об ошибке КИЗ .
        /// </value>
        public KIZ_ERR_NOTIFY KizErrNotify { get; set; }
    }
}
