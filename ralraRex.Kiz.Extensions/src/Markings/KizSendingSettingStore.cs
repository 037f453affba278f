using System;

namespace ralraRex.Kiz.Extensions.Markings
{
    /// <summary>
    /// Склад в настройке отправки КИЗ.
    /// </summary>
    [Serializable]
    public class KizSendingSettingStore : KizSendingSettingBase
    {
    }
}
