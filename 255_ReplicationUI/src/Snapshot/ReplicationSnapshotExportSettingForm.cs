using System;
using ReplicationLib.Snapshot;

namespace ReplicationUI.Snapshot
{
    /// <summary>
    /// Состав начальной выгрузки партнёру: берётся конфигурация партнёра по умолчанию
    /// (ReplicationSnapshotConfig_BL.LoadDefaultByContractor) и правится перед выгрузкой; в базе
    /// она не меняется.
    /// </summary>
    public class ReplicationSnapshotExportSettingForm : ReplicationSnapshotConfigEditForm
    {
        public ReplicationSnapshotExportSettingForm(Guid aIdContractorConfig)
        {
            InitDialog("Настройка начальной выгрузки", SnapshotConfigEditMode.HeadAndItems,
                ReplicationSnapshotConfig_BL.LoadDefaultByContractor(aIdContractorConfig));
        }
    }
}
