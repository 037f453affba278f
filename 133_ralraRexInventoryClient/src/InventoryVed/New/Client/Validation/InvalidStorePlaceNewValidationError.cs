/*
 * Checks each row's store place by ID and is used without the Gardelia module. It sets row and
 * summary errors when the document has a store place and the row's store place ID differs from it.
 */
using ralraRex.CommonEx.Base.Validation;
using ralraRex.BusinessObjects;
using ralraRex.Inventory.BusinessObjects;
using ralraRex.Inventory.Client.InventoryVed.New.BusinessObject;
using ralraRex.Client.Core.OptionsEx;
using ralraRex.MetaData;
using ralraRex.Dictionary.Server;
using ralraRex.Dictionary.BusinessObjects;

namespace ralraRex.Inventory.Client.InventoryVed.New.Client.Validation
{
    class InvalidStorePlaceNewValidationError : BaseSummaryValidationError
    {
        public InvalidStorePlaceNewValidationError(INVENTORY_VED obj, INVENTORY_VED_ITEM item)
        {
            // Applies only without Gardelia; with that module the check that matches by name runs
            // instead.
            if (LicenseChecker.TryModuleLicensed(LicensedModules.Gardelia))
                return ;

            // When the document has no store place set, every row passes.
            if (obj.ID_STORE_PLACE == System.Guid.Empty)
                return;

            if (item.ID_STORE_PLACE == obj.ID_STORE_PLACE)
                return;

            _message = "Неверно указано место хранения!";
            _summaryMessage = "Для некоторых строк неверно указано место хранения!";
        }
    }
}
