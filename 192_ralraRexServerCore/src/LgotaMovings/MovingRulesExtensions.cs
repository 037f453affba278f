/*
 * Converts a grant value to its Russian user-facing label. Any enum value other than forbidden or
 * allowed throws ArgumentOutOfRangeException.
 */
using System;

namespace ralraRex.Server.Core.LgotaMovings
{
    public static class MovingRulesExtensions
    {
        public static string GrantsToString(this MovingGrants grants)
        {
            switch (grants)
            {
                case MovingGrants.Forbidden:
                    return "Запрещено";

                case MovingGrants.Allowed:
                    return "Разрешено";

                default:
                    throw new ArgumentOutOfRangeException("grants", grants, null);
            }
        }
    }
}
