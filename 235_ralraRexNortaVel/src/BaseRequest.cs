/*
 * Empty abstract root for request bodies, from which BaseNortavelRequest derives.
 */
using ralraRex.NortaVel.Api;

namespace ralraRex.NortaVel
{
    public abstract class BaseRequest
    {
        protected BaseRequest() {}
    }
}
