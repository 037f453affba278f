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
        CheckNotDoneForAsymmetricCripto,

        // The driver's names of the statuses it counts as success: the code is proved reliable,
        // or it is taken into the mark buffer unchecked (symmetric cryptosystem).
        [Description("код маркировки проверен, достоверный")]
        Ok = KIZProvedReliable,
        [Description("проверка не проводилась (для симметричной криптографической системы)")]
        MarkBufferOk = CheckNotDoneForSymmetricCripto
    }
}
