using System;

namespace ralraRex.Kiz.Extensions.Markings
{
    /// <summary>
    /// Контрагент в настройке отправки КИЗ.
    /// </summary>
    [Serializable]
    public class KizSendingSettingContractor : KizSendingSettingBase
    {
    }
}
