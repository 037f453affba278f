/*
 * Returns the ISbisUserSettings that belong to the given user id.
 */
using System;

namespace ralraRex.EDM.Common.Interfaces
{
    public interface ISbisUserSettingsProvider
    {
        ISbisUserSettings GetUserSettings(Guid userId);
    }
}
