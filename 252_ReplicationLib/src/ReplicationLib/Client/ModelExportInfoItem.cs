using ralraRex.MetaData.Core;
using ralraRex.MetaData.Client;
using ralraRex.Replication;

namespace ReplicationLib.Client
{
    /// <summary>
    /// Параметры экспорта данных для отправки по каждой позиции модели.
    /// </summary>
    public class ModelExportInfoItem
    {
        /// <summary>
        /// Export settings for one combination of partner type and replication model.
        /// </summary>
        public EReplicationPartnerType PartnerType { get; set; }
        public EReplicationModel Model { get; set; }
        public bool IsReplicationNetwork { get; set; }
        public bool IsExport { get; set; }
    }
}
