/*
 * Opens the coefficient editor only when the ShiftAndMarginCoeffs module is licensed; otherwise it
 * returns without showing anything.
 */
#region

using ralraRex.MetaData;
using ralraRex.MetaData.Core;

#endregion

namespace ralraRex.Dictionary.Client.ShiftAndMarginCoeffs
{
    public class ShiftAndMarginSettingsPluginModule : IPluginModule
    {
        public void Execute()
        {
            if (!LicenseChecker.TryModuleLicensed(LicensedModules.ShiftAndMarginCoeffs))
            {
                return;
            }
            var controller = new ShiftAndMarginCoeffsController(null);
            // No row is passed, and Load ignores it anyway, so the whole set is edited.
            controller.Edit(null, EEditMode.Edit);
        }
    }
}
