/*
 * Holds the report setting for the export procedure, storing the report as both an integer id and
 * a Guid.
 */
using System;
using ralraRex.MetaData.Server;

namespace ralraRex.Client.Core.Constants
{
    [XmlProperty]
    class ProcedureExport1cSettings
    {
        [Obsolete("Использовать IdMetaReportGlobal иначе при репликации настройка слетает")]
        [XmlProperty("IdMetaReport")]
        public int IdMetaReport { get; set; }

        [XmlProperty("IdMetaReportGlobal")]
        public Guid IdMetaReportGlobal { get; set; }
    }
}
