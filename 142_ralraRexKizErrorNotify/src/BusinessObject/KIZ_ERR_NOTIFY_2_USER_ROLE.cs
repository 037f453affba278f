namespace ralraRex.Kiz.ErrorNotify.BusinessObject
{
    using System;

    /// <summary>  Сущность роли, которой доступно сообщение об ошибке КИЗ. </summary>
    [Serializable]
    public class KIZ_ERR_NOTIFY_2_USER_ROLE
    {
        /// <summary>
        ///  Gets или sets the идентификатор роли, которой доступно это оповещение.
        /// </summary>
        /// <value>  Идентификатор роли, которой доступно оповещение.   </value>
        public Guid ID_ROLE { get; set; }

        /// <summary>    Gets or sets the глобальный идентификатор уведомления.   </summary>
        /// <value>  Глобальный идентификатор уведомления.   .  </value>
        public Guid ID_KIZ_ERR_NOTIFY_GLOBAL { get; set; }

        /// <summary>
        ///  Gets или sets the наименование роли, которой доступно это оповещение.
        /// </summary>
        /// <value>
        ///  Наименование роли, которой доступно это оповещение.
        /// </value>
        public string NAME { get; set; }
    }
}
