using ralraRex.Common;
using ralraRex.BusinessObjects;

namespace ralraRex.Server.Core.LgotaMovings
{
    public enum MovingGrants
    {
        /// <summary>
        /// Explicit values fix the states as 0 and 1.
        /// </summary>
        Forbidden = 0,
        Allowed = 1,
        /// <summary>
        /// The rule editor's names of the same two states.
        /// </summary>
        Deny = Forbidden,
        Allow = Allowed
    }
}
