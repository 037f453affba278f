using System;

namespace ralraRex.Kiz.Extensions.Markings
{
    /// <summary>
    /// Вид документа в настройке отправки КИЗ.
    /// </summary>
    [Serializable]
    public class KizSendingSettingDocument : KizSendingSettingBase
    {
    }
}
