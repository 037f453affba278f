using System.ComponentModel;

namespace ralraRex.RegistratorWrapper
{
    /// <summary>
    /// Starts at zero with no None member, so a default value means the check was not done under
    /// symmetric cryptography.
    /// </summary>
    public enum ELocalCheckStatus
    {
        [Description("проверка не проводилась (для симметричной криптографической системы)")]
        CheckNotDoneForSymmetricCripto,
        [Description("код маркировки проверен, достоверный")]
        KIZProvedReliable,
        [Description("код маркировки проверен, недостоверный")]
        KIZProvedUnreliable,
        [Description("проверка не проводилась (криптографическая система асимметричная, но в МБ РВ нет ключа с идентификатором КПКИЗ)")]
        CheckNotDoneForAsymmetricCripto
    }
}
