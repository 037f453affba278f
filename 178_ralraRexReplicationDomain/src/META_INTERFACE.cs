/*
 * Holds a replicated interface definition: a Guid key, a name, an XML description, deletion and
 * modification dates and an image blob. GetTempTableScript creates the #T staging table for these
 * rows with the same column names.
 */
using ralraRex.Replication.Domain;
using System;

namespace ralraRex.Replication.Domain
{
    /// <summary>
    /// Таблица: INTF. Экземпляр описывает запись [META_INTERFACE].
    /// </summary>
    public class META_INTERFACE : IBaseRepl2Entity
    {
        public Guid id_interface { get; set; }

        /// <summary>
        /// Наименование
        /// </summary>
        public string name { get; set; }

        /// <summary>
        /// XML Описание
        /// </summary>
        public string xmldata { get; set; }

        /// <summary>
        /// Дата удаления
        /// </summary>
        public DateTime? date_deleted { get; set; }

        /// <summary>
        /// Дата модификации
        /// </summary>
        public DateTime date_modified { get; set; }

        public byte[] IMAGE { get; set; }

        /// <summary>
        /// #T has a clustered primary key on id_interface, so loading two rows with the same id in
        /// one batch fails. Large text and binary fields use the legacy ntext and image types, and
        /// every column except the key accepts NULL.
        /// </summary>
        public static string GetTempTableScript()
        { 
            return @"CREATE TABLE #T
                (
                    [id_interface] [uniqueidentifier] NOT NULL PRIMARY KEY CLUSTERED,
                    [name] [varchar](400) NULL,
                    [xmldata] [ntext] NULL,
                    [date_deleted] [datetime] NULL,
                    [date_modified] [datetime] NULL,
                    [IMAGE] [image] NULL
                )";
        }
    }
}
