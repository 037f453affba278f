/*
 * Holds a replicated user account. The properties cover the Guid key, the bound interface id,
 * system and admin flags, name, full name, password hash and its change time, extra XML data,
 * deletion and modification times, an optional replication network link, position and INN.
 * GetTempTableScript defines the #T staging table that these rows are loaded into before being
 * applied elsewhere. The property set and the column list are kept in the same order and with the
 * same names, so a row maps one to one onto a #T record.
 */
using ralraRex.Replication.Domain;
using System;

namespace ralraRex.Replication.Domain
{
    /// <summary>
    /// Таблица: USR. Экземпляр описывает запись [META_USER].
    /// </summary>
    public class META_USER : IBaseRepl2Entity
    {
        /// <summary>
        /// Первичный ключ
        /// </summary>
        public Guid ID_USER { get; set; }

        /// <summary>
        /// Ключ пользовательского интерфейса, к которому вяжется эта учетная запись
        /// </summary>
        public Guid ID_INTERFACE { get; set; }

        /// <summary>
        /// Является ли системной учетной записью
        /// </summary>
        public bool IS_SYSTEM { get; set; }

        /// <summary>
        /// является ли системным администратором
        /// </summary>
        public bool IS_ADMIN { get; set; }

        /// <summary>
        /// Имя учетной записи
        /// </summary>
        public string NAME { get; set; }

        /// <summary>
        /// Полное имя, которое отображается в свойствах учетной записи
        /// </summary>
        public string FULL_NAME { get; set; }

        /// <summary>
        /// Хеш пароля
        /// </summary>
        public string PASSWORD_HASH { get; set; }

        /// <summary>
        /// Дата, когда последний раз менялся пароль
        /// </summary>
        public DateTime PASSWORD_CHANGED { get; set; }

        /// <summary>
        /// Дополнительные данные для учетной записи
        /// </summary>
        public string XML_DATA { get; set; }

        /// <summary>
        /// Дата/время удаления
        /// </summary>
        public DateTime? DATE_DELETED { get; set; }

        /// <summary>
        /// Дата/время модификации
        /// </summary>
        public DateTime? DATE_MODIFIED { get; set; }

        /// <summary>
        /// Ссылка на сетевого объекта к которому привязан данный пользователь.
        /// </summary>
        public Guid? ID_REPLICATION_NETWORK { get; set; }

        //Добавим поле должности
        public string POSITION { get; set; }

        //Добавлено по 2 факторной авторизации
        public string INN { get; set; }

        /// <summary>
        /// Column nullability follows the property types. ID_INTERFACE, IS_SYSTEM, IS_ADMIN and
        /// PASSWORD_CHANGED are NOT NULL like their non-nullable properties, while DATE_DELETED,
        /// DATE_MODIFIED and ID_REPLICATION_NETWORK accept NULL like their nullable counterparts.
        /// An unset PASSWORD_CHANGED holds DateTime.MinValue, which lies before the 1753 start of
        /// the SQL datetime range and cannot be stored in that column as is.
        /// </summary>
        public static string GetTempTableScript()
        { 
            // NAME, FULL_NAME and PASSWORD_HASH are non-Unicode varchar (50, 100 and 50
            // characters), whereas POSITION and INN are nvarchar. A duplicate ID_USER in one load
            // violates the clustered primary key.
            return @"CREATE TABLE #T
            (
	            [ID_USER] [uniqueidentifier] NOT NULL PRIMARY KEY CLUSTERED,
	            [ID_INTERFACE] [uniqueidentifier] NOT NULL,
	            [IS_SYSTEM] [bit] NOT NULL,
	            [IS_ADMIN] [bit] NOT NULL,
	            [NAME] [varchar](50)  NULL,
	            [FULL_NAME] [varchar](100) NULL,
	            [PASSWORD_HASH] [varchar](50) NULL,
	            [PASSWORD_CHANGED] [datetime] NOT NULL,
	            [XML_DATA] [ntext] NULL,
	            [DATE_DELETED] [datetime] NULL,
	            [DATE_MODIFIED] [datetime] NULL,
	            [ID_REPLICATION_NETWORK] [uniqueidentifier] NULL,
	            [POSITION] [nvarchar](50) NULL,
                [INN] [nvarchar](20) NULL
            )";
        }
    }
}
