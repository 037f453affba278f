using System;

namespace ralraRex.KKMWrapper
{
    /// <summary>
    /// Открыт денежный ящик ККМ.
    /// </summary>
    public class KKMCashDrawerOpenEvent : EventArgs
    {
    }
}
