using System;

namespace ralraRex.Kiz.Extensions.Markings
{
    /// <summary>
    /// Группа контрагентов в настройке отправки КИЗ.
    /// </summary>
    [Serializable]
    public class KizSendingSettingContractorGroup : KizSendingSettingBase
    {
    }
}
