/*
 * Bundles a response, its log unit and its request id; GetRequestInfoManagerEx.ProcessResponse
 * casts its state argument to this type.
 */
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.ExchangeInfo;
using System;

namespace ralraRex.Kiz.Processes.QeueProcesses
{
    internal class RequestInfo
    {
        public AsyncResponse Response { get; set; }

        public ExchangeInfoUnitSimple ExchangeUnit { get; set; }

        public Guid RequestId { get; set; }
    }
}
