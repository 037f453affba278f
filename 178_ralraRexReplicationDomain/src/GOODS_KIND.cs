/*
 * Holds one GOODS_KIND row and scripts a matching #T table keyed on ID_GOODS_KIND_GLOBAL.
 */
using System;

namespace ralraRex.Replication.Domain
{
    /// <summary>
    /// Представление таблицы GOODS_KIND
    /// <para/>Доменного уровня
    /// </summary>
    public class GOODS_KIND : IBaseRepl2Entity
    {
        public Guid ID_GOODS_KIND_GLOBAL { get; set; }
        public string NAME { get; set; }
        public string MNEMOCODE { get; set; }
        public string COMMENT { get; set; }
        public DateTime? DATE_DELETED { get; set; }
        public DateTime? DATE_MODIFIED { get; set; }

        /// <summary>
        /// Fixed text; NAME is NOT NULL with up to 100 characters, and COMMENT allows up to 1000.
        /// </summary>
        public static string GetTempTableScript()
        {
            return
                @"CREATE TABLE #T
(
	[ID_GOODS_KIND_GLOBAL] [uniqueidentifier] NOT NULL primary key clustered,
	[MNEMOCODE] [varchar](40) NULL,
	[NAME] [varchar](100) NOT NULL,
	[COMMENT] [varchar](1000) NULL,
	[DATE_DELETED] [datetime] NULL,
	[DATE_MODIFIED] [datetime] NULL
)";
        }
    }
}
