/*
 * Checks each row's store place by name and is used only with the Gardelia module. A row passes
 * when its store place name contains the document's name as a substring, e.g. document "Hall" and
 * row "Hall 2". Null names are read as empty, and a document without a store place ID skips the
 * check.
 */
using System;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Inventory.BusinessObjects;
using ralraRex.Inventory.Client.InventoryVed.New.BusinessObject;
using ralraRex.MetaData;

namespace ralraRex.Inventory.Client.InventoryVed.New.Client.Validation
{
    class InvalidStorePlaceValidationError : BaseSummaryValidationError
    {
        public InvalidStorePlaceValidationError(INVENTORY_VED obj, INVENTORY_VED_ITEM item)
        {
            if (!LicenseChecker.TryModuleLicensed(LicensedModules.Gardelia))
                return ;

            if (obj.ID_STORE_PLACE == System.Guid.Empty)
                return;

            var help = obj.STORE_PLACE_NAME ?? string.Empty;
            var helpItem = item.STORE_PLACE_NAME ?? string.Empty;
            
            if (helpItem.Contains(help))
                return;

            _message = "Неверно указано место хранения!";
            _summaryMessage = "Для некоторых строк неверно указано место хранения!";
        }
    }
}
