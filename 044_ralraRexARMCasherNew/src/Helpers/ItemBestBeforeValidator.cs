/*
 * Decides whether a stock lot may be sold, based on its best-before date and two system options.
 * Both options are read from the database once, in the static constructor, and a missing or empty
 * option counts as false.
 */
using System;
using ralraRex.ARMCasher.BusinessObjects;
using ralraRex.ARMUtils;

namespace ralraRex.ARMCasherNew.Helpers
{
    public class ItemBestBeforeValidator
    {
        private static readonly bool AllowSubExpired;
        private static readonly bool AllowSubWithoutBestBefore;

        static ItemBestBeforeValidator()
        {
            var sysOptions = new SysOptionClient();

            sysOptions.TryGetValueAsBool("ALLOW_SUB_EXPIRED", out AllowSubExpired);
            sysOptions.TryGetValueAsBool("ALLOW_SUB_EMPTY_BEST_BEFORE", out AllowSubWithoutBestBefore);
        }

        public bool Validate(STOCK_DETAIL item, bool showError)
        {
            if (!AllowSubWithoutBestBefore)
            {
                // A default DateTime stands for an unset best-before date. When empty dates are
                // not allowed, this check runs first and rejects the lot.
                if (item.BEST_BEFORE == default(DateTime))
                {
                    if (showError)
                    {
                        UtilsArm.ShowMessageInformationOK("У данного товара не заполнен срок годности. Продажа невозможна.");
                    }
                    return false;
                }
            }

            if (!AllowSubExpired)
            {
                // The second clause exempts an empty date only when empty dates are allowed. For
                // example, with both options off, a date of yesterday fails here and returns
                // false.
                if (item.BEST_BEFORE < DateTime.Now && 
                    (AllowSubWithoutBestBefore && item.BEST_BEFORE != default(DateTime) || !AllowSubWithoutBestBefore))
                {
                    if (showError)
                    {
                        UtilsArm.ShowMessageInformationOK("У данного товара истек срок годности. Продажа невозможна.");
                    }
                    return false;
                }
            }

            return true;
        }
    }
}
