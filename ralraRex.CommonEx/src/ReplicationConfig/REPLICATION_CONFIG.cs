using System;
using ralraRex.MetaData.Core;

namespace ralraRex.CommonEx.ReplicationConfig
{
    /// <summary>
    /// Настройка репликации контрагента (таблица REPLICATION_CONFIG): код узла, своя ли это
    /// организация, включён ли обмен и модель выгрузки.
    /// </summary>
    [Serializable]
    public class REPLICATION_CONFIG
    {
        [TableKeyField]
        public Guid ID_REPLICATION_CONFIG { get; set; }

        [TableField]
        public Guid ID_CONTRACTOR_GLOBAL { get; set; }

        [TableField]
        public string GLOBAL_CODE { get; set; }

        /// <summary>Строка своей организации.</summary>
        [TableField]
        public bool IS_SELF { get; set; }

        /// <summary>Обмен с контрагентом включён.</summary>
        [TableField]
        public bool IS_ACTIVE { get; set; }

        [TableField]
        public string EXPORT_MODEL { get; set; }
    }
}
