/*
 * Checks the licence for the CommercialActions module; when it is missing, it shows an error
 * message box before returning false to the caller.
 */
using ralraRex.MetaData;
using ralraRex.MetaData.Core;

namespace ralraRex.Dictionary.Client.CategoricalGroups
{
    internal static class CgHelper
    {
        public static bool IsModuleLicensed()
        {
            var licensed = LicenseChecker.TryModuleLicensed(LicensedModules.CommercialActions);
            if (!licensed)
            {
                MessageBoxEx.ShowExc("Уважаемые клиенты. Срок тестовой эксплуатации модуля Активные допродажи закончен. За приобретением модуля обращайтесь к специалистам АО \"Пример Софт\"");
            }
            return licensed;
        }
    }
}
