namespace ralraRex.Replication.Domain
{
    using System;

    /// <summary>
    /// РЕЕСТР РАЗМЕЩЕНИЯ ДОКУМЕНТОВ 
    /// </summary>
    public class REGISTRY_MZ : IBaseRepl2Entity
    {
        /// <summary>
        /// Сквозной id подчиненного документа
        /// </summary>
        public System.Guid ID_REGISTRY_MZ_GLOBAL { get; set; }

        /// <summary>
        /// Сквозной id учетной записи внешнего пользователя
        /// </summary>
        public System.Guid ID_USER { get; set; }

        /// <summary>
        /// Сквозной id аптеки
        /// </summary>
        public System.Guid ID_CONTRACTOR_GLOBAL { get; set; }
        
        /// <summary>
        /// Дата размещения заявки
        /// </summary>
        public System.DateTime REGISTRY_DATE { get; set; }

        /// <summary>
        /// Количество покупок с МЗ
        /// </summary>
        public int QUANTITY { get; set; }

        /// <summary>
        /// Сумма МЗ на текущую дату
        /// </summary>
        public decimal BONUS_MZ { get; set; }

        /// <summary>
        /// Сумма МЗ за все время
        /// </summary>
        public decimal BONUS_MZ_TOTAL { get; set; }

        /// <summary>
        /// Дата операции
        /// </summary>
        public System.DateTime DATE_MODIFIED { get; set; }
    }
}
