namespace ralraRex.Replication.Domain
{
    using System;
    
    /// <summary>
    /// Таблица фиксированных цен препаратов
    /// </summary>
    public class REGISTER_PRICE : IBaseRepl2Entity
    {
        /// <summary>
        /// Сквозной идентификатор объекта
        /// </summary>
        public System.Guid ID_REGISTER_PRICE_GLOBAL { get; set; }
        /// <summary>
        /// Сквозной идентификатор объекта изменений (расписка или просроченные препараты)
        /// </summary>
        public System.Guid ID_ES_REGISTER_PRICE_GLOBAL { get; set; }
        /// <summary>
        /// Идентификатор объекта ссылка на ассортиментный справочник
        /// </summary>
        public System.Guid ID_GOODS_GLOBAL { get; set; }
        /// <summary>
        /// Комментарий
        /// </summary>
        public string COMMENT { get; set; }
        /// <summary>
        /// Сумма
        /// </summary>
        public decimal PRICE { get; set; }
        /// <summary>
        /// Дата записи
        /// </summary>
        public DateTime? DATE { get; set; }
        /// <summary>
        /// Дата удаления
        /// </summary>
        public DateTime? DELETED { get; set; }

        /// <summary>
        /// Boolean флаг перемещён ли товар из расписки
        /// </summary>
        public bool? IS_PRICE_ES { get; set; }

        /// <summary>
        /// Начало действия
        /// </summary>
        public DateTime? DATE_FROM { get; set; }

        /// <summary>
        /// Окончание действия
        /// </summary>
        public DateTime? DATE_TO { get; set; }


        /// <summary>
        /// Создание таблицы во временном хранилище
        /// </summary>
        /// <returns></returns>
        public static string GetTempTableScript()
        {
            // The staging table is keyed by ID_REGISTER_PRICE_GLOBAL as a clustered primary key,
            // so a batch holding the same price id twice fails on insert instead of staging a
            // duplicate. Column order and names follow the properties above. PRICE is SQL money,
            // which keeps four decimal places, so a decimal like 12.34567 is stored as 12.3457.
            return @"
                CREATE TABLE #T
                (
	                [ID_REGISTER_PRICE_GLOBAL] [uniqueidentifier] NOT NULL primary key clustered,
	                [ID_ES_REGISTER_PRICE_GLOBAL] [uniqueidentifier] NULL,
	                [ID_GOODS_GLOBAL] [uniqueidentifier] NOT NULL,
	                [COMMENT] [varchar](128) NULL,
	                [PRICE] [money] NOT NULL,
	                [DATE] [datetime] NULL,
	                [DELETED] [datetime] NULL,
                    [IS_PRICE_ES] bit NULL,
	                [DATE_FROM] [datetime] NULL,
	                [DATE_TO] [datetime] NULL
                )";
        }
    }

}
