/*
 * Holds a replicated role: Guid key, system flag, name and description. GetTempTableScript
 * supplies the matching #T staging table, keyed by ID_ROLE.
 */
using ralraRex.Replication.Domain;
using System;

namespace ralraRex.Replication.Domain
{
    /// <summary>
    /// Таблица: RUL. Экземпляр описывает запись [META_ROLE].
    /// </summary>
    public class META_ROLE : IBaseRepl2Entity
    {
        /// <summary>
        /// Первичный ключ
        /// </summary>
        public Guid ID_ROLE { get; set; }

        /// <summary>
        /// Является ли системной ролью
        /// </summary>
        public bool IS_SYSTEM { get; set; }

        /// <summary>
        /// Наименование роли
        /// </summary>
        public string NAME { get; set; }

        /// <summary>
        /// Описание роли
        /// </summary>
        public string DESCRIPTION { get; set; }

        /// <summary>
        /// The clustered primary key on ID_ROLE rejects duplicate role ids within one staging load.
        /// NAME is varchar(20) and DESCRIPTION varchar(1024), so longer role text does not fit.
        /// Both are non-Unicode columns, unlike the nvarchar columns used by other staging tables.
        /// </summary>
        public static string GetTempTableScript()
        { 
            return  @"CREATE TABLE #T
                (
                    [ID_ROLE] [uniqueidentifier] NOT NULL PRIMARY KEY CLUSTERED,
                    [IS_SYSTEM] [bit] NULL,
                    [NAME] [varchar](20) NULL,
                    [DESCRIPTION] [varchar](1024) NULL,
                )";
        }
    }
}
