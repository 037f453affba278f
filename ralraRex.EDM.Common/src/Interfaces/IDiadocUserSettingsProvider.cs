/*
 * Returns the IDiadocUserSettings that belong to the given user id.
 */
using System;

namespace ralraRex.EDM.Common.Interfaces
{
    public interface IDiadocUserSettingsProvider
    {
        IDiadocUserSettings GetUserSettings(Guid userId);
    }
}
