/*
 * Holds one FOLDER row, which links to a parent through ID_PARENT_FOLDER_GLOBAL, and scripts a
 * matching #T table keyed on GLOBAL_IDENTIFIER.
 */
using System;

namespace ralraRex.Replication.Domain
{
    /// <summary>
    /// Представление таблицы FOLDER
    /// <para/>Доменного уровня
    /// </summary>
    public class FOLDER : IBaseRepl2Entity
    {
        public Guid GLOBAL_IDENTIFIER { get; set; }
        public Guid? ID_PARENT_FOLDER_GLOBAL { get; set; }
        public string NAME { get; set; }
        public bool? INHERITED { get; set; }

        /// <summary>
        /// Fixed text: columns added to the class must be added here too, and NAME is limited to 20
        /// characters.
        /// </summary>
        public static string GetTempTableScript()
        {
            return
                @"CREATE TABLE #T
(
	[GLOBAL_IDENTIFIER] [uniqueidentifier] primary key clustered,
	[ID_PARENT_FOLDER_GLOBAL] [uniqueidentifier] NULL,
	[NAME] [varchar](20) NOT NULL,
	[INHERITED] [bit] NOT NULL
)";
        }
    }
}
