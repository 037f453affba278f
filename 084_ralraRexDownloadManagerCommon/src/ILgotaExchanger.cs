using System;

namespace ralraRex.DownloadManager.Common
{
    /// <summary>
    /// One exchange worker with the benefit-drug service: LgotaExchange runs it in a loop and
    /// passes its messages on.
    /// </summary>
    internal interface ILgotaExchanger
    {
        string Name { get; }

        event EventHandler<LgotaExchangeNotifyEventArgs> Notify;

        void Run();
    }
}
