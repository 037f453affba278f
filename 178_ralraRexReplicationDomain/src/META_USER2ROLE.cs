/*
 * Links a user to a role with an int value; all ids are Guids. GetTempTableScript gives the #T
 * staging table keyed by the link id ID_USER2ROLE rather than by the user/role pair.
 */
using ralraRex.Replication.Domain;
using System;

namespace ralraRex.Replication.Domain
{
    /// <summary>
    /// Таблица: USR2RUL. Экземпляр описывает запись [META_USER2ROLE].
    /// </summary>
    public class META_USER2ROLE : IBaseRepl2Entity
    {
        public Guid ID_USER2ROLE { get; set; }

        public Guid ID_USER { get; set; }
        
        public Guid ID_ROLE { get; set; }

        public int VALUE { get; set; }

        /// <summary>
        /// Only ID_USER2ROLE is unique here. The same user and role may appear in several staged
        /// rows as long as their link ids differ. Every column is NOT NULL.
        /// </summary>
        public static string GetTempTableScript()
        { 
            return @"CREATE TABLE #T
                (
                    [ID_USER2ROLE] [uniqueidentifier] NOT NULL PRIMARY KEY CLUSTERED,
                    [ID_USER] [uniqueidentifier] NOT NULL,
                    [ID_ROLE] [uniqueidentifier] NOT NULL,
                    [VALUE] [int] NOT NULL,
                )";
        }
    }
}
