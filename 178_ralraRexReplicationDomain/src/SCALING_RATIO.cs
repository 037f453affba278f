namespace ralraRex.Replication.Domain
{
    using System;

    /// <summary>
    /// КОЭФФИЦИЕНТЫ ПЕРЕСЧЕТА
    /// </summary>
    public class SCALING_RATIO: IBaseRepl2Entity
    {
        /// <summary>
        /// Сквозной идентификатор объекта
        /// </summary>
        public System.Guid ID_SCALING_RATIO_GLOBAL { get; set; }
        
        /// <summary>
        /// Числитель коэффициента пересчета
        /// </summary>
        public int NUMERATOR { get; set; }
    
        /// <summary>
        /// Знаменатель коэффициента пересчета
        /// </summary>
        public int DENOMINATOR { get; set; }
    
        /// <summary>
        /// Идентификатор объекта ссылка на справочник единиц измерения
        /// </summary>
        public System.Guid ID_UNIT_GLOBAL { get; set; }
    
        /// <summary>
        /// Идентификатор объекта ссылка на справочник ассортимента товаров
        /// </summary>
        public System.Guid ID_GOODS_GLOBAL { get; set; }
    
        /// <summary>
        /// Дата удаления строки
        /// </summary>
        public Nullable<System.DateTime> DATE_DELETED { get; set; }
    
        /// <summary>
        /// Дата изменения строки
        /// </summary>
        public Nullable<System.DateTime> DATE_MODIFIED { get; set; }
    
        /// <summary>
        /// Коэффициент пересчета (ЕА-ЕС)
        /// </summary>
        public int CONVERSIONFACTOR { get; set; }
    
        /// <summary>
        /// Сквозной идентификатор объекта
        /// </summary>
        public Nullable<System.Guid> ID_NEW_GLOBAL { get; set; }
    
        /// <summary>
        /// Альтернативный мнемокод
        /// </summary>
        public string alias { get; set; }

        /// <summary>
        /// Создание таблицы во временном хранилище
        /// </summary>
        public static new string GetTempTableScript()
        {
            // The staging table is keyed by ID_SCALING_RATIO_GLOBAL as a clustered primary key, so
            // duplicate ids in one batch fail on insert. The ratio is NUMERATOR over DENOMINATOR,
            // both whole numbers, so 1 and 10 give one tenth. alias allows up to 30 characters.
            return @"CREATE TABLE #T
                (
                    [ID_SCALING_RATIO_GLOBAL] [uniqueidentifier] NOT NULL primary key clustered,
	                [NUMERATOR] [int] NOT NULL,
	                [DENOMINATOR] [int] NOT NULL,
	                [ID_UNIT_GLOBAL] [uniqueidentifier] NOT NULL,
	                [ID_GOODS_GLOBAL] [uniqueidentifier] NOT NULL,
	                [DATE_DELETED] [datetime] NULL,
	                [DATE_MODIFIED] [datetime] NULL,
	                [CONVERSIONFACTOR] [int] NULL,
	                [ID_NEW_GLOBAL] [uniqueidentifier] NULL,
	                [alias] [varchar](30) NULL
                )";
        }
    }
}
