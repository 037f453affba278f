/*
 * Node identity, request and unlimited timeouts, recovery and polling intervals for orders and
 * remains, a maximum error count, optional saving of outgoing XML to a folder, and a Load method.
 */
using System;

namespace ralraRex.EShop.Interfaces.Interfaces
{
    /// <summary>
    /// Настройки узла обмена резервами и заказами.
    /// </summary>
    public interface INodeConfiguration
    {
        string IdNode { get; }
        TimeSpan RequestTimeOut { get; }
        TimeSpan UnlimitedTimeOut { get; }
        TimeSpan RecoveryInterval { get; }
        TimeSpan CheckOrdersInterval { get; }
        TimeSpan CheckRemainsInterval { get; }
        int MaxErrorCount { get; }
        bool SaveOutgoingXml { get; }
        string OutgoingXmlFolder { get; }
        void Load();
    }
}
