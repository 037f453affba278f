/*
 * Lets a sender fill any order request from an order and settings.
 */
using ralraRex.OnlineTerminal.MiveNix;

namespace ralraRex.OnlineTerminal.Common
{
    public interface ISetRequest:IRequest
    {
        void SetRequest(Order requestOrder, MiveNixSettings settings);
    }
}
