namespace ralraRex.Replication.Domain
{
    using System;

    /// <summary>
    /// ЛЕКАРСТВЕННЫЕ ФОРМЫ
    /// </summary>
    public class CURE_FORM : IBaseRepl2Entity
    {
        /// <summary>
        /// Сквозной идентификатор объекта
        /// </summary>
        public System.Guid ID_CURE_FORM_GLOBAL { get; set; }
    
        /// <summary>
        /// Наименование
        /// </summary>
        public string NAME { get; set; }
    
        /// <summary>
        /// Мнемокод
        /// </summary>
        public string MNEMOCODE { get; set; }
    
        /// <summary>
        /// Код ФФ (из СОП ФФ и единиц измерения_ 2014)
        /// </summary>
        public int FEDERAL_CODE { get; set; }
    
        /// <summary>
        /// Дата изменения строки
        /// </summary>
        public Nullable<System.DateTime> DATE_MODIFIED { get; set; }
    
        /// <summary>
        /// Дата удаления строки
        /// </summary>
        public Nullable<System.DateTime> DATE_DELETED { get; set; }

        /// <summary>
        /// Дата вставки строки
        /// </summary>
        public Nullable<System.DateTime> DATE_INSERTED { get; set; }

        /// <summary>
        /// Создание таблицы во временном хранилище
        /// </summary>
        /// <returns></returns>
        public static new string GetTempTableScript()
        {
            // The staging table is keyed by ID_CURE_FORM_GLOBAL as a clustered primary key, so
            // duplicate ids fail on insert. NAME is varchar(256) NOT NULL, and FEDERAL_CODE must
            // be present.
            return @"CREATE TABLE #T
(
	[ID_CURE_FORM_GLOBAL] [uniqueidentifier] NOT NULL primary key clustered,
	[NAME] [varchar](256) NOT NULL,
	[MNEMOCODE] [varchar](40) NULL,
	[FEDERAL_CODE] [int] NOT NULL,
	[DATE_MODIFIED] [datetime] NULL,
	[DATE_DELETED] [datetime] NULL,
	[DATE_INSERTED] [datetime] NULL
)";
        }
    }
}
