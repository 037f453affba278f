using System;

namespace ralraRex.MetaData
{
    /// <summary>
    /// Внешний отчёт, заведённый в базе (META_REPORT).
    /// </summary>
    [Serializable]
    public class MetaExternReportSettings : MetaExternReport
    {
        public int IdMetaReport { get; set; }

        public Guid IdMetaReportGlobal { get; set; }
    }
}
