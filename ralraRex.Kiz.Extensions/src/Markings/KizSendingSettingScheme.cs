using System;

namespace ralraRex.Kiz.Extensions.Markings
{
    /// <summary>
    /// Схема отправки в настройке отправки КИЗ.
    /// </summary>
    [Serializable]
    public class KizSendingSettingScheme : KizSendingSettingBase
    {
    }
}
