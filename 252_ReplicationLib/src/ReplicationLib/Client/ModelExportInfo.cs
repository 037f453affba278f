using ralraRex.Replication;
using ReplicationLib.ReplConfig;

namespace ReplicationLib.Client
{
    /// <summary>
    /// Какие модели этот узел выгружает партнёру (те же правила, что при создании сессий в
    /// PrepareSessions): ответы на сессию ждут только от того, кому она выгружалась.
    /// </summary>
    public static class ModelExportInfo
    {
        public static bool IsNeedLoadResponce(EReplicationModel model, REPLICATION_CONFIG self, REPLICATION_CONFIG rcFrom, REPLICATION_CONFIG rcNetwork)
        {
            bool selfIsCenter = self != null && self.PartnerType == EReplicationPartnerType.Center;
            switch (model)
            {
                case EReplicationModel.DOC:
                    // документы уходят каждому партнёру
                    return true;
                case EReplicationModel.DCT_FOR_ALL:
                    // общие справочники выгружает только центр
                    return selfIsCenter;
                case EReplicationModel.DCT:
                    // центр выгружает справочники узлам сети, остальные - центру и аудитору
                    if (selfIsCenter)
                        return rcNetwork != null || (rcFrom != null && rcFrom.IsReplicationNetwork);
                    return rcFrom != null
                        && (rcFrom.EXPORT_MODEL == "CENTER" || rcFrom.EXPORT_MODEL == "AUDITOR");
                default:
                    // остатки ответов не имеют
                    return false;
            }
        }
    }
}
